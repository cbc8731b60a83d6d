namespace BRIVINO.ePrescribe.Data.Allscripts.AllscriptsRegistrationService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://stscripts.allscripts.com/", ConfigurationName="AllscriptsRegistrationService.eRxNowRegSrvSoap")]
    public interface eRxNowRegSrvSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://stscripts.allscripts.com/UserNameExists", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool UserNameExists(string userName);
        
        // CODEGEN: Generating message contract since the wrapper name (HelloFriendRequest1) of message HelloFriendRequest does not match the default value (HelloFriend)
        [System.ServiceModel.OperationContractAttribute(Action="https://stscripts.allscripts.com/HelloFriend", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        HelloFriendResponse HelloFriend(HelloFriendRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (AddSiteRequest1) of message AddSiteRequest does not match the default value (AddSite)
        [System.ServiceModel.OperationContractAttribute(Action="https://stscripts.allscripts.com/AddSite", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddSiteResponse AddSite(AddSiteRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UpdSiteRequest1) of message UpdSiteRequest does not match the default value (UpdSite)
        [System.ServiceModel.OperationContractAttribute(Action="https://stscripts.allscripts.com/UpdSite", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdSiteResponse UpdSite(UpdSiteRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (AddUserRequest1) of message AddUserRequest does not match the default value (AddUser)
        [System.ServiceModel.OperationContractAttribute(Action="https://stscripts.allscripts.com/AddUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddUserResponse AddUser(AddUserRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UpdUserRequest1) of message UpdUserRequest does not match the default value (UpdUser)
        [System.ServiceModel.OperationContractAttribute(Action="https://stscripts.allscripts.com/UpdUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdUserResponse UpdUser(UpdUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://stscripts.allscripts.com/ReleaseVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string ReleaseVersion();
    }
}
