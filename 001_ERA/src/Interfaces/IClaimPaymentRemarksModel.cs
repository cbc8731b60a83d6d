/*
 * One remark on a service line: a qualifier, a remark code and its description, plus an integer
 * ServiceId mapped from "serviceId".
 */
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface IClaimPaymentRemarksModel
    {
        [JsonProperty("remarkCodesQualifier")]
        string RemarkCodesQualifier { get; set; }

        [JsonProperty("serviceId")]
        int ServiceId { get; set; }

        [JsonProperty("claimPaymentRemarkCode")]
        string ClaimPaymentRemarkCode { get; set; }

        [JsonProperty("remarkCodeDescription")]
        string RemarkCodeDescription { get; set; }
    }
}
