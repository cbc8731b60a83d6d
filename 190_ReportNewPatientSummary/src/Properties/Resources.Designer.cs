// Strongly typed access to the resources of Resources.resx (written by hand, as ResGen would write it).
namespace Report.NewPatientSummary.Properties {

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Report.NewPatientSummary.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string AllReferredPatientsString {
            get {
                return ResourceManager.GetString("AllReferredPatientsString", Culture);
            }
        }

        internal static string DateFutureValidationMessage {
            get {
                return ResourceManager.GetString("DateFutureValidationMessage", Culture);
            }
        }

        internal static string ModifiedReferredString {
            get {
                return ResourceManager.GetString("ModifiedReferredString", Culture);
            }
        }

        internal static string NotReferredIncludedString {
            get {
                return ResourceManager.GetString("NotReferredIncludedString", Culture);
            }
        }

        internal static string OnlyReferredIncludedString {
            get {
                return ResourceManager.GetString("OnlyReferredIncludedString", Culture);
            }
        }

        internal static string RALLATOTruncate {
            get {
                return ResourceManager.GetString("RALLATOTruncate", Culture);
            }
        }

        internal static string SelectPatient {
            get {
                return ResourceManager.GetString("SelectPatient", Culture);
            }
        }

        internal static string Template {
            get {
                return ResourceManager.GetString("Template", Culture);
            }
        }

        internal static string Title {
            get {
                return ResourceManager.GetString("Title", Culture);
            }
        }
    }
}
