/*
 * Declares the submission bundle: claims, attachment-only entries, and a submission date held as a
 * string.
 */
using ClaimsApi.Interfaces;
using Rallato.AttachmentAPI.Business;
using System.Collections.Generic;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IClaimApiDto
    {
        List<IPelneroClaimDto> Claims { get; set; }

        List<IAttachmentOnlyDto> AttachmentOnly { get; set; }

        string SubmissionDate { get; set; }
    }
}
