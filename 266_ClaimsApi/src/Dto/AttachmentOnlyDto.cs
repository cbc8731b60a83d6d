/*
 * Request body for an attachment-only submission; the list starts empty, so it serializes as an
 * empty array instead of being omitted as null.
 */
using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class AttachmentOnlyDto : IAttachmentOnlyDto
    {
        [JsonProperty("submitterClaimIdNumber")]
        public string SubmitterClaimIdNumber { get; set; }

        [JsonProperty("claimAttachments")]
        public List<ClaimAttachmentDto> ClaimAttachments { get; set; } = new List<ClaimAttachmentDto>();
    }
}
