namespace CalnoVan.SiebelService {
    using System.ServiceModel;
    
    // CODEGEN: Generating message contract since the wrapper name (Conversion_Attachment_Insert_Update) of message Conversion_Attachment_Insert_Update_Input does not match the default value (Conversion_Attachment_Insert_Update)
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://siebel.com/asi/", ConfigurationName="SiebelService.Conversion_Attachment")]
    public interface Conversion_Attachment {
        
        [System.ServiceModel.OperationContractAttribute(Action="rpc/http://siebel.com/asi/:Conversion_Attachment_Insert_Update", ReplyAction="*")]
        CalnoVan.SiebelService.Conversion_Attachment_Insert_UpdateResponse Conversion_Attachment_Insert_Update(CalnoVan.SiebelService.Conversion_Attachment_Insert_UpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="rpc/http://siebel.com/asi/:Conversion_Attachment_Insert_Update", ReplyAction="*")]
        System.Threading.Tasks.Task<CalnoVan.SiebelService.Conversion_Attachment_Insert_UpdateResponse> Conversion_Attachment_Insert_UpdateAsync(CalnoVan.SiebelService.Conversion_Attachment_Insert_UpdateRequest request);
    }
}
