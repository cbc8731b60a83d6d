/*
 * Describes a whole claim as one object. Members in the Fields Used By API region carry
 * JsonProperty attributes naming their JSON keys and nest the patient, payer, provider, facility,
 * service line and attachment DTOs. Members in the Pelnero Specific region, and the trailing
 * RequiredAttachments, mostly have no attribute. TotalCharges is a plain settable value, so
 * nothing in the interface keeps it in step with the service line charges.
 */
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dto;
using Rallato.Common.Claims;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Interfaces
{
    /// <summary>
    /// Full claim sent to the submission service, plus practice-side tracking members grouped in
    /// the Pelnero Specific region.
    /// </summary>
    public interface IPelneroClaimDto
    {
        #region Pelnero Specific
        /// <summary>
        /// The one member of the Pelnero Specific region with a JsonProperty attribute, so it gets
        /// a JSON key while its neighbours get none. It is a string, separate from the integer
        /// ClaimTypeCd further down.
        /// </summary>
        [JsonProperty("claimType")]
        string ClaimType { get; set; }
        string ReportName { get; set; }
        /// <summary>
        /// Enum types from the imported claims namespace; their values are defined outside this
        /// interface.
        /// </summary>
        EClaimAttachType ClaimAttachType { get; set; }
        EClaimInsType ClaimInsType { get; set; }
        /// <summary>
        /// An int identifier held beside the string SubmitterClaimIdNumber; the two are separate
        /// members and nothing here links them.
        /// </summary>
        int PelneroClaimId { get; set; }
        string ClaimSubscriberId { get; set; }
        string OtherClaimSubscriberId { get; set; }
        /// <summary>
        /// IOtherClaimDataDao and OtherClaimDataDto are both held as settable members on the claim;
        /// neither has a JSON key.
        /// </summary>
        IOtherClaimDataDao OtherClaimDataDao { get; set; }
        OtherClaimDataDto OtherClaimDataDto { get; set; }
        #endregion Pelnero Specific

        #region Fields Used By API
        [JsonProperty("submitterClaimIdNumber")]
        string SubmitterClaimIdNumber { get; set; }

        [JsonProperty("patient")]
        PatientDto Patient { get; set; }

        [JsonProperty("payer")]
        PayerDto Payer { get; set; }
        /// <summary>
        /// Declares only a getter and no JsonProperty attribute, so callers cannot assign it
        /// through this interface and it has no JSON key here. The implementing type decides its
        /// value.
        /// </summary>
        PayerDto OtherSubscriberPayer { get; }

        [JsonProperty("billingProvider")]
        ProviderDto BillingProvider { get; set; }

        [JsonProperty("serviceFacilityInformation")]
        ServiceFacilityInformationDto ServiceFacilityInformation { get; set; }

        [JsonProperty("renderingProvider")]
        ProviderDto RenderingProvider { get; set; }

        [JsonProperty("payToProvider")]
        ProviderDto PayToProvider { get; set; }

        [JsonProperty("referringProvider1")]
        ProviderDto ReferringProvider1 { get; set; }

        [JsonProperty("referringProvider2")]
        ProviderDto ReferringProvider2 { get; set; }

        [JsonProperty("isPredeterminationOfBenefits")]
        bool IsPredeterminationOfBenefits { get; set; }

        [JsonProperty("serviceDate")]
        string ServiceDate { get; set; }

        /// <summary>
        /// Decimal, while each line's ChargeAmount is a double. TotalReceived beside it has no JSON
        /// key.
        /// </summary>
        [JsonProperty("totalCharges")]
        decimal TotalCharges { get; set; }
        decimal TotalReceived { get; set; }

        /// <summary>
        /// No list member gets an initial value from this interface, so whether a list starts null
        /// or empty depends on the implementing type.
        /// </summary>
        [JsonProperty("serviceLines")]
        List<ServiceLinesItemDto> ServiceLines { get; set; }

        [JsonProperty("claimAttachments")]
        List<ClaimAttachmentDto> ClaimAttachments { get; set; }

        [JsonProperty("otherSubscribers")]
        List<OtherSubscribersItemDto> OtherSubscribers { get; set; }

        [JsonProperty("claimNotes")]
        List<string> ClaimNotes { get; set; }

        [JsonProperty("assignmentOfBenefitsCd")]
        string AssignmentOfBenefitsCd { get; set; }

        /// <summary>
        /// An integer with its own key, claimTypeCd, distinct from the string ClaimType above.
        /// </summary>
        [JsonProperty("claimTypeCd")]
        int ClaimTypeCd { get; set; }

        [JsonProperty("etransLocationNbr")]
        string EtransLocationNbr { get; set; }

        [JsonProperty("facilityCodeValue")]
        string FacilityCodeValue { get; set; }

        [JsonProperty("originalReferenceNbr")]
        string OriginalReferenceNbr { get; set; }

        [JsonProperty("payerClaimControlNumber")]
        string PayerClaimControlNumber { get; set; }

        [JsonProperty("priorAuthNbr")]
        string PriorAuthNbr { get; set; }

        [JsonProperty("referralNbr")]
        string ReferralNbr { get; set; }

        [JsonProperty("releaseOfInformationCd")]
        string ReleaseOfInformationCd { get; set; }

        [JsonProperty("signatureOnFileCd")]
        string SignatureOnFileCd { get; set; }

        [JsonProperty("medicareAssignCd")]
        string MedicareAssignCd { get; set; }

        /// <summary>
        /// The ortho flag and the two month counts are independent plain values; nothing here stops
        /// the remaining count from exceeding the total.
        /// </summary>
        [JsonProperty("orthoInd")]
        bool OrthoInd { get; set; }

        [JsonProperty("orthoTreatmentMonthsCount")]
        int OrthoTreatmentMonthsCount { get; set; }

        [JsonProperty("orthoTreatmentMonthsRemaining")]
        int OrthoTreatmentMonthsRemaining { get; set; }

        [JsonProperty("claimAppliancePlacementDate")]
        string ClaimAppliancePlacementDate { get; set; }

        [JsonProperty("toothStatuses")]
        List<ToothStatusesItemDto> ToothStatuses { get; set; }

        [JsonProperty("contractInfo")]
        ContractInfoDto ContractInfo { get; set; }

        /// <summary>
        /// Nullable like a line's TaxAmount, so an unset patient payment can be told apart from
        /// zero.
        /// </summary>
        [JsonProperty("patientAmtPaid")]
        double? PatientAmtPaid { get; set; }

        [JsonProperty("relatedCausesCd1")]
        string RelatedCausesCd1 { get; set; }

        [JsonProperty("relatedCausesCd2")]
        string RelatedCausesCd2 { get; set; }

        [JsonProperty("accidentDate")]
        string AccidentDate { get; set; }

        /// <summary>
        /// The JSON key comes from the attribute, so the lowercase C# name has no effect on the
        /// serialized name.
        /// </summary>
        [JsonProperty("accidentState")]
        string accidentState { get; set; }

        [JsonProperty("accidentCountry")]
        string AccidentCountry { get; set; }

        [JsonProperty("diagnosisCodes")]
        List<DiagnosisCodesItemDto> DiagnosisCodes { get; set; }

        [JsonProperty("currentSymptomOnsetDate")]
        string CurrentSymptomOnsetDate { get; set; }

        [JsonProperty("dischargeDate")]
        string DischargeDate { get; set; }

        [JsonProperty("hospitalizationDate")]
        string HospitalizationDate { get; set; }

        [JsonProperty("lastWorkedDate")]
        string LastWorkedDate { get; set; }

        [JsonProperty("returnWorkAuthDate")]
        string ReturnWorkAuthDate { get; set; }

        [JsonProperty("delayReasonCd")]
        string DelayReasonCd { get; set; }

        [JsonProperty("serviceAuthExceptionCd")]
        string ServiceAuthExceptionCd { get; set; }

        [JsonProperty("specialProgramCd")]
        string SpecialProgramCd { get; set; }
        #endregion Fields Used By API

        /// <summary>
        /// Sits outside both regions and has no JsonProperty attribute, so this interface gives
        /// this list of strings no JSON key.
        /// </summary>
        List<string> RequiredAttachments { get; set; }
    }
}
