namespace BRIVINO.ePrescribe.Data.Allscripts.AllscriptsPartnerService {
    using System.ServiceModel.Channels;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public enum ResponseStatus {
        
        /// <remarks/>
        SUCCESS,
        
        /// <remarks/>
        SUCCESS_WITH_WARNING,
        
        /// <remarks/>
        CRITICAL_ERROR,
        
        /// <remarks/>
        PATIENT_MERGED,
        
        /// <remarks/>
        NONE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public enum UserCategory {
        
        /// <remarks/>
        NOT_PROVIDER,
        
        /// <remarks/>
        PROVIDER,
        
        /// <remarks/>
        DELEGATE_PROVIDER,
        
        /// <remarks/>
        POB_LIMITED,
        
        /// <remarks/>
        POB_SUPER,
        
        /// <remarks/>
        PHYSICIAN_ASSISTANT,
        
        /// <remarks/>
        PHYSICIAN_ASSISTANT_SUPERVISED,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public enum ErrorType {
        
        /// <remarks/>
        CRITICAL,
        
        /// <remarks/>
        WARNING,
        
        /// <remarks/>
        NONE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public enum PatientIDType {
        
        /// <remarks/>
        GUID,
        
        /// <remarks/>
        MRN,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public enum LicenseType {
        
        /// <remarks/>
        LICENSEGUID,
        
        /// <remarks/>
        ACCOUNTID,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public enum InterfaceType {
        
        /// <remarks/>
        BATCH,
        
        /// <remarks/>
        RTI,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    public enum PatientStatus {
        
        /// <remarks/>
        ACTIVE,
        
        /// <remarks/>
        INACTIVE,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", ConfigurationName="AllscriptsPartnerService.PartnerSvcSoap")]
    public interface PartnerSvcSoap {
        
        // CODEGEN: Generating message contract since the wrapper name (VersionRequest1) of message VersionRequest does not match the default value (Version)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/Version", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        VersionResponse Version(VersionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (HelloFriendRequest1) of message HelloFriendRequest does not match the default value (HelloFriend)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/HelloFriend", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        HelloFriendResponse HelloFriend(HelloFriendRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetChangedPatientsRequest1) of message GetChangedPatientsRequest does not match the default value (GetChangedPatients)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetChangedPatients", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetChangedPatientsResponse GetChangedPatients(GetChangedPatientsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetAllChangedPatientsRequest1) of message GetAllChangedPatientsRequest does not match the default value (GetAllChangedPatients)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetAllChangedPatients", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAllChangedPatientsResponse GetAllChangedPatients(GetAllChangedPatientsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetPatientRequest1) of message GetPatientRequest does not match the default value (GetPatient)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetPatient", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPatientResponse GetPatient(GetPatientRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetDocumentedPatientVisitsRequest1) of message GetDocumentedPatientVisitsRequest does not match the default value (GetDocumentedPatientVisits)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetDocumentedPatientVisits", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDocumentedPatientVisitsResponse GetDocumentedPatientVisits(GetDocumentedPatientVisitsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetLicenseUserIDsRequest1) of message GetLicenseUserIDsRequest does not match the default value (GetLicenseUserIDs)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetLicenseUserIDs", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLicenseUserIDsResponse GetLicenseUserIDs(GetLicenseUserIDsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetUserRequest1) of message GetUserRequest does not match the default value (GetUser)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetUserResponse GetUser(GetUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetPatientFromDateTimeRequest1) of message GetPatientFromDateTimeRequest does not match the default value (GetPatientFromDateTime)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetPatientFromDateTime", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPatientFromDateTimeResponse GetPatientFromDateTime(GetPatientFromDateTimeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetPatientDemoRequest1) of message GetPatientDemoRequest does not match the default value (GetPatientDemo)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetPatientDemo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPatientDemoResponse GetPatientDemo(GetPatientDemoRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SavePatientRequest1) of message SavePatientRequest does not match the default value (SavePatient)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/SavePatient", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SavePatientResponse SavePatient(SavePatientRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (PostHL7MessageRequest1) of message PostHL7MessageRequest does not match the default value (PostHL7Message)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/PostHL7Message", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PostHL7MessageResponse PostHL7Message(PostHL7MessageRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetTaskCountRequest1) of message GetTaskCountRequest does not match the default value (GetTaskCount)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetTaskCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTaskCountResponse GetTaskCount(GetTaskCountRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (LinkPartnerUserRequest1) of message LinkPartnerUserRequest does not match the default value (LinkPartnerUser)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/LinkPartnerUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LinkPartnerUserResponse LinkPartnerUser(LinkPartnerUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (LinkPartnerUserNameRequest) of message LinkPartnerUserNameRequest1 does not match the default value (LinkPartnerUserName)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/LinkPartnerUserName", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LinkPartnerUserNameResponse LinkPartnerUserName(LinkPartnerUserNameRequest1 request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetNotificationsRequest1) of message GetNotificationsRequest does not match the default value (GetNotifications)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetNotifications", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetNotificationsResponse GetNotifications(GetNotificationsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UpdateNotificationRequest1) of message UpdateNotificationRequest does not match the default value (UpdateNotification)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/UpdateNotification", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateNotificationResponse UpdateNotification(UpdateNotificationRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetTasksRequest1) of message GetTasksRequest does not match the default value (GetTasks)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetTasks", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetTasksResponse GetTasks(GetTasksRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetCCDFilesRequest1) of message GetCCDFilesRequest does not match the default value (GetCCDFiles)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetCCDFiles", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCCDFilesResponse GetCCDFiles(GetCCDFilesRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetPatientCCDRequest1) of message GetPatientCCDRequest does not match the default value (GetPatientCCD)
        [System.ServiceModel.OperationContractAttribute(Action="https://eprescribe.allscripts.com/partnerservices/GetPatientCCD", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPatientCCDResponse GetPatientCCD(GetPatientCCDRequest request);
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PartnerSvcSoapClient : System.ServiceModel.ClientBase<PartnerSvcSoap>, PartnerSvcSoap {
        
        public PartnerSvcSoapClient() {
        }
        
        public PartnerSvcSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PartnerSvcSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PartnerSvcSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PartnerSvcSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VersionResponse PartnerSvcSoap.Version(VersionRequest request) {
            return base.Channel.Version(request);
        }
        
        public string Version(AuthHeader AuthHeader) {
            VersionRequest inValue = new VersionRequest();
            inValue.AuthHeader = AuthHeader;
            VersionResponse retVal = ((PartnerSvcSoap)(this)).Version(inValue);
            return retVal.VersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HelloFriendResponse PartnerSvcSoap.HelloFriend(HelloFriendRequest request) {
            return base.Channel.HelloFriend(request);
        }
        
        public string HelloFriend(AuthHeader AuthHeader) {
            HelloFriendRequest inValue = new HelloFriendRequest();
            inValue.AuthHeader = AuthHeader;
            HelloFriendResponse retVal = ((PartnerSvcSoap)(this)).HelloFriend(inValue);
            return retVal.HelloFriendResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetChangedPatientsResponse PartnerSvcSoap.GetChangedPatients(GetChangedPatientsRequest request) {
            return base.Channel.GetChangedPatients(request);
        }
        
        public PatientList GetChangedPatients(AuthHeader AuthHeader, License license, System.DateTime fromDateTimeUTC) {
            GetChangedPatientsRequest inValue = new GetChangedPatientsRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.license = license;
            inValue.fromDateTimeUTC = fromDateTimeUTC;
            GetChangedPatientsResponse retVal = ((PartnerSvcSoap)(this)).GetChangedPatients(inValue);
            return retVal.GetChangedPatientsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllChangedPatientsResponse PartnerSvcSoap.GetAllChangedPatients(GetAllChangedPatientsRequest request) {
            return base.Channel.GetAllChangedPatients(request);
        }
        
        public PatientList GetAllChangedPatients(AuthHeader AuthHeader, License license) {
            GetAllChangedPatientsRequest inValue = new GetAllChangedPatientsRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.license = license;
            GetAllChangedPatientsResponse retVal = ((PartnerSvcSoap)(this)).GetAllChangedPatients(inValue);
            return retVal.GetAllChangedPatientsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPatientResponse PartnerSvcSoap.GetPatient(GetPatientRequest request) {
            return base.Channel.GetPatient(request);
        }
        
        public Response GetPatient(AuthHeader AuthHeader, PatientID patientID) {
            GetPatientRequest inValue = new GetPatientRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.patientID = patientID;
            GetPatientResponse retVal = ((PartnerSvcSoap)(this)).GetPatient(inValue);
            return retVal.GetPatientResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentedPatientVisitsResponse PartnerSvcSoap.GetDocumentedPatientVisits(GetDocumentedPatientVisitsRequest request) {
            return base.Channel.GetDocumentedPatientVisits(request);
        }
        
        public PatientListDV GetDocumentedPatientVisits(AuthHeader AuthHeader, string partnerID, License license, System.DateTime fromDateTimeUTC, System.DateTime toDateTimeUTC) {
            GetDocumentedPatientVisitsRequest inValue = new GetDocumentedPatientVisitsRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.partnerID = partnerID;
            inValue.license = license;
            inValue.fromDateTimeUTC = fromDateTimeUTC;
            inValue.toDateTimeUTC = toDateTimeUTC;
            GetDocumentedPatientVisitsResponse retVal = ((PartnerSvcSoap)(this)).GetDocumentedPatientVisits(inValue);
            return retVal.GetDocumentedPatientVisitsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLicenseUserIDsResponse PartnerSvcSoap.GetLicenseUserIDs(GetLicenseUserIDsRequest request) {
            return base.Channel.GetLicenseUserIDs(request);
        }
        
        public UserListDV GetLicenseUserIDs(AuthHeader AuthHeader, string partnerID, License license) {
            GetLicenseUserIDsRequest inValue = new GetLicenseUserIDsRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.partnerID = partnerID;
            inValue.license = license;
            GetLicenseUserIDsResponse retVal = ((PartnerSvcSoap)(this)).GetLicenseUserIDs(inValue);
            return retVal.GetLicenseUserIDsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUserResponse PartnerSvcSoap.GetUser(GetUserRequest request) {
            return base.Channel.GetUser(request);
        }
        
        public UserList GetUser(AuthHeader AuthHeader, string partnerID, License license, string UserGUID) {
            GetUserRequest inValue = new GetUserRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.partnerID = partnerID;
            inValue.license = license;
            inValue.UserGUID = UserGUID;
            GetUserResponse retVal = ((PartnerSvcSoap)(this)).GetUser(inValue);
            return retVal.GetUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPatientFromDateTimeResponse PartnerSvcSoap.GetPatientFromDateTime(GetPatientFromDateTimeRequest request) {
            return base.Channel.GetPatientFromDateTime(request);
        }
        
        public Response GetPatientFromDateTime(AuthHeader AuthHeader, PatientID patientID, System.DateTime fromDateTimeUTC) {
            GetPatientFromDateTimeRequest inValue = new GetPatientFromDateTimeRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.patientID = patientID;
            inValue.fromDateTimeUTC = fromDateTimeUTC;
            GetPatientFromDateTimeResponse retVal = ((PartnerSvcSoap)(this)).GetPatientFromDateTime(inValue);
            return retVal.GetPatientFromDateTimeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPatientDemoResponse PartnerSvcSoap.GetPatientDemo(GetPatientDemoRequest request) {
            return base.Channel.GetPatientDemo(request);
        }
        
        public Response GetPatientDemo(AuthHeader AuthHeader, PatientIDLicense patientIDlicense) {
            GetPatientDemoRequest inValue = new GetPatientDemoRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.patientIDlicense = patientIDlicense;
            GetPatientDemoResponse retVal = ((PartnerSvcSoap)(this)).GetPatientDemo(inValue);
            return retVal.GetPatientDemoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SavePatientResponse PartnerSvcSoap.SavePatient(SavePatientRequest request) {
            return base.Channel.SavePatient(request);
        }
        
        public Response SavePatient(AuthHeader AuthHeader, Patient patient) {
            SavePatientRequest inValue = new SavePatientRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.patient = patient;
            SavePatientResponse retVal = ((PartnerSvcSoap)(this)).SavePatient(inValue);
            return retVal.SavePatientResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PostHL7MessageResponse PartnerSvcSoap.PostHL7Message(PostHL7MessageRequest request) {
            return base.Channel.PostHL7Message(request);
        }
        
        public bool PostHL7Message(AuthHeader AuthHeader, string partnerID, string hl7Message, InterfaceType interfaceType) {
            PostHL7MessageRequest inValue = new PostHL7MessageRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.partnerID = partnerID;
            inValue.hl7Message = hl7Message;
            inValue.interfaceType = interfaceType;
            PostHL7MessageResponse retVal = ((PartnerSvcSoap)(this)).PostHL7Message(inValue);
            return retVal.PostHL7MessageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTaskCountResponse PartnerSvcSoap.GetTaskCount(GetTaskCountRequest request) {
            return base.Channel.GetTaskCount(request);
        }
        
        public int GetTaskCount(AuthHeader AuthHeader, string licenseID, string userID) {
            GetTaskCountRequest inValue = new GetTaskCountRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.licenseID = licenseID;
            inValue.userID = userID;
            GetTaskCountResponse retVal = ((PartnerSvcSoap)(this)).GetTaskCount(inValue);
            return retVal.GetTaskCountResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LinkPartnerUserResponse PartnerSvcSoap.LinkPartnerUser(LinkPartnerUserRequest request) {
            return base.Channel.LinkPartnerUser(request);
        }
        
        public Response LinkPartnerUser(AuthHeader AuthHeader, string partnerID, License LicenseID, string UserName, string Password) {
            LinkPartnerUserRequest inValue = new LinkPartnerUserRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.partnerID = partnerID;
            inValue.LicenseID = LicenseID;
            inValue.UserName = UserName;
            inValue.Password = Password;
            LinkPartnerUserResponse retVal = ((PartnerSvcSoap)(this)).LinkPartnerUser(inValue);
            return retVal.LinkPartnerUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LinkPartnerUserNameResponse PartnerSvcSoap.LinkPartnerUserName(LinkPartnerUserNameRequest1 request) {
            return base.Channel.LinkPartnerUserName(request);
        }
        
        public Response LinkPartnerUserName(AuthHeader AuthHeader, LinkPartnerUserNameRequest request) {
            LinkPartnerUserNameRequest1 inValue = new LinkPartnerUserNameRequest1();
            inValue.AuthHeader = AuthHeader;
            inValue.request = request;
            LinkPartnerUserNameResponse retVal = ((PartnerSvcSoap)(this)).LinkPartnerUserName(inValue);
            return retVal.LinkPartnerUserNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNotificationsResponse PartnerSvcSoap.GetNotifications(GetNotificationsRequest request) {
            return base.Channel.GetNotifications(request);
        }
        
        public NotificationResponse GetNotifications(AuthHeader AuthHeader, NotificationFilter notificationFilter) {
            GetNotificationsRequest inValue = new GetNotificationsRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.notificationFilter = notificationFilter;
            GetNotificationsResponse retVal = ((PartnerSvcSoap)(this)).GetNotifications(inValue);
            return retVal.GetNotificationsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateNotificationResponse PartnerSvcSoap.UpdateNotification(UpdateNotificationRequest request) {
            return base.Channel.UpdateNotification(request);
        }
        
        public NotificationResponse UpdateNotification(AuthHeader AuthHeader, string notificationID, string userID) {
            UpdateNotificationRequest inValue = new UpdateNotificationRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.notificationID = notificationID;
            inValue.userID = userID;
            UpdateNotificationResponse retVal = ((PartnerSvcSoap)(this)).UpdateNotification(inValue);
            return retVal.UpdateNotificationResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTasksResponse PartnerSvcSoap.GetTasks(GetTasksRequest request) {
            return base.Channel.GetTasks(request);
        }
        
        public TaskResponse GetTasks(AuthHeader AuthHeader, TaskFilter taskFilter) {
            GetTasksRequest inValue = new GetTasksRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.taskFilter = taskFilter;
            GetTasksResponse retVal = ((PartnerSvcSoap)(this)).GetTasks(inValue);
            return retVal.GetTasksResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCCDFilesResponse PartnerSvcSoap.GetCCDFiles(GetCCDFilesRequest request) {
            return base.Channel.GetCCDFiles(request);
        }
        
        public CCDFileResponse GetCCDFiles(AuthHeader AuthHeader, string orderID, string userName, string password) {
            GetCCDFilesRequest inValue = new GetCCDFilesRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.orderID = orderID;
            inValue.userName = userName;
            inValue.password = password;
            GetCCDFilesResponse retVal = ((PartnerSvcSoap)(this)).GetCCDFiles(inValue);
            return retVal.GetCCDFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPatientCCDResponse PartnerSvcSoap.GetPatientCCD(GetPatientCCDRequest request) {
            return base.Channel.GetPatientCCD(request);
        }
        
        public CCDResponse GetPatientCCD(AuthHeader AuthHeader, PatientID patientID) {
            GetPatientCCDRequest inValue = new GetPatientCCDRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.patientID = patientID;
            GetPatientCCDResponse retVal = ((PartnerSvcSoap)(this)).GetPatientCCD(inValue);
            return retVal.GetPatientCCDResult;
        }
    }
}
