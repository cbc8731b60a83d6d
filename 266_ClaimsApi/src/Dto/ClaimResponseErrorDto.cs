/*
 * One error from the service: Code selects the 4001 and 4010 branches, Source is searched for a
 * claimList index, and Description is split on colons.
 */
using Newtonsoft.Json;

namespace ClaimsApi.Dto
{
    public class ClaimResponseErrorDto : IClaimResponseErrorDto
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }
    }
}
