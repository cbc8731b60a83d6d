/*
 * Declares one selected item: a claim id, its attach type, and a report name and id.
 */
using System;
using Rallato.Common.Claims;

namespace ClaimsApi.Interface
{
    public interface IClaimAndAttachmentId
    {
        int ClaimId { get; set; }
        EClaimAttachType Type { get; set; }
        string ReportName { get; set; }
        int ReportId { get; set; }
    }
}
