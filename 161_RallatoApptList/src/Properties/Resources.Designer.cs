namespace Rallato.ApptList.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Rallato.ApptList.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap appearance4
        {
            get
            {
                object obj = ResourceManager.GetObject("appearance4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap appearance46
        {
            get
            {
                object obj = ResourceManager.GetObject("appearance46", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon APPTBOOK1
        {
            get
            {
                object obj = ResourceManager.GetObject("APPTBOOK1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap break_appt_22
        {
            get
            {
                object obj = ResourceManager.GetObject("break_appt_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BTNleft
        {
            get
            {
                object obj = ResourceManager.GetObject("BTNleft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BTNright
        {
            get
            {
                object obj = ResourceManager.GetObject("BTNright", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap clralert
        {
            get
            {
                object obj = ResourceManager.GetObject("clralert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Cont_Clr
        {
            get
            {
                object obj = ResourceManager.GetObject("Cont_Clr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap copy_to_clipboard_22
        {
            get
            {
                object obj = ResourceManager.GetObject("copy to clipboard 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap VALDETIA_22
        {
            get
            {
                object obj = ResourceManager.GetObject("VALDETIA_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap delete_22
        {
            get
            {
                object obj = ResourceManager.GetObject("delete_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap doc_center_22
        {
            get
            {
                object obj = ResourceManager.GetObject("doc center 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap doc_center_22_2
        {
            get
            {
                object obj = ResourceManager.GetObject("doc center 22_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap doccntr
        {
            get
            {
                object obj = ResourceManager.GetObject("doccntr", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap doubleArrowBck
        {
            get
            {
                object obj = ResourceManager.GetObject("doubleArrowBck", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap doubleArrowFwd
        {
            get
            {
                object obj = ResourceManager.GetObject("doubleArrowFwd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RALLATO_move_selected_appts
        {
            get
            {
                object obj = ResourceManager.GetObject("RALLATO move selected appts", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RallatoLink
        {
            get
            {
                object obj = ResourceManager.GetObject("RallatoLink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RallatoRx
        {
            get
            {
                object obj = ResourceManager.GetObject("RallatoRx", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BridaTo
        {
            get
            {
                object obj = ResourceManager.GetObject("BridaTo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap eDex_04_22
        {
            get
            {
                object obj = ResourceManager.GetObject("eDex_04_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap FamAppointment
        {
            get
            {
                object obj = ResourceManager.GetObject("FamAppointment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap famifile
        {
            get
            {
                object obj = ResourceManager.GetObject("famifile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Image11sm
        {
            get
            {
                object obj = ResourceManager.GetObject("Image11sm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap infoMore
        {
            get
            {
                object obj = ResourceManager.GetObject("infoMore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap insurance_eligibility22
        {
            get
            {
                object obj = ResourceManager.GetObject("insurance_eligibility22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LEDGER
        {
            get
            {
                object obj = ResourceManager.GetObject("LEDGER", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap med_alerts_22
        {
            get
            {
                object obj = ResourceManager.GetObject("med alerts 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap med_alerts_W_22
        {
            get
            {
                object obj = ResourceManager.GetObject("med alerts W 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap no_patient_pic_22
        {
            get
            {
                object obj = ResourceManager.GetObject("no patient pic 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NoPhoto
        {
            get
            {
                object obj = ResourceManager.GetObject("NoPhoto", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OFFICE
        {
            get
            {
                object obj = ResourceManager.GetObject("OFFICE", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PAlertY
        {
            get
            {
                object obj = ResourceManager.GetObject("PAlertY", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap patient_alert_W_22
        {
            get
            {
                object obj = ResourceManager.GetObject("patient alert W 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap patient_alert_Y_22
        {
            get
            {
                object obj = ResourceManager.GetObject("patient alert Y 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap patient_alert_Y_221
        {
            get
            {
                object obj = ResourceManager.GetObject("patient alert Y 221", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap patient_pic_22
        {
            get
            {
                object obj = ResourceManager.GetObject("patient pic 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap patient_questionaire_22
        {
            get
            {
                object obj = ResourceManager.GetObject("patient questionaire 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap patient_questionaire_with_22
        {
            get
            {
                object obj = ResourceManager.GetObject("patient questionaire with 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap patImage22
        {
            get
            {
                object obj = ResourceManager.GetObject("patImage22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap patq
        {
            get
            {
                object obj = ResourceManager.GetObject("patq", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PRINT
        {
            get
            {
                object obj = ResourceManager.GetObject("PRINT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Qklabel
        {
            get
            {
                object obj = ResourceManager.GetObject("Qklabel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap QKLETTER
        {
            get
            {
                object obj = ResourceManager.GetObject("QKLETTER", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RECALL
        {
            get
            {
                object obj = ResourceManager.GetObject("RECALL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RX_has_perscriptions_22
        {
            get
            {
                object obj = ResourceManager.GetObject("RX_has perscriptions_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RX_no_perscriptions_22
        {
            get
            {
                object obj = ResourceManager.GetObject("RX_no perscriptions_22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap send
        {
            get
            {
                object obj = ResourceManager.GetObject("send", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap sImage10
        {
            get
            {
                object obj = ResourceManager.GetObject("sImage10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap view_22
        {
            get
            {
                object obj = ResourceManager.GetObject("view 22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap warning
        {
            get
            {
                object obj = ResourceManager.GetObject("warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
