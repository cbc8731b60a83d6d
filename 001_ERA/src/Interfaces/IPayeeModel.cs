/*
 * Payee party of the ERA: name, id qualifier and id number, an address and extra reference ids.
 * The attributes are written fully qualified because the file has no using directives.
 */
namespace ERA.Interfaces
{
    public interface IPayeeModel
    {
        [Newtonsoft.Json.JsonProperty("payeeName")]
        string PayeeName { get; set; }

        [Newtonsoft.Json.JsonProperty("idCodeQualifier")]
        string IdCodeQualifier { get; set; }

        [Newtonsoft.Json.JsonProperty("payeeIdNumber")]
        string PayeeIdNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("payeeAddress")]
        Models.AddressModel PayeeAddress { get; set; }

        [Newtonsoft.Json.JsonProperty("additionalPayeeIds")]
        System.Collections.Generic.List<Models.ReferenceIdModel> AdditionalPayeeIds { get; set; }
    }
}
