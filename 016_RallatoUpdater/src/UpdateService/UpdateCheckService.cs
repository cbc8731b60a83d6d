namespace Rallato.Updater.UpdateService
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://services/")]
    public class returnTuple
    {
        private string dataField;

        private bool succeededField;

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool succeeded
        {
            get
            {
                return this.succeededField;
            }
            set
            {
                this.succeededField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpdateCheckPortBinding", Namespace="http://services/")]
    public class UpdateCheckService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        
        private System.Threading.SendOrPostCallback getAvailableUpdatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAvailableUpdatesWithoutRegistrationCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback validateProductRegistrationOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;
        
        public UpdateCheckService() {
            this.Url = global::Rallato.Updater.Properties.Settings.Default.Updater_UpdateService_UpdateCheckService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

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
        
        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event getAvailableUpdatesCompletedEventHandler getAvailableUpdatesCompleted;
        
        public event getAvailableUpdatesWithoutRegistrationCheckCompletedEventHandler getAvailableUpdatesWithoutRegistrationCheckCompleted;
        
        public event validateProductRegistrationCompletedEventHandler validateProductRegistrationCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://services/", ResponseNamespace="http://services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public returnTuple getAvailableUpdates([System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string productName, [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string productVersion, [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string productSerial) {
            object[] results = this.Invoke("getAvailableUpdates", new object[] {
                        productName,
                        productVersion,
                        productSerial});
            return ((returnTuple)(results[0]));
        }
        
        public void getAvailableUpdatesAsync(string productName, string productVersion, string productSerial) {
            this.getAvailableUpdatesAsync(productName, productVersion, productSerial, null);
        }
        
        public void getAvailableUpdatesAsync(string productName, string productVersion, string productSerial, object userState) {
            if ((this.getAvailableUpdatesOperationCompleted == null)) {
                this.getAvailableUpdatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAvailableUpdatesOperationCompleted);
            }
            this.InvokeAsync("getAvailableUpdates", new object[] {
                        productName,
                        productVersion,
                        productSerial}, this.getAvailableUpdatesOperationCompleted, userState);
        }
        
        private void OngetAvailableUpdatesOperationCompleted(object arg) {
            if ((this.getAvailableUpdatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAvailableUpdatesCompleted(this, new getAvailableUpdatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://services/", ResponseNamespace="http://services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public returnTuple getAvailableUpdatesWithoutRegistrationCheck([System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string productName, [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string productVersion) {
            object[] results = this.Invoke("getAvailableUpdatesWithoutRegistrationCheck", new object[] {
                        productName,
                        productVersion});
            return ((returnTuple)(results[0]));
        }
        
        public void getAvailableUpdatesWithoutRegistrationCheckAsync(string productName, string productVersion) {
            this.getAvailableUpdatesWithoutRegistrationCheckAsync(productName, productVersion, null);
        }
        
        public void getAvailableUpdatesWithoutRegistrationCheckAsync(string productName, string productVersion, object userState) {
            if ((this.getAvailableUpdatesWithoutRegistrationCheckOperationCompleted == null)) {
                this.getAvailableUpdatesWithoutRegistrationCheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAvailableUpdatesWithoutRegistrationCheckOperationCompleted);
            }
            this.InvokeAsync("getAvailableUpdatesWithoutRegistrationCheck", new object[] {
                        productName,
                        productVersion}, this.getAvailableUpdatesWithoutRegistrationCheckOperationCompleted, userState);
        }
        
        private void OngetAvailableUpdatesWithoutRegistrationCheckOperationCompleted(object arg) {
            if ((this.getAvailableUpdatesWithoutRegistrationCheckCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAvailableUpdatesWithoutRegistrationCheckCompleted(this, new getAvailableUpdatesWithoutRegistrationCheckCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://services/", ResponseNamespace="http://services/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElement("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public returnTuple validateProductRegistration([System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string productSerial, [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string productVersion) {
            object[] results = this.Invoke("validateProductRegistration", new object[] {
                        productSerial,
                        productVersion});
            return ((returnTuple)(results[0]));
        }
        
        public void validateProductRegistrationAsync(string productSerial, string productVersion) {
            this.validateProductRegistrationAsync(productSerial, productVersion, null);
        }
        
        public void validateProductRegistrationAsync(string productSerial, string productVersion, object userState) {
            if ((this.validateProductRegistrationOperationCompleted == null)) {
                this.validateProductRegistrationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnvalidateProductRegistrationOperationCompleted);
            }
            this.InvokeAsync("validateProductRegistration", new object[] {
                        productSerial,
                        productVersion}, this.validateProductRegistrationOperationCompleted, userState);
        }
        
        private void OnvalidateProductRegistrationOperationCompleted(object arg) {
            if ((this.validateProductRegistrationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.validateProductRegistrationCompleted(this, new validateProductRegistrationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getAvailableUpdatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getAvailableUpdatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public returnTuple Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((returnTuple)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getAvailableUpdatesWithoutRegistrationCheckCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal getAvailableUpdatesWithoutRegistrationCheckCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public returnTuple Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((returnTuple)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class validateProductRegistrationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        internal validateProductRegistrationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public returnTuple Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((returnTuple)(this.results[0]));
            }
        }
    }
}
