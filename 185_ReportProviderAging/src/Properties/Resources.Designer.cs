// Strongly typed access to the resources of Resources.resx (written by hand, as ResGen would write it;
// Title and Summary are constants because the assembly attributes in AssemblyInfo.cs take them).
namespace Report.ProviderAging.Properties {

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
                    resourceMan = new global::System.Resources.ResourceManager("Report.ProviderAging.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal const string Title = "Provider Aging";

        internal const string Summary = "Aging of the guarantors' balances by provider, with payments, guarantor notes and an optional CSV data file.";

        internal static string FutureDateErrorMessage {
            get {
                return ResourceManager.GetString("FutureDateErrorMessage", Culture);
            }
        }

        internal static string SelectAging {
            get {
                return ResourceManager.GetString("SelectAging", Culture);
            }
        }

        internal static string SelectLastPaymentInfo {
            get {
                return ResourceManager.GetString("SelectLastPaymentInfo", Culture);
            }
        }

        internal static string SelectPatientDetails {
            get {
                return ResourceManager.GetString("SelectPatientDetails", Culture);
            }
        }

        internal static string SelectProviderAging {
            get {
                return ResourceManager.GetString("SelectProviderAging", Culture);
            }
        }

        internal static string SubTitleEntryDateString {
            get {
                return ResourceManager.GetString("SubTitleEntryDateString", Culture);
            }
        }

        internal static string SubTitleProcedureDateString {
            get {
                return ResourceManager.GetString("SubTitleProcedureDateString", Culture);
            }
        }

        internal static string TemplateCSV {
            get {
                return ResourceManager.GetString("TemplateCSV", Culture);
            }
        }

        internal static string TemplateHTML {
            get {
                return ResourceManager.GetString("TemplateHTML", Culture);
            }
        }
    }
}
