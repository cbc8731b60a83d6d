namespace eDex.Properties {
    
    /// <summary>The window's images (Resources.resx; blank placeholders).</summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("eDex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap lessinfo {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("lessinfo")));
            }
        }
        
        internal static global::System.Drawing.Bitmap expandinfo {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("expandinfo")));
            }
        }
        
        internal static global::System.Drawing.Bitmap EZD_eDex_change_current_filter_64 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EZD_eDex_change_current_filter_64")));
            }
        }
        
        internal static global::System.Drawing.Bitmap newcontact {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("newcontact")));
            }
        }
        
        internal static global::System.Drawing.Bitmap bookbutton {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("bookbutton")));
            }
        }
        
        internal static global::System.Drawing.Bitmap categorysetup {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("categorysetup")));
            }
        }
        
        internal static global::System.Drawing.Bitmap refresh {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("refresh")));
            }
        }
        
        internal static global::System.Drawing.Bitmap help {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("help")));
            }
        }
        
        internal static global::System.Drawing.Bitmap famifile {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("famifile")));
            }
        }
        
        internal static global::System.Drawing.Bitmap ledger {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ledger")));
            }
        }
        
        internal static global::System.Drawing.Bitmap apptbook {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("apptbook")));
            }
        }
        
        internal static global::System.Drawing.Bitmap Chart_tooth_64 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Chart_tooth_64")));
            }
        }
        
        internal static global::System.Drawing.Bitmap doccntr {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("doccntr")));
            }
        }
    }
}
