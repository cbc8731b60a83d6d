/*
 * Response body of the attachment endpoint; unlike ClaimResponseDto, its data is a single string.
 * The constructor creates empty collections, so a body without these properties still gives
 * FormatHttpResponse a non-null Errors list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class AttachmentResponseDto
    {
        [JsonProperty("meta")]
        public ClaimResponseMetaDto Meta { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }

        [JsonProperty("errors")]
        public List<ClaimResponseErrorDto> Errors { get; set; }

        [JsonProperty("warnings")]
        public List<ClaimResponseErrorDto> Warnings { get; set; }

        public AttachmentResponseDto()
        {
            this.Meta = new ClaimResponseMetaDto();
            this.Errors = new List<ClaimResponseErrorDto>();
            this.Warnings = new List<ClaimResponseErrorDto>();
        }
    }
}
