/*
 * Envelope of a claim status message: the status entries, type, version and acknowledgement URLs.
 * The constructor starts both lists empty, so a parse failure or a missing property gives empty
 * lists instead of null.
 */
using ClaimsApi.Dto.ClaimStatus;
using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class ServiceDataDto : IServiceDataDto
    {
        [JsonProperty("data")]
        public List<ClaimStatusDto> Data { get; set; }

        [JsonProperty("serviceDataType")]
        public string ServiceDataType { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("acknowledgeUrls")]
        public List<string> AcknowledgeUrls { get; set; }

        public ServiceDataDto()
        {
            this.Data = new List<ClaimStatusDto>();
            this.AcknowledgeUrls = new List<string>();
        }
    }
}
