// Message contracts and data types of the partner service that the generated client in Reference.cs names; members as the client and PatientDAL/UserDAL use them.
#pragma warning disable 1591

namespace BRIVINO.ePrescribe.Data.Allscripts.AllscriptsPartnerService {
    [System.ServiceModel.MessageContractAttribute(WrapperName="Version", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class VersionRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="HelloFriend", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class HelloFriendRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetChangedPatients", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetChangedPatientsRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public License license;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=1)]
        public System.DateTime fromDateTimeUTC;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllChangedPatients", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetAllChangedPatientsRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public License license;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatient", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetPatientRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
        public AuthHeader AuthHeader;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public PatientID patientID;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="VersionResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class VersionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string VersionResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="HelloFriendResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class HelloFriendResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public string HelloFriendResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetChangedPatientsResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetChangedPatientsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public PatientList GetChangedPatientsResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllChangedPatientsResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetAllChangedPatientsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public PatientList GetAllChangedPatientsResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetPatientResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public Response GetPatientResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDocumentedPatientVisitsResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetDocumentedPatientVisitsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public PatientListDV GetDocumentedPatientVisitsResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetLicenseUserIDsResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetLicenseUserIDsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public UserListDV GetLicenseUserIDsResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetUserResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetUserResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public UserList GetUserResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientFromDateTimeResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetPatientFromDateTimeResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public Response GetPatientFromDateTimeResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientDemoResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetPatientDemoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public Response GetPatientDemoResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="SavePatientResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class SavePatientResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public Response SavePatientResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="PostHL7MessageResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class PostHL7MessageResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public bool PostHL7MessageResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTaskCountResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetTaskCountResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public int GetTaskCountResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LinkPartnerUserResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class LinkPartnerUserResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public Response LinkPartnerUserResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="LinkPartnerUserNameResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class LinkPartnerUserNameResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public Response LinkPartnerUserNameResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNotificationsResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetNotificationsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public NotificationResponse GetNotificationsResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateNotificationResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class UpdateNotificationResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public NotificationResponse UpdateNotificationResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTasksResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetTasksResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public TaskResponse GetTasksResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCCDFilesResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetCCDFilesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public CCDFileResponse GetCCDFilesResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPatientCCDResponse", WrapperNamespace="https://eprescribe.allscripts.com/partnerservices/", IsWrapped=true)]
    public class GetPatientCCDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", Order=0)]
        public CCDResponse GetPatientCCDResult;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class PatientID {
        public string LicenseID { get; set; }
        public PatientIDType Type { get; set; }
        public string Value { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class Patient {
        public PatientID PatientID { get; set; }
        public string PatientGUID { get; set; }
        public string LicenseID { get; set; }
        public string MRN { get; set; }
        public string FirstName { get; set; }
        public string MiddleInitial { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public System.DateTime DateOfBirth { get; set; }
        public string SSN { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIPCode { get; set; }
        public string Phone { get; set; }
        public string CCR { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class Response {
        public ResponseStatus Status { get; set; }
        public string Message { get; set; }
        public Errors Errors { get; set; }
        public Patient Patient { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class User {
        public string UserGUID { get; set; }
        public string UserLicenseID { get; set; }
        public UserCategory UserProvider { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class License {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class PatientIDLicense {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class PatientList {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class PatientListDV {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class UserList {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class UserListDV {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class LinkPartnerUserNameRequest {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class NotificationFilter {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class NotificationResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class TaskFilter {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class TaskResponse {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public class CCDFileResponse {
    }
}
#pragma warning restore 1591
