/*
 * Declares one claim status entry. It holds the paid amount and patient responsibility, attachment
 * status, claim status text, detail and source, and payer contact and reference details. It also
 * holds payment dates, trace number and the practice's own claim id.
 */
using ClaimsApi.Dto.ClaimStatus;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ClaimsApi.Dto_Interfaces
{
    public interface IClaimStatusDto
    {
        double AmountPaid { get; set; }
        AttachmentStatusDto AttachmentStatus { get; set; }
        string ClaimStatus { get; set; }

        /// <summary>
        /// ClaimStatusDate is a double while PayerStatusDate, PaymentDate and PaymentSentDate are
        /// strings, and AmountPaid is a double while PatientResponsibilityAmount is a string.
        /// </summary>
        double ClaimStatusDate { get; set; }
        string ClaimStatusDetail { get; set; }
        string ClaimStatusSource { get; set; }

        string EtransClaimId { get; set; }
        string PatientResponsibilityAmount { get; set; }

        string PayerContact { get; set; }
        string PayerContactMethod { get; set; }
        string PayerContactNumber { get; set; }
        string PayerRefNumber { get; set; }
        string PayerStatusDate { get; set; }
        string PaymentDate { get; set; }
        string PaymentSentDate { get; set; }
        string PaymentTraceNumber { get; set; }
        string PracticeManagementSystemClaimId { get; set; }
    }
}
