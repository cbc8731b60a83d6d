/*
 * Payer party: name, national plan id, address, reference id numbers and contact info as JSON
 * members.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace ERA.Interfaces
{
    public interface IPayerModel
    {
        [JsonProperty("payerName")]
        string PayerName { get; set; }

        [JsonProperty("payerNationalPlanId")]
        string PayerNationalPlanId { get; set; }

        [JsonProperty("payerAddress")]
        IAddressModel PayerAddress { get; set; }

        [JsonProperty("refIdNumbers")]
        List<Models.ReferenceIdModel> RefIdNumbers { get; set; }

        [JsonProperty("payerContactInfo")]
        IContactInfoModel PayerContactInfo { get; set; }

        /// <summary>
        /// InsuranceId carries JsonIgnore, so it stays out of the JSON and is not filled by
        /// deserialization.
        /// </summary>
        [JsonIgnore]
        int InsuranceId { get; set; }

    }
}
