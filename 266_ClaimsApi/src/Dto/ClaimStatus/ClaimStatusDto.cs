using ClaimsApi.Dto_Interfaces;
using Newtonsoft.Json;

namespace ClaimsApi.Dto.ClaimStatus
{
    /// <summary>
    /// One claim status entry from the status feed. Most metadata fields stay raw strings.
    /// </summary>
    public class ClaimStatusDto : IClaimStatusDto
    {
        /// <summary>
        /// Claim id on the practice side
        /// The PracticeManagementSystemClaimId for pelnero is NOT the same, its actually the t_edidatahdr corresponding EDICLAIMNO used to link it to t_edidataloop's.
        /// </summary>
        [JsonProperty("practiceManagementSystemClaimId")]
        public string PracticeManagementSystemClaimId { get; set; }
        /// <summary>
        /// claimStatus is a user facing description meaning what to do with a failure - how to message and what to do next
        /// example:
        ///  Investigate
        /// </summary>
        [JsonProperty("claimStatus")]
        public string ClaimStatus { get; set; }
        /// <summary>
        /// additional details about claimStatus
        /// example:
        /// Investigate.
        /// </summary>
        [JsonProperty("claimStatusDetail")]
        public string ClaimStatusDetail { get; set; }
        /// <summary>
        /// The source of the status
        /// example:
        /// Payer
        /// </summary>
        [JsonProperty("claimStatusSource")]
        public string ClaimStatusSource { get; set; }
        /// <summary>
        /// The accompanying date associated to the claimStatus
        /// example:
        /// 1687218600-5
        /// </summary>
        [JsonProperty("claimStatusDate")]
        public double ClaimStatusDate { get; set; }
        /// <summary>
        /// The amount paid on the claim
        /// example:
        /// 0
        /// </summary>
        [JsonProperty("amountPaid")]
        public double AmountPaid { get; set; } = 0.00;
        /// <summary>
        /// Metadata for patient responsibility amount
        /// </summary>
        [JsonProperty("patientResponsibilityAmount")]
        public string PatientResponsibilityAmount { get; set; }
        /// <summary>
        /// Metadata for payer reference number
        /// </summary>
        [JsonProperty("payerRefNumber")]
        public string PayerRefNumber { get; set; }
        /// <summary>
        /// Metadata for payer contact method
        /// </summary>
        [JsonProperty("payerContactMethod")]
        public string PayerContactMethod { get; set; }
        /// <summary>
        /// Metadata for payer contact
        /// </summary>
        [JsonProperty("payerContact")]
        public string PayerContact { get; set; }
        /// <summary>
        /// Metadata for payer contact number
        /// </summary>
        [JsonProperty("payerContactNumber")]
        public string PayerContactNumber { get; set; }
        /// <summary>
        /// Metadata for status date
        /// </summary>
        [JsonProperty("payerStatusDate")]
        public string PayerStatusDate { get; set; }
        /// <summary>
        /// Metadata for payment date
        /// </summary>
        [JsonProperty("paymentDate")]
        public string PaymentDate { get; set; }
        /// <summary>
        /// Metadata for payment sent date
        /// </summary>
        [JsonProperty("paymentSentDate")]
        public string PaymentSentDate { get; set; }
        /// <summary>
        /// Metadata for payment trace number
        /// </summary>
        [JsonProperty("paymentTraceNumber")]
        public string PaymentTraceNumber { get; set; }
        /// <summary>
        /// All the metadata for an attachment
        /// </summary>
        [JsonProperty("attachmentStatusDTO")]
        public AttachmentStatusDto AttachmentStatus { get; set; }
        /// <summary>
        /// GUID of claim in question
        /// such as: 80e27de1-e43b-40d6-8c9e-55baf1b7fdbe
        /// </summary>
        [JsonProperty("etransClaimId")]
        public string EtransClaimId { get; set; }
    }
}
