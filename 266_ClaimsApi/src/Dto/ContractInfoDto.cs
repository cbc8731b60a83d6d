/*
 * Holds contract terms for a claim as JSON-mapped values with no behaviour; only the monetary
 * amount is numeric, while both percentages and the version id stay strings, so no range or format
 * check happens here.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Interface;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace ClaimsApi.Dto
{
    public class ContractInfoDto : IContractInfoDto
    {
        [JsonProperty("contractCode")]
        public string ContractCode { get; set; }
        [JsonProperty("contractMonetaryAmount")]
        public double ContractMonetaryAmount { get; set; }
        [JsonProperty("contractPercentage")]
        public string ContractPercentage { get; set; }
        [JsonProperty("contractTypeCode")]
        public string ContractTypeCode { get; set; }
        [JsonProperty("termsDiscountPercentage")]
        public string TermsDiscountPercentage { get; set; }
        [JsonProperty("versionId")]
        public string VersionId { get; set; }
    }
}
