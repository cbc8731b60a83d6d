/*
 * Holds one attachment's id, detail text, EClaimAttachmentStatus value and timestamp, with no JSON
 * wire names set.
 */
using Rallato.Common.Claims;
using System;

namespace ClaimsApi.Dto.ClaimStatus
{
    public class AttachmentStatusInfoDto
    {
        public string Id { get; set; }
        public string Detail { get; set; }
        public EClaimAttachmentStatus Status { get; set; }
        public DateTime DateTime { get; set; }
    }
}
