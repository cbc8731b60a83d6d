namespace eDex.Properties {
    
    /// <summary>The user's window settings: whether the preview is shown and where the window was.</summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MoreInfoShowing {
            get {
                return ((bool)(this["MoreInfoShowing"]));
            }
            set {
                this["MoreInfoShowing"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point PreviousLocation {
            get {
                return ((global::System.Drawing.Point)(this["PreviousLocation"]));
            }
            set {
                this["PreviousLocation"] = value;
            }
        }
    }
}
