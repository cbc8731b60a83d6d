#pragma warning disable 1591

namespace eServicesRegistrationWizard.AutoReg {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AutoRegControllerSoapBinding", Namespace="http://autoreg-host.example/AutoEnroll/services/AutoRegController")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Provider))]
    public partial class AutoRegControllerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback existsOperationCompleted;
        
        private System.Threading.SendOrPostCallback processPracticeAutoRegOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendCustomerEMailOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendEnrollmentEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback buildCustomerEmailContentOperationCompleted;
        
        private System.Threading.SendOrPostCallback buildEnrollEmailContentOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public AutoRegControllerService() {
            this.Url = global::eServicesRegistrationWizard.Properties.Settings.Default.eServicesRegistrationWizard_AutoReg_AutoRegControllerService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event existsCompletedEventHandler existsCompleted;
        
        /// <remarks/>
        public event processPracticeAutoRegCompletedEventHandler processPracticeAutoRegCompleted;
        
        /// <remarks/>
        public event sendCustomerEMailCompletedEventHandler sendCustomerEMailCompleted;
        
        /// <remarks/>
        public event sendEnrollmentEmailCompletedEventHandler sendEnrollmentEmailCompleted;
        
        /// <remarks/>
        public event buildCustomerEmailContentCompletedEventHandler buildCustomerEmailContentCompleted;
        
        /// <remarks/>
        public event buildEnrollEmailContentCompletedEventHandler buildEnrollEmailContentCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://AutoRegistration", ResponseNamespace="http://autoreg-host.example/AutoEnroll/services/AutoRegController")]
        [return: System.Xml.Serialization.SoapElementAttribute("existsReturn")]
        public Practice exists(string user_id_nbr, string qb_customer_nbr) {
            object[] results = this.Invoke("exists", new object[] {
                        user_id_nbr,
                        qb_customer_nbr});
            return ((Practice)(results[0]));
        }
        
        /// <remarks/>
        public void existsAsync(string user_id_nbr, string qb_customer_nbr) {
            this.existsAsync(user_id_nbr, qb_customer_nbr, null);
        }
        
        /// <remarks/>
        public void existsAsync(string user_id_nbr, string qb_customer_nbr, object userState) {
            if ((this.existsOperationCompleted == null)) {
                this.existsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexistsOperationCompleted);
            }
            this.InvokeAsync("exists", new object[] {
                        user_id_nbr,
                        qb_customer_nbr}, this.existsOperationCompleted, userState);
        }
        
