namespace Pelnero.BillingStatements.UI.Properties
{
    
    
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
            if ((resourceMan == null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Pelnero.BillingStatements.UI.Properties.Resources", typeof(Resources).Assembly);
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
    
    internal static System.Drawing.Bitmap checkmark {
        get {
            object obj = ResourceManager.GetObject("checkmark", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap RallatoSettings_22 {
        get {
            object obj = ResourceManager.GetObject("RallatoSettings_22", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap edit {
        get {
            object obj = ResourceManager.GetObject("edit", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap emailPreviewOff {
        get {
            object obj = ResourceManager.GetObject("emailPreviewOff", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap emailPreviewOff1 {
        get {
            object obj = ResourceManager.GetObject("emailPreviewOff1", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap emailPreviewOn {
        get {
            object obj = ResourceManager.GetObject("emailPreviewOn", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap error_14 {
        get {
            object obj = ResourceManager.GetObject("error_14", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap error_141 {
        get {
            object obj = ResourceManager.GetObject("error_141", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap error_64 {
        get {
            object obj = ResourceManager.GetObject("error_64", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap Export_icon_sm {
        get {
            object obj = ResourceManager.GetObject("Export_icon_sm", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap filterAllGuarantorsOff {
        get {
            object obj = ResourceManager.GetObject("filterAllGuarantorsOff", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap filterAllGuarantorsOn {
        get {
            object obj = ResourceManager.GetObject("filterAllGuarantorsOn", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap filterGuarantorOff {
        get {
            object obj = ResourceManager.GetObject("filterGuarantorOff", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap filterGuarantorOn {
        get {
            object obj = ResourceManager.GetObject("filterGuarantorOn", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap filterSelectedDateOff {
        get {
            object obj = ResourceManager.GetObject("filterSelectedDateOff", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap filterSelectedDateOn {
        get {
            object obj = ResourceManager.GetObject("filterSelectedDateOn", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap filterSelectedMonthOff {
        get {
            object obj = ResourceManager.GetObject("filterSelectedMonthOff", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap filterSelectedMonthOn {
        get {
            object obj = ResourceManager.GetObject("filterSelectedMonthOn", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap help {
        get {
            object obj = ResourceManager.GetObject("help", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap information {
        get {
            object obj = ResourceManager.GetObject("information", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap ledger {
        get {
            object obj = ResourceManager.GetObject("ledger", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap loadingAnimation {
        get {
            object obj = ResourceManager.GetObject("loadingAnimation", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap mailPreviewOff {
        get {
            object obj = ResourceManager.GetObject("mailPreviewOff", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap mailPreviewOn {
        get {
            object obj = ResourceManager.GetObject("mailPreviewOn", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap prac_optimizer_payments {
        get {
            object obj = ResourceManager.GetObject("prac_optimizer_payments", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap practiceOptimizerBilling {
        get {
            object obj = ResourceManager.GetObject("practiceOptimizerBilling", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap qbEStatementsPreviewOff {
        get {
            object obj = ResourceManager.GetObject("qbEStatementsPreviewOff", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap qbEStatementsPreviewOn {
        get {
            object obj = ResourceManager.GetObject("qbEStatementsPreviewOn", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap qbGuarantorNotesOff {
        get {
            object obj = ResourceManager.GetObject("qbGuarantorNotesOff", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap qbGuarantorNotesOn {
        get {
            object obj = ResourceManager.GetObject("qbGuarantorNotesOn", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap submission {
        get {
            object obj = ResourceManager.GetObject("submission", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap SubmissionHistoryButton {
        get {
            object obj = ResourceManager.GetObject("SubmissionHistoryButton", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }

    internal static System.Drawing.Bitmap successfullySentStatements_64 {
        get {
            object obj = ResourceManager.GetObject("successfullySentStatements_64", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap warning_14 {
        get {
            object obj = ResourceManager.GetObject("warning_14", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap warning_64 {
        get {
            object obj = ResourceManager.GetObject("warning_64", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
    
    internal static System.Drawing.Bitmap X {
        get {
            object obj = ResourceManager.GetObject("X", resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
}
