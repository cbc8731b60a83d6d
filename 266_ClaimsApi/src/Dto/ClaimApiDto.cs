/*
 * Wraps one submission: a list of claims, a list of attachment-only items and a submission date
 * string, with both lists created empty so callers can append at once.
 */
using ClaimsApi.Dto_Interfaces;
using ClaimsApi.Interfaces;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class ClaimApiDto : IClaimApiDto
    {
        public List<IPelneroClaimDto> Claims { get; set; } 
        public List<IAttachmentOnlyDto> AttachmentOnly { get; set; }

        public ClaimApiDto()
        {
            Claims = new List<IPelneroClaimDto>();   
            AttachmentOnly = new List<IAttachmentOnlyDto>();
        }

        public string SubmissionDate { get; set; }
    }
}
