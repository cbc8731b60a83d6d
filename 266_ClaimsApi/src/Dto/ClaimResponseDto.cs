/*
 * Response body of the claims endpoint; ClaimsDataServicesDao.SubmitClaims reads only its Errors.
 * The constructor makes Meta and every collection non-null, so properties missing from the JSON
 * leave empty values instead of null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class ClaimResponseDto : IClaimResponseDto
    {
        [JsonProperty("meta")]
        public ClaimResponseMetaDto Meta { get; set; }

        [JsonProperty("data")]
        public List<ClaimResponseDataDto> Data { get; set; }

        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }

        [JsonProperty("errors")]
        public List<ClaimResponseErrorDto> Errors { get; set; }

        [JsonProperty("warnings")]
        public List<ClaimResponseErrorDto> Warnings { get; set; }

        public ClaimResponseDto()
        {
            this.Meta = new ClaimResponseMetaDto();
            this.Data = new List<ClaimResponseDataDto>();
            this.Errors = new List<ClaimResponseErrorDto>();
            this.Warnings = new List<ClaimResponseErrorDto>();
        }
    }
}
