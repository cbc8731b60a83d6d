/*
 * Holds one row of the joined claim query in DataClaimManagerDao. Each property is bound by its
 * ColumnMapping name to a column or alias in that query's SELECT list. The values are then turned
 * into a ClaimModel, where several of them drive decisions: InsType and InsCreatedFirst choose the
 * linked claim id, AttachmentCount sets HasAttachments, and ClaimType sets the pre-authorization
 * flag.
 */
using Rallato.Common.Claims;
using Rallato.Persist;
using System;

namespace ClaimsManager.DataAccess
{
    public class ClaimQueryData
    {
        [ColumnMapping("claimId")]
        public int ClaimId { get; set; }
        [ColumnMapping("primClaimId")]
        public int OtherClaimId { get; set; }
        [ColumnMapping("prOtherInsId")]
        public int PrOtherInsId { get; set; }
        [ColumnMapping("primClaimId")]
        public int PrimClaimId { get; set; }
        [ColumnMapping("insCreatedFirst")]
        public EClaimInsCreatedFirst InsCreatedFirst { get; set; }
        [ColumnMapping("provid")]
        public string ProvId { get; set; }
        [ColumnMapping("patid")]
        public int PatId { get; set; }
        [ColumnMapping("datesent")]
        public DateTime DateSent { get; set; }
        [ColumnMapping("resentdate")]
        public DateTime ResentDate { get; set; }
        [ColumnMapping("insplanid")]
        public int InsurancePlanId { get; set; }
        [ColumnMapping("partialpaidflag")]
        public bool PartialPaidFlag { get; set; }
        [ColumnMapping("dateOfclaim")]
        public DateTime DateOfClaim { get; set; }
        [ColumnMapping("instype")]
        public EClaimInsType InsType { get; set; }
        /// <summary>
        /// Taken from the left-joined eob record; HasEob treats 0 as no EOB received.
        /// </summary>
        [ColumnMapping("rallatoClaimId")]
        public int RallatoClaimId { get; set; }
        /// <summary>
        /// Comes from the insured record joined on the claim's insured id, not from the patient
        /// table.
        /// </summary>
        [ColumnMapping("idnum")]
        public string SubscriberId { get; set; }
        [ColumnMapping("firstname")]
        public string PatientFirstName { get; set; }
        [ColumnMapping("mi")]
        public string PatientMi { get; set; }
        [ColumnMapping("lastname")]
        public string PatientLastName { get; set; }
        [ColumnMapping("birthdate")]
        public DateTime PatientDOB { get; set; }
        [ColumnMapping("insconame")]
        public string CarrierName { get; set; }
        [ColumnMapping("payerid")]
        public string PayerId { get; set; }
        [ColumnMapping("phone")]
        public string Phone { get; set; }
        /// <summary>
        /// Subscriber fields come from a second join on the patient table keyed by the claim's
        /// InsPartyId. They use prefixed aliases to stay apart from the patient's own columns.
        /// </summary>
        [ColumnMapping("subbirthdate")]
        public DateTime SubscriberDOB { get; set; }
        [ColumnMapping("subfirstname")]
        public string SubscriberFirstName { get; set; }
        [ColumnMapping("submi")]
        public string SubscriberMi { get; set; }
        [ColumnMapping("sublastname")]
        public string SubscriberLastName { get; set; }
        /// <summary>
        /// Coalesced to 0 in the query, so claims without attachments still map a number.
        /// </summary>
        [ColumnMapping("attachmentCount")]
        public int AttachmentCount { get; set; }
        [ColumnMapping("TotalBilled")]
        public decimal BilledAmount { get; set; }
        [ColumnMapping("ClaimType")]
        public EClaimType ClaimType { get; set; }
        [ColumnMapping("renderprovid")]
        public string RenderingProviderId { get; set; }
        [ColumnMapping("payrscid")]
        public string PayToProviderId { get; set; }
    }
}
