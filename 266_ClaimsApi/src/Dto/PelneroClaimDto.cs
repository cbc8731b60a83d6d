/*
 * Models one claim to be sent as JSON: patient, payer, providers, facility, service lines,
 * attachments, other coverages, tooth statuses and diagnosis codes, plus claim-level codes, dates
 * and totals. Properties without a JSON attribute, such as ReportName, the two enum values, the
 * ids, TotalReceived and RequiredAttachments, hold extra state kept alongside the claim. The
 * constructor creates every nested object and list except ClaimNotes and OtherClaimDataDao.
 * OtherSubscriberPayer is a read-only view into the first other-subscriber entry.
 */
using ClaimsApi.Dto_Interfaces;
using ClaimsApi.Interfaces;
using Rallato.Common.Claims;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ClaimsApi.Dao_Interfaces;

namespace ClaimsApi.Dto
{
    [Serializable]
    public class PelneroClaimDto : IPelneroClaimDto
    {
        [JsonProperty("claimType")]
        public string ClaimType { get; set; }
        public string ReportName { get; set; }
        /// <summary>
        /// Both enum values start at the enum's zero value, since the constructor does not set
        /// them.
        /// </summary>
        public EClaimAttachType ClaimAttachType { get; set; }
        public EClaimInsType ClaimInsType { get; set; }
        public int PelneroClaimId { get; set; }
        public string ClaimSubscriberId { get; set; }
        //
        // OtherClaimSubscriberId
        // .....GUID that uniquely ties all PelneroClaimDtos together for a multi-ins claim.
        //
        public string OtherClaimSubscriberId { get; set; }
        //
        // OtherClaimDataDto
        // .....Used in Attachment Wizard to cache the original patient/sub/carrier/location payload
        //      during the filling out of the claim.
        //
        public OtherClaimDataDto OtherClaimDataDto { get; set; }
        /// <summary>
        /// Interface-typed and left null by the constructor, unlike OtherClaimDataDto beside it.
        /// </summary>
        public IOtherClaimDataDao OtherClaimDataDao { get; set; }

