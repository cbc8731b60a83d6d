/*
 * Plain holder of one claim procedure's ADA code for IClaimProcedureDetail.
 */
using Rallato.Common.Claims;

namespace Rallato.AttachmentAPI.Business.RequiredClaimAttachments
{
    public class ClaimProcedure : IClaimProcedureDetail
    {
        public string AdaCode { get; set; }
    }
}
