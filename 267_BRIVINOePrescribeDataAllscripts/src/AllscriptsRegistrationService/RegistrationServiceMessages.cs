// Message contracts of the registration service that the generated client in GeneratedServiceProxy.cs names.
#pragma warning disable 1591

namespace BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService {
    [System.ServiceModel.MessageContractAttribute(WrapperName="HelloFriend", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class HelloFriendRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://stscripts.allscripts.com/")]
        public AuthHeader AuthHeader;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="HelloFriendResponse", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class HelloFriendResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string HelloFriendResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddSite", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class AddSiteRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://stscripts.allscripts.com/")]
        public AuthHeader AuthHeader;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string SiteProfile;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddSiteResponse", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class AddSiteResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string AddSiteResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdSite", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class UpdSiteRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://stscripts.allscripts.com/")]
        public AuthHeader AuthHeader;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string SiteProfile;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdSiteResponse", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class UpdSiteResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string UpdSiteResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddUser", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class AddUserRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://stscripts.allscripts.com/")]
        public AuthHeader AuthHeader;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string UserProfile;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="AddUserResponse", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class AddUserResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string AddUserResult;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdUser", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class UpdUserRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="https://stscripts.allscripts.com/")]
        public AuthHeader AuthHeader;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string UserProfile;
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdUserResponse", WrapperNamespace="https://stscripts.allscripts.com/", IsWrapped=true)]
    public class UpdUserResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://stscripts.allscripts.com/", Order=0)]
        public string UpdUserResult;
    }
}
#pragma warning restore 1591
