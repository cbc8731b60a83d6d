/*
 * Names a claim and the attachment type to include, with an optional report name and id; reportId
 * is 0 when omitted, as in Claims_Processor.
 */
using ClaimsApi.Interface;
using Rallato.Common.Claims;

namespace ClaimsApi.Dto
{
    public class ClaimAndAttachmentId : IClaimAndAttachmentId
    {
        public ClaimAndAttachmentId(int id, EClaimAttachType type, string reportName, int reportId = 0)
        {
            ClaimId = id;
            Type = type;
            ReportName = reportName;
            ReportId = reportId;
        }

        public int ClaimId { get; set; }

        public EClaimAttachType Type { get; set; }

        public string ReportName { get; set; }

        public int ReportId { get; set; }
    }
}
