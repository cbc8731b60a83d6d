/*
 * Declares an attachments-only entry: a submitter claim id number and its list of claim attachment
 * DTOs, with no JSON names of its own.
 */
using ClaimsApi.Dto;
using Rallato.AttachmentAPI.Business;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IAttachmentOnlyDto
    {
        string SubmitterClaimIdNumber { get; set; }

        List<ClaimAttachmentDto> ClaimAttachments { get; set; }
    }
}
