/*
 * One entry of the claim response data array; every field, receivedTime included, is kept as the
 * raw string received.
 */
using Newtonsoft.Json;

namespace ClaimsApi.Dto
{
    public class ClaimResponseDataDto : IClaimResponseDataDto
    {
        [JsonProperty("submitterClaimId")]
        public string SubmitterClaimId { get; set; }

        [JsonProperty("claimState")]
        public string ClaimState { get; set; }

        [JsonProperty("statusSource")]
        public string StatusSource { get; set; }

        [JsonProperty("receivedTime")]
        public string ReceivedTime { get; set; }
    }
}
