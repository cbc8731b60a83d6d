namespace eServicesRegistrationWizard.AutoReg {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:AutoRegController")]
    public class Registered {
        
        private string etransLoginField;
        
        private string etransMessageTxtField;
        
        private string etransPasswordField;
        
        private bool etransRegStatusField;
        
        private string qbLoginField;
        
        private string qbMessageTxtField;
        
        private string qbPasswordField;
        
        private bool qbRegStatusField;
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string etransLogin {
            get {
                return this.etransLoginField;
            }
            set {
                this.etransLoginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string etransMessageTxt {
            get {
                return this.etransMessageTxtField;
            }
            set {
                this.etransMessageTxtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string etransPassword {
            get {
                return this.etransPasswordField;
            }
            set {
                this.etransPasswordField = value;
            }
        }
        
        /// <remarks/>
        public bool etransRegStatus {
            get {
                return this.etransRegStatusField;
            }
            set {
                this.etransRegStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string qbLogin {
            get {
                return this.qbLoginField;
            }
            set {
                this.qbLoginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string qbMessageTxt {
            get {
                return this.qbMessageTxtField;
            }
            set {
                this.qbMessageTxtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string qbPassword {
            get {
                return this.qbPasswordField;
            }
            set {
                this.qbPasswordField = value;
            }
        }
        
        /// <remarks/>
        public bool qbRegStatus {
            get {
                return this.qbRegStatusField;
            }
            set {
                this.qbRegStatusField = value;
            }
        }
    }
}
