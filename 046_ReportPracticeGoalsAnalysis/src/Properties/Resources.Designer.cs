namespace Report.PracticeGoalsAnalysis.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Report.PracticeGoalsAnalysis.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DateFutureValidationMessage {
            get {
                return ResourceManager.GetString("DateFutureValidationMessage", resourceCulture);
            }
        }
        
        internal static string SelectTransaction {
            get {
                return ResourceManager.GetString("SelectTransaction", resourceCulture);
            }
        }
        
        internal static string SubTitleEntryDateString {
            get {
                return ResourceManager.GetString("SubTitleEntryDateString", resourceCulture);
            }
        }
        
        internal static string SubTitleIncludedProductionAdjustmentsString {
            get {
                return ResourceManager.GetString("SubTitleIncludedProductionAdjustmentsString", resourceCulture);
            }
        }
        
        internal static string SubTitleProcedureDateString {
            get {
                return ResourceManager.GetString("SubTitleProcedureDateString", resourceCulture);
            }
        }
        
        internal static string Template {
            get {
                return ResourceManager.GetString("Template", resourceCulture);
            }
        }
        
        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
    }
}
