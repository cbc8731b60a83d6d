using System;

namespace BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://stscripts.allscripts.com/")]
    public partial class AuthHeader : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string partnerIDField;
        
        private string userNameField;
        
        private string passwordField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PartnerID {
            get {
                return this.partnerIDField;
            }
            set {
                this.partnerIDField = value;
                this.RaisePropertyChanged("PartnerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
                this.RaisePropertyChanged("UserName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("Password");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
                this.RaisePropertyChanged("AnyAttr");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class eRxNowRegSrvSoapClient : System.ServiceModel.ClientBase<eRxNowRegSrvSoap>, eRxNowRegSrvSoap
    {
        public eRxNowRegSrvSoapClient()
        {
        }

        public eRxNowRegSrvSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public eRxNowRegSrvSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public eRxNowRegSrvSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public eRxNowRegSrvSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public bool UserNameExists(string userName)
        {
            return base.Channel.UserNameExists(userName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.HelloFriendResponse BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap.HelloFriend(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.HelloFriendRequest request)
        {
            return base.Channel.HelloFriend(request);
        }

        public string HelloFriend(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AuthHeader AuthHeader)
        {
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.HelloFriendRequest inValue = new BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.HelloFriendRequest();
            inValue.AuthHeader = AuthHeader;
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.HelloFriendResponse retVal = ((BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap)(this)).HelloFriend(inValue);
            return retVal.HelloFriendResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddSiteResponse BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap.AddSite(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddSiteRequest request)
        {
            return base.Channel.AddSite(request);
        }

        public string AddSite(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AuthHeader AuthHeader, string SiteProfile)
        {
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddSiteRequest inValue = new BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddSiteRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.SiteProfile = SiteProfile;
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddSiteResponse retVal = ((BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap)(this)).AddSite(inValue);
            return retVal.AddSiteResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdSiteResponse BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap.UpdSite(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdSiteRequest request)
        {
            return base.Channel.UpdSite(request);
        }

        public string UpdSite(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AuthHeader AuthHeader, string SiteProfile)
        {
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdSiteRequest inValue = new BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdSiteRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.SiteProfile = SiteProfile;
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdSiteResponse retVal = ((BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap)(this)).UpdSite(inValue);
            return retVal.UpdSiteResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddUserResponse BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap.AddUser(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddUserRequest request)
        {
            return base.Channel.AddUser(request);
        }

        public string AddUser(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AuthHeader AuthHeader, string UserProfile)
        {
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddUserRequest inValue = new BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddUserRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.UserProfile = UserProfile;
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AddUserResponse retVal = ((BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap)(this)).AddUser(inValue);
            return retVal.AddUserResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdUserResponse BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap.UpdUser(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdUserRequest request)
        {
            return base.Channel.UpdUser(request);
        }

        public string UpdUser(BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.AuthHeader AuthHeader, string UserProfile)
        {
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdUserRequest inValue = new BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdUserRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.UserProfile = UserProfile;
            BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.UpdUserResponse retVal = ((BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService.eRxNowRegSrvSoap)(this)).UpdUser(inValue);
            return retVal.UpdUserResult;
        }

        public string ReleaseVersion()
        {
            return base.Channel.ReleaseVersion();
        }
    }
}

namespace BRIVINO.ePrescribe.Data.Allscripts.AllscriptsPartnerService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public partial class CCDResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ResponseStatus statusField;
        
        private string messageField;
        
        private Errors errorsField;
        
        private string cCDField;
        
        private System.Nullable<bool> isAllowPatientMedHistoryField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ResponseStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Errors Errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
                this.RaisePropertyChanged("Errors");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string CCD {
            get {
                return this.cCDField;
            }
            set {
                this.cCDField = value;
                this.RaisePropertyChanged("CCD");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<bool> IsAllowPatientMedHistory {
            get {
                return this.isAllowPatientMedHistoryField;
            }
            set {
                this.isAllowPatientMedHistoryField = value;
                this.RaisePropertyChanged("IsAllowPatientMedHistory");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://eprescribe.allscripts.com/partnerservices/")]
    public partial class AuthHeader : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string partnerIDField;
        
        private string userNameField;
        
        private string passwordField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PartnerID {
            get {
                return this.partnerIDField;
            }
            set {
                this.partnerIDField = value;
                this.RaisePropertyChanged("PartnerID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
                this.RaisePropertyChanged("UserName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("Password");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
                this.RaisePropertyChanged("AnyAttr");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public partial class Errors : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ErrorType typeField;
        
        private string messagesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ErrorType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
                this.RaisePropertyChanged("Messages");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
