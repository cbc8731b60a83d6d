namespace eServicesRegistrationWizard.AutoReg {
    using System.Xml.Serialization;    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:AutoRegController")]
    public class Provider {
        
        private string iD_CodeField;
        
        private string iD_Code_QualifierField;
        
        private string nPI_NbrField;
        
        private string address_1Field;
        
        private string address_2Field;
        
        private int address_IDField;
        
        private string city_NameField;
        
        private string country_CDField;
        
        private string date_Of_BirthField;
        
        private int entity_IDField;
        
        private string first_NameField;
        
        private string full_NameField;
        
        private string gender_CDField;
        
        private bool isRegisteredPracticeField;
        
        private string last_Org_NameField;
        
        private string middle_NameField;
        
        private string name_SuffixField;
        
        private string postal_CDField;
        
        private int practice_IDField;
        
        private string provider_StatusField;
        
        private string site_ID_NbrField;
        
        private string state_CDField;
        
        private string tax_ID_NbrField;
        
        private string telephone_NbrField;
        
        private string type_QualifierField;
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string ID_Code {
            get {
                return this.iD_CodeField;
            }
            set {
                this.iD_CodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string ID_Code_Qualifier {
            get {
                return this.iD_Code_QualifierField;
            }
            set {
                this.iD_Code_QualifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string NPI_Nbr {
            get {
                return this.nPI_NbrField;
            }
            set {
                this.nPI_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string address_1 {
            get {
                return this.address_1Field;
            }
            set {
                this.address_1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string address_2 {
            get {
                return this.address_2Field;
            }
            set {
                this.address_2Field = value;
            }
        }
        
        /// <remarks/>
        public int address_ID {
            get {
                return this.address_IDField;
            }
            set {
                this.address_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string city_Name {
            get {
                return this.city_NameField;
            }
            set {
                this.city_NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string country_CD {
            get {
                return this.country_CDField;
            }
            set {
                this.country_CDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string date_Of_Birth {
            get {
                return this.date_Of_BirthField;
            }
            set {
                this.date_Of_BirthField = value;
            }
        }
        
        /// <remarks/>
        public int entity_ID {
            get {
                return this.entity_IDField;
            }
            set {
                this.entity_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string first_Name {
            get {
                return this.first_NameField;
            }
            set {
                this.first_NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string full_Name {
            get {
                return this.full_NameField;
            }
            set {
                this.full_NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string gender_CD {
            get {
                return this.gender_CDField;
            }
            set {
                this.gender_CDField = value;
            }
        }
        
        /// <remarks/>
        public bool isRegisteredPractice {
            get {
                return this.isRegisteredPracticeField;
            }
            set {
                this.isRegisteredPracticeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string last_Org_Name {
            get {
                return this.last_Org_NameField;
            }
            set {
                this.last_Org_NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string middle_Name {
            get {
                return this.middle_NameField;
            }
            set {
                this.middle_NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string name_Suffix {
            get {
                return this.name_SuffixField;
            }
            set {
                this.name_SuffixField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string postal_CD {
            get {
                return this.postal_CDField;
            }
            set {
                this.postal_CDField = value;
            }
        }
        
        /// <remarks/>
        public int practice_ID {
            get {
                return this.practice_IDField;
            }
            set {
                this.practice_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string provider_Status {
            get {
                return this.provider_StatusField;
            }
            set {
                this.provider_StatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string site_ID_Nbr {
            get {
                return this.site_ID_NbrField;
            }
            set {
                this.site_ID_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string state_CD {
            get {
                return this.state_CDField;
            }
            set {
                this.state_CDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string tax_ID_Nbr {
            get {
                return this.tax_ID_NbrField;
            }
            set {
                this.tax_ID_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string telephone_Nbr {
            get {
                return this.telephone_NbrField;
            }
            set {
                this.telephone_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string type_Qualifier {
            get {
                return this.type_QualifierField;
            }
            set {
                this.type_QualifierField = value;
            }
        }
    }
}
