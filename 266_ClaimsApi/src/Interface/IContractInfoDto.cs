/*
 * Declares contract terms under camel-case JSON names. The monetary amount is a double while both
 * percentages are strings, so a value like 12.5 is sent as text in contractPercentage but as a
 * number in contractMonetaryAmount.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ClaimsApi.Interface
{
    public interface IContractInfoDto
    {
        [JsonProperty("contractCode")]
        string ContractCode { get; set; }

        [JsonProperty("contractMonetaryAmount")]
        double ContractMonetaryAmount { get; set; }

        [JsonProperty("contractPercentage")]
        string ContractPercentage { get; set; }

        [JsonProperty("contractTypeCode")]
        string ContractTypeCode { get; set; }

        [JsonProperty("termsDiscountPercentage")]
        string TermsDiscountPercentage { get; set; }

        [JsonProperty("versionId")]
        string VersionId { get; set; }
    }
}
