namespace Rallato.BridaTo.BraroTix.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://servicesbeta.ident.com:443/services/IdentServices")]
        public string ixrimex_IdentBetaServices_IdentServicesService {
            get {
                return ((string)(this["ixrimex_IdentBetaServices_IdentServicesService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://services2beta.ident.com:443/services2Service")]
        public string ixrimex_IdentBetaServices_services2Service {
            get {
                return ((string)(this["ixrimex_IdentBetaServices_services2Service"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://services2.ident.com:443/services2Service")]
        public string ixrimex_IdentLiveServices_services2Service {
            get {
                return ((string)(this["ixrimex_IdentLiveServices_services2Service"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://pdm-beta.ident.com:80/PracticeDatabase/AllPatientUploadService")]
        public string ixrimex_AllPatientUploadService_AllPatientUploadService {
            get {
                return ((string)(this["ixrimex_AllPatientUploadService_AllPatientUploadService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://services2.ident.com:443/services2Service")]
        public string ixrimex_com_ident_services2_services2Service {
            get {
                return ((string)(this["ixrimex_com_ident_services2_services2Service"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://services2-ca-beta.ident.com:443/services/IdentServices")]
        public string can_ixrimex_IdentBetaServices_IdentServicesService {
            get {
                return ((string)(this["can_ixrimex_IdentBetaServices_IdentServicesService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://services2-ca-beta.ident.com:443/services2Service")]
        public string can_ixrimex_IdentBetaServices_services2Service {
            get {
                return ((string)(this["can_ixrimex_IdentBetaServices_services2Service"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://services2-ca.ident.com:443/services2Service")]
        public string can_ixrimex_IdentLiveServices_services2Service {
            get {
                return ((string)(this["can_ixrimex_IdentLiveServices_services2Service"]));
            }
        }
    }
}