        private void OnexistsOperationCompleted(object arg) {
            if ((this.existsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.existsCompleted(this, new existsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://AutoRegistration", ResponseNamespace="http://autoreg-host.example/AutoEnroll/services/AutoRegController")]
        [return: System.Xml.Serialization.SoapElementAttribute("processPracticeAutoRegReturn")]
        public Registered processPracticeAutoReg(Practice practice, Provider[] providers) {
            object[] results = this.Invoke("processPracticeAutoReg", new object[] {
                        practice,
                        providers});
            return ((Registered)(results[0]));
        }
        
        /// <remarks/>
        public void processPracticeAutoRegAsync(Practice practice, Provider[] providers) {
            this.processPracticeAutoRegAsync(practice, providers, null);
        }
        
        /// <remarks/>
        public void processPracticeAutoRegAsync(Practice practice, Provider[] providers, object userState) {
            if ((this.processPracticeAutoRegOperationCompleted == null)) {
                this.processPracticeAutoRegOperationCompleted = new System.Threading.SendOrPostCallback(this.OnprocessPracticeAutoRegOperationCompleted);
            }
            this.InvokeAsync("processPracticeAutoReg", new object[] {
                        practice,
                        providers}, this.processPracticeAutoRegOperationCompleted, userState);
        }
        
        private void OnprocessPracticeAutoRegOperationCompleted(object arg) {
            if ((this.processPracticeAutoRegCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.processPracticeAutoRegCompleted(this, new processPracticeAutoRegCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://AutoRegistration", ResponseNamespace="http://autoreg-host.example/AutoEnroll/services/AutoRegController")]
        [return: System.Xml.Serialization.SoapElementAttribute("sendCustomerEMailReturn")]
        public bool sendCustomerEMail(string email, string textEmail) {
            object[] results = this.Invoke("sendCustomerEMail", new object[] {
                        email,
                        textEmail});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void sendCustomerEMailAsync(string email, string textEmail) {
            this.sendCustomerEMailAsync(email, textEmail, null);
        }
        
        /// <remarks/>
        public void sendCustomerEMailAsync(string email, string textEmail, object userState) {
            if ((this.sendCustomerEMailOperationCompleted == null)) {
                this.sendCustomerEMailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendCustomerEMailOperationCompleted);
            }
            this.InvokeAsync("sendCustomerEMail", new object[] {
                        email,
                        textEmail}, this.sendCustomerEMailOperationCompleted, userState);
        }
        
        private void OnsendCustomerEMailOperationCompleted(object arg) {
            if ((this.sendCustomerEMailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendCustomerEMailCompleted(this, new sendCustomerEMailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://AutoRegistration", ResponseNamespace="http://autoreg-host.example/AutoEnroll/services/AutoRegController")]
        [return: System.Xml.Serialization.SoapElementAttribute("sendEnrollmentEmailReturn")]
        public bool sendEnrollmentEmail(string email, string textEmail, string installType) {
            object[] results = this.Invoke("sendEnrollmentEmail", new object[] {
                        email,
                        textEmail,
                        installType});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void sendEnrollmentEmailAsync(string email, string textEmail, string installType) {
            this.sendEnrollmentEmailAsync(email, textEmail, installType, null);
        }
        
        /// <remarks/>
        public void sendEnrollmentEmailAsync(string email, string textEmail, string installType, object userState) {
            if ((this.sendEnrollmentEmailOperationCompleted == null)) {
                this.sendEnrollmentEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendEnrollmentEmailOperationCompleted);
            }
            this.InvokeAsync("sendEnrollmentEmail", new object[] {
                        email,
                        textEmail,
                        installType}, this.sendEnrollmentEmailOperationCompleted, userState);
        }
        
        private void OnsendEnrollmentEmailOperationCompleted(object arg) {
            if ((this.sendEnrollmentEmailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendEnrollmentEmailCompleted(this, new sendEnrollmentEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://AutoRegistration", ResponseNamespace="http://autoreg-host.example/AutoEnroll/services/AutoRegController")]
        [return: System.Xml.Serialization.SoapElementAttribute("buildCustomerEmailContentReturn")]
        public string buildCustomerEmailContent(Practice practice) {
            object[] results = this.Invoke("buildCustomerEmailContent", new object[] {
                        practice});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void buildCustomerEmailContentAsync(Practice practice) {
            this.buildCustomerEmailContentAsync(practice, null);
        }
        
        /// <remarks/>
        public void buildCustomerEmailContentAsync(Practice practice, object userState) {
            if ((this.buildCustomerEmailContentOperationCompleted == null)) {
                this.buildCustomerEmailContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnbuildCustomerEmailContentOperationCompleted);
            }
            this.InvokeAsync("buildCustomerEmailContent", new object[] {
                        practice}, this.buildCustomerEmailContentOperationCompleted, userState);
        }
        
        private void OnbuildCustomerEmailContentOperationCompleted(object arg) {
            if ((this.buildCustomerEmailContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.buildCustomerEmailContentCompleted(this, new buildCustomerEmailContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://AutoRegistration", ResponseNamespace="http://autoreg-host.example/AutoEnroll/services/AutoRegController")]
        [return: System.Xml.Serialization.SoapElementAttribute("buildEnrollEmailContentReturn")]
        public string buildEnrollEmailContent(Practice practice, Provider[] providers) {
            object[] results = this.Invoke("buildEnrollEmailContent", new object[] {
                        practice,
                        providers});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void buildEnrollEmailContentAsync(Practice practice, Provider[] providers) {
            this.buildEnrollEmailContentAsync(practice, providers, null);
        }
        
        /// <remarks/>
        public void buildEnrollEmailContentAsync(Practice practice, Provider[] providers, object userState) {
            if ((this.buildEnrollEmailContentOperationCompleted == null)) {
                this.buildEnrollEmailContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnbuildEnrollEmailContentOperationCompleted);
            }
            this.InvokeAsync("buildEnrollEmailContent", new object[] {
                        practice,
                        providers}, this.buildEnrollEmailContentOperationCompleted, userState);
        }
        
        private void OnbuildEnrollEmailContentOperationCompleted(object arg) {
            if ((this.buildEnrollEmailContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.buildEnrollEmailContentCompleted(this, new buildEnrollEmailContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:AutoRegController")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Practice {
        
        private string qBLoginField;
        
        private string qBPasswordField;
        
        private string qB_Customer_NbrField;
        
        private string active_StatusField;
        
        private string address_1Field;
        
        private string address_2Field;
        
        private int address_idField;
        
        private string addtl_ContactField;
        
        private string attachment_Reg_DateField;
        
        private string bank_Account_NbrField;
        
        private string bank_Routing_NbrField;
        
        private string card_Exp_DateField;
        
        private string card_Holder_NameField;
        
        private string checking_Account_NameField;
        
        private string city_NameField;
        
        private string client_VersionField;
        
        private string contact_NameField;
        
        private string country_CDField;
        
        private string create_DateField;
        
        private string credit_Card_NbrField;
        
        private string credit_Card_TypeField;
        
        private string customerEmailAddressField;
        
        private bool existingBillingField;
        
        private string group_IndField;
        
        private string installTypeField;
        
        private bool isRegisteredETransPracticeField;
        
        private bool isRegisteredQBPracticeField;
        
        private string method_Payment_CMField;
        
        private string postal_CDField;
        
        private string practice_NameField;
        
        private string practice_Tax_ID_NbrField;
        
        private string practice_Type_CMField;
        
        private bool registerEtransField;
        
        private bool registerQBField;
        
        private string salesperson_ID_NbrField;
        
        private string state_CDField;
        
        private string telephone_nbrField;
        
        private string user_Id_NbrField;
        
        private string user_PasswordField;
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string QBLogin {
            get {
                return this.qBLoginField;
            }
            set {
                this.qBLoginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string QBPassword {
            get {
                return this.qBPasswordField;
            }
            set {
                this.qBPasswordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string QB_Customer_Nbr {
            get {
                return this.qB_Customer_NbrField;
            }
            set {
                this.qB_Customer_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string active_Status {
            get {
                return this.active_StatusField;
            }
            set {
                this.active_StatusField = value;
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
        public int address_id {
            get {
                return this.address_idField;
            }
            set {
                this.address_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string addtl_Contact {
            get {
                return this.addtl_ContactField;
            }
            set {
                this.addtl_ContactField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string attachment_Reg_Date {
            get {
                return this.attachment_Reg_DateField;
            }
            set {
                this.attachment_Reg_DateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string bank_Account_Nbr {
            get {
                return this.bank_Account_NbrField;
            }
            set {
                this.bank_Account_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string bank_Routing_Nbr {
            get {
                return this.bank_Routing_NbrField;
            }
            set {
                this.bank_Routing_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string card_Exp_Date {
            get {
                return this.card_Exp_DateField;
            }
            set {
                this.card_Exp_DateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string card_Holder_Name {
            get {
                return this.card_Holder_NameField;
            }
            set {
                this.card_Holder_NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string checking_Account_Name {
            get {
                return this.checking_Account_NameField;
            }
            set {
                this.checking_Account_NameField = value;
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
        public string client_Version {
            get {
                return this.client_VersionField;
            }
            set {
                this.client_VersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string contact_Name {
            get {
                return this.contact_NameField;
            }
            set {
                this.contact_NameField = value;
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
        public string create_Date {
            get {
                return this.create_DateField;
            }
            set {
                this.create_DateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string credit_Card_Nbr {
            get {
                return this.credit_Card_NbrField;
            }
            set {
                this.credit_Card_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string credit_Card_Type {
            get {
                return this.credit_Card_TypeField;
            }
            set {
                this.credit_Card_TypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string customerEmailAddress {
            get {
                return this.customerEmailAddressField;
            }
            set {
                this.customerEmailAddressField = value;
            }
        }
        
        /// <remarks/>
        public bool existingBilling {
            get {
                return this.existingBillingField;
            }
            set {
                this.existingBillingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string group_Ind {
            get {
                return this.group_IndField;
            }
            set {
                this.group_IndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string installType {
            get {
                return this.installTypeField;
            }
            set {
                this.installTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool isRegisteredETransPractice {
            get {
                return this.isRegisteredETransPracticeField;
            }
            set {
                this.isRegisteredETransPracticeField = value;
            }
        }
        
        /// <remarks/>
        public bool isRegisteredQBPractice {
            get {
                return this.isRegisteredQBPracticeField;
            }
            set {
                this.isRegisteredQBPracticeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string method_Payment_CM {
            get {
                return this.method_Payment_CMField;
            }
            set {
                this.method_Payment_CMField = value;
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
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string practice_Name {
            get {
                return this.practice_NameField;
            }
            set {
                this.practice_NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string practice_Tax_ID_Nbr {
            get {
                return this.practice_Tax_ID_NbrField;
            }
            set {
                this.practice_Tax_ID_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string practice_Type_CM {
            get {
                return this.practice_Type_CMField;
            }
            set {
                this.practice_Type_CMField = value;
            }
        }
        
        /// <remarks/>
        public bool registerEtrans {
            get {
                return this.registerEtransField;
            }
            set {
                this.registerEtransField = value;
            }
        }
        
        /// <remarks/>
        public bool registerQB {
            get {
                return this.registerQBField;
            }
            set {
                this.registerQBField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string salesperson_ID_Nbr {
            get {
                return this.salesperson_ID_NbrField;
            }
            set {
                this.salesperson_ID_NbrField = value;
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
        public string telephone_nbr {
            get {
                return this.telephone_nbrField;
            }
            set {
                this.telephone_nbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string user_Id_Nbr {
            get {
                return this.user_Id_NbrField;
            }
            set {
                this.user_Id_NbrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string user_Password {
            get {
                return this.user_PasswordField;
            }
            set {
                this.user_PasswordField = value;
            }
        }
    }
}

#pragma warning restore 1591
