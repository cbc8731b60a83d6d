namespace CalnoVan.SiebelService {
    // The rest of the Siebel service reference (Conversion_Attachment.cs and the list types beside it):
    // the conversion record of the list and the operation's request and response messages.
    [System.Runtime.Serialization.DataContractAttribute(Name="Conversion", Namespace="http://www.siebel.com/xml/PMTS%20Conversion%20SR%20Attachment")]
    [System.SerializableAttribute()]
    public partial class Conversion : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="Conversion_Attachment_Insert_Update_Input", WrapperNamespace="http://siebel.com/asi/", IsWrapped=true)]
    public partial class Conversion_Attachment_Insert_UpdateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.siebel.com/xml/PMTS%20Conversion%20SR%20Attachment", Order=0)]
        public CalnoVan.SiebelService.ListOfPMTSConversionTopElmt ListOfPMTSConversionTopElmt;
        
        public Conversion_Attachment_Insert_UpdateRequest() {
        }
        
        public Conversion_Attachment_Insert_UpdateRequest(CalnoVan.SiebelService.ListOfPMTSConversionTopElmt ListOfPMTSConversionTopElmt) {
            this.ListOfPMTSConversionTopElmt = ListOfPMTSConversionTopElmt;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="Conversion_Attachment_Insert_Update_Output", WrapperNamespace="http://siebel.com/asi/", IsWrapped=true)]
    public partial class Conversion_Attachment_Insert_UpdateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.siebel.com/xml/PMTS%20Conversion%20SR%20Attachment", Order=0)]
        public CalnoVan.SiebelService.ListOfPMTSConversionTopElmt ListOfPMTSConversionTopElmt;
        
        public Conversion_Attachment_Insert_UpdateResponse() {
        }
        
        public Conversion_Attachment_Insert_UpdateResponse(CalnoVan.SiebelService.ListOfPMTSConversionTopElmt ListOfPMTSConversionTopElmt) {
            this.ListOfPMTSConversionTopElmt = ListOfPMTSConversionTopElmt;
        }
    }
}