        /// <summary>
        /// Returns the first OtherSubscribers entry's payer, or null when the list is null or
        /// empty. It is the same object, not a copy, so setting its fields changes
        /// OtherSubscribers[0]; with two other subscribers only the first one is reached.
        /// </summary>
        public PayerDto OtherSubscriberPayer
        {
            get
            {
                if (this.OtherSubscribers == null || this.OtherSubscribers.Count < 1)
                {
                    return null;
                }
                return this.OtherSubscribers[0].OtherSubscriberPayer;
            }
        }
        [JsonProperty("submitterClaimIdNumber")]
        public string SubmitterClaimIdNumber { get; set; }
        [JsonProperty("patient")]
        public PatientDto Patient { get; set; }
        /// <summary>
        /// Payer is a separate object from any payer inside OtherSubscribers; OtherSubscriberPayer
        /// reads the latter.
        /// </summary>
        [JsonProperty("payer")]
        public PayerDto Payer { get; set; }
        [JsonProperty("billingProvider")]
        public ProviderDto BillingProvider { get; set; }
        [JsonProperty("serviceFacilityInformation")]
        public ServiceFacilityInformationDto ServiceFacilityInformation { get; set; }
        /// <summary>
        /// Every provider slot is non-null after construction even when the claim has no such
        /// party, so a null check cannot tell an unused provider; its nested address and entity
        /// empty tests can.
        /// </summary>
        [JsonProperty("renderingProvider")]
        public ProviderDto RenderingProvider { get; set; }
        [JsonProperty("payToProvider")]
        public ProviderDto PayToProvider { get; set; }
        [JsonProperty("referringProvider1")]
        public ProviderDto ReferringProvider1 { get; set; }
        [JsonProperty("referringProvider2")]
        public ProviderDto ReferringProvider2 { get; set; }
        [JsonProperty("isPredeterminationOfBenefits")]
        public bool IsPredeterminationOfBenefits { get; set; }
        /// <summary>
        /// Dates here are plain strings; this class neither parses nor checks their format.
        /// </summary>
        [JsonProperty("serviceDate")]
        public string ServiceDate { get; set; }
        /// <summary>
        /// TotalCharges is decimal while most other amounts here, such as PatientAmtPaid, are
        /// double; TotalReceived has no JSON attribute.
        /// </summary>
        [JsonProperty("totalCharges")]
        public decimal TotalCharges { get; set; }
        public decimal TotalReceived { get; set; }
        [JsonProperty("serviceLines")]
        public List<ServiceLinesItemDto> ServiceLines { get; set; }
        [JsonProperty("claimAttachments")]
        public List<ClaimAttachmentDto> ClaimAttachments { get; set; }
        [JsonProperty("otherSubscribers")]
        public List<OtherSubscribersItemDto> OtherSubscribers { get; set; }
        /// <summary>
        /// The constructor never creates this list, so it is null until assigned and must be
        /// checked before Add.
        /// </summary>
        [JsonProperty("claimNotes")]
        public List<string> ClaimNotes { get; set; }
        [JsonProperty("assignmentOfBenefitsCd")]
        public string AssignmentOfBenefitsCd { get; set; }
        /// <summary>
        /// ClaimTypeCd is an int, separate from the string ClaimType; nothing here keeps the two in
        /// step.
        /// </summary>
        [JsonProperty("claimTypeCd")]
        public int ClaimTypeCd { get; set; }
        [JsonProperty("etransLocationNbr")]
        public string EtransLocationNbr { get; set; }
        [JsonProperty("facilityCodeValue")]
        public string FacilityCodeValue { get; set; }
        [JsonProperty("originalReferenceNbr")]
        public string OriginalReferenceNbr { get; set; }
        [JsonProperty("payerClaimControlNumber")]
        public string PayerClaimControlNumber { get; set; }
        [JsonProperty("priorAuthNbr")]
        public string PriorAuthNbr { get; set; }
        [JsonProperty("referralNbr")]
        public string ReferralNbr { get; set; }
        [JsonProperty("releaseOfInformationCd")]
        public string ReleaseOfInformationCd { get; set; }
        [JsonProperty("signatureOnFileCd")]
        public string SignatureOnFileCd { get; set; }
        [JsonProperty("medicareAssignCd")]
        public string MedicareAssignCd { get; set; }
        /// <summary>
        /// OrthoInd defaults to false and both month counts to 0, so an unset section cannot be
        /// told apart from an explicit false or 0.
        /// </summary>
        [JsonProperty("orthoInd")]
        public bool OrthoInd { get; set; }
        [JsonProperty("orthoTreatmentMonthsCount")]
        public int OrthoTreatmentMonthsCount { get; set; }
        [JsonProperty("orthoTreatmentMonthsRemaining")]
        public int OrthoTreatmentMonthsRemaining { get; set; }
        [JsonProperty("claimAppliancePlacementDate")]
        public string ClaimAppliancePlacementDate { get; set; }
        [JsonProperty("toothStatuses")]
        public List<ToothStatusesItemDto> ToothStatuses { get; set; }
        [JsonProperty("contractInfo")]
        public ContractInfoDto ContractInfo { get; set; }
        /// <summary>
        /// Nullable, so a missing patient payment stays null and can be told apart from 0.
        /// </summary>
        [JsonProperty("patientAmtPaid")]
        public double? PatientAmtPaid { get; set; }
        [JsonProperty("relatedCausesCd1")]
        public string RelatedCausesCd1 { get; set; }
        [JsonProperty("relatedCausesCd2")]
        public string RelatedCausesCd2 { get; set; }
        [JsonProperty("accidentDate")]
        public string AccidentDate { get; set; }
        [JsonProperty("accidentState")]
        public string accidentState { get; set; }
        [JsonProperty("accidentCountry")]
        public string AccidentCountry { get; set; }
        [JsonProperty("diagnosisCodes")]
        public List<DiagnosisCodesItemDto> DiagnosisCodes { get; set; }
        [JsonProperty("currentSymptomOnsetDate")]
        public string CurrentSymptomOnsetDate { get; set; }
        [JsonProperty("dischargeDate")]
        public string DischargeDate { get; set; }
        [JsonProperty("hospitalizationDate")]
        public string HospitalizationDate { get; set; }
        [JsonProperty("lastWorkedDate")]
        public string LastWorkedDate { get; set; }
        [JsonProperty("returnWorkAuthDate")]
        public string ReturnWorkAuthDate { get; set; }
        [JsonProperty("delayReasonCd")]
        public string DelayReasonCd { get; set; }
        [JsonProperty("serviceAuthExceptionCd")]
        public string ServiceAuthExceptionCd { get; set; }
        [JsonProperty("specialProgramCd")]
        public string SpecialProgramCd { get; set; }


        //Optional Attachments Required By Payer
        public List<string> RequiredAttachments { get; set; }

        // Need to allocate the following sub-classes in the Constructor for ClaimApiController
        // to populate them.
        //
        public PelneroClaimDto()
        {
            // Each provider slot gets its own ProviderDto, so filling BillingProvider never
            // changes RenderingProvider or the others.
            Patient = new PatientDto();
            Payer = new PayerDto();
            BillingProvider = new ProviderDto();
            ServiceFacilityInformation = new ServiceFacilityInformationDto();
            RenderingProvider = new ProviderDto();
            PayToProvider = new ProviderDto();
            ReferringProvider1 = new ProviderDto();
            ReferringProvider2 = new ProviderDto();
            ServiceLines = new List<ServiceLinesItemDto>();
            ClaimAttachments = new List<ClaimAttachmentDto>();
            OtherSubscribers = new List<OtherSubscribersItemDto>();
            ToothStatuses = new List<ToothStatusesItemDto>();
            ContractInfo = new ContractInfoDto();
            DiagnosisCodes = new List<DiagnosisCodesItemDto>();
            RequiredAttachments = new List<string>();
            OtherClaimDataDto = new OtherClaimDataDto();
        }
    }
}
