#pragma warning disable 1591

namespace BRIVINO.ePrescribe.Data.Allscripts.AllscriptsPartnerService {

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentedPatientVisits", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetDocumentedPatientVisitsRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string partnerID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public License license;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=2)]
        public System.DateTime fromDateTimeUTC;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=3)]
        public System.DateTime toDateTimeUTC;

        public GetDocumentedPatientVisitsRequest() {
        }

        public GetDocumentedPatientVisitsRequest(AuthHeader AuthHeader, string partnerID, License license, System.DateTime fromDateTimeUTC, System.DateTime toDateTimeUTC) {
            this.AuthHeader = AuthHeader;
            this.partnerID = partnerID;
            this.license = license;
            this.fromDateTimeUTC = fromDateTimeUTC;
            this.toDateTimeUTC = toDateTimeUTC;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicenseUserIDs", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetLicenseUserIDsRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string partnerID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public License license;

        public GetLicenseUserIDsRequest() {
        }

        public GetLicenseUserIDsRequest(AuthHeader AuthHeader, string partnerID, License license) {
            this.AuthHeader = AuthHeader;
            this.partnerID = partnerID;
            this.license = license;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUser", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetUserRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string partnerID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public License license;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=2)]
        public string UserGUID;

        public GetUserRequest() {
        }

        public GetUserRequest(AuthHeader AuthHeader, string partnerID, License license, string UserGUID) {
            this.AuthHeader = AuthHeader;
            this.partnerID = partnerID;
            this.license = license;
            this.UserGUID = UserGUID;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientFromDateTime", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetPatientFromDateTimeRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public PatientID patientID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public System.DateTime fromDateTimeUTC;

        public GetPatientFromDateTimeRequest() {
        }

        public GetPatientFromDateTimeRequest(AuthHeader AuthHeader, PatientID patientID, System.DateTime fromDateTimeUTC) {
            this.AuthHeader = AuthHeader;
            this.patientID = patientID;
            this.fromDateTimeUTC = fromDateTimeUTC;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientDemo", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetPatientDemoRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public PatientIDLicense patientIDlicense;

        public GetPatientDemoRequest() {
        }

        public GetPatientDemoRequest(AuthHeader AuthHeader, PatientIDLicense patientIDlicense) {
            this.AuthHeader = AuthHeader;
            this.patientIDlicense = patientIDlicense;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SavePatient", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class SavePatientRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public Patient patient;

        public SavePatientRequest() {
        }

        public SavePatientRequest(AuthHeader AuthHeader, Patient patient) {
            this.AuthHeader = AuthHeader;
            this.patient = patient;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PostHL7Message", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class PostHL7MessageRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string partnerID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public string hl7Message;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=2)]
        public InterfaceType interfaceType;

        public PostHL7MessageRequest() {
        }

        public PostHL7MessageRequest(AuthHeader AuthHeader, string partnerID, string hl7Message, InterfaceType interfaceType) {
            this.AuthHeader = AuthHeader;
            this.partnerID = partnerID;
            this.hl7Message = hl7Message;
            this.interfaceType = interfaceType;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTaskCount", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetTaskCountRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string licenseID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public string userID;

        public GetTaskCountRequest() {
        }

        public GetTaskCountRequest(AuthHeader AuthHeader, string licenseID, string userID) {
            this.AuthHeader = AuthHeader;
            this.licenseID = licenseID;
            this.userID = userID;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LinkPartnerUser", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class LinkPartnerUserRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string partnerID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public License LicenseID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=2)]
        public string UserName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=3)]
        public string Password;

        public LinkPartnerUserRequest() {
        }

        public LinkPartnerUserRequest(AuthHeader AuthHeader, string partnerID, License LicenseID, string UserName, string Password) {
            this.AuthHeader = AuthHeader;
            this.partnerID = partnerID;
            this.LicenseID = LicenseID;
            this.UserName = UserName;
            this.Password = Password;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LinkPartnerUserName", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class LinkPartnerUserNameRequest1 {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public LinkPartnerUserNameRequest request;

        public LinkPartnerUserNameRequest1() {
        }

        public LinkPartnerUserNameRequest1(AuthHeader AuthHeader, LinkPartnerUserNameRequest request) {
            this.AuthHeader = AuthHeader;
            this.request = request;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNotifications", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetNotificationsRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public NotificationFilter notificationFilter;

        public GetNotificationsRequest() {
        }

        public GetNotificationsRequest(AuthHeader AuthHeader, NotificationFilter notificationFilter) {
            this.AuthHeader = AuthHeader;
            this.notificationFilter = notificationFilter;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateNotification", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class UpdateNotificationRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string notificationID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public string userID;

        public UpdateNotificationRequest() {
        }

        public UpdateNotificationRequest(AuthHeader AuthHeader, string notificationID, string userID) {
            this.AuthHeader = AuthHeader;
            this.notificationID = notificationID;
            this.userID = userID;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTasks", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetTasksRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public TaskFilter taskFilter;

        public GetTasksRequest() {
        }

        public GetTasksRequest(AuthHeader AuthHeader, TaskFilter taskFilter) {
            this.AuthHeader = AuthHeader;
            this.taskFilter = taskFilter;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCCDFiles", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetCCDFilesRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string orderID;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public string userName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=2)]
        public string password;

        public GetCCDFilesRequest() {
        }

        public GetCCDFilesRequest(AuthHeader AuthHeader, string orderID, string userName, string password) {
            this.AuthHeader = AuthHeader;
            this.orderID = orderID;
            this.userName = userName;
            this.password = password;
        }
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientCCD", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetPatientCCDRequest {

        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public PatientID patientID;

        public GetPatientCCDRequest() {
        }

        public GetPatientCCDRequest(AuthHeader AuthHeader, PatientID patientID) {
            this.AuthHeader = AuthHeader;
            this.patientID = patientID;
        }
    }

}
#pragma warning restore 1591
