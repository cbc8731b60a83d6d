/*
 * Describes one claim entry of the ERA JSON payload as a set of properties, each tagged with the
 * camel-case key Newtonsoft.Json uses for it. Claim-level amounts, status and filing codes, the
 * payer control number, and the name and id fields for the rendering provider, crossover carrier
 * and priority payer sit beside a single patient object. Nested lists hold service lines,
 * adjustments, reference ids, dates, office contacts and supplemental amounts and quantities.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ERA.Interfaces
{
    public interface IClaimInfoModel
    {
        /// <summary>
        /// The JSON key starts with lowercase "etrans" while the property reads eTrans, so keep
        /// this attribute if the property is renamed; without it the serializer would fall back to
        /// the property name.
        /// </summary>
        [JsonProperty("etransClaimControlNo")]
        string eTransClaimControlNo { get; set; }

        /// <summary>
        /// Service-line detail for this claim; each line carries its own adjustments, dates and
        /// remarks, separate from the claim-level ones below.
        /// </summary>
        [JsonProperty("serviceInfo")]
        List<Models.ServiceInfoModel> ServiceInfo { get; set; } 

        [JsonProperty("pmsClaimId")]
        string PmsClaimId { get; set; }

        [JsonProperty("claimStatusCode")]
        string ClaimStatusCode { get; set; }

        [JsonProperty("claimStatusCodeDescription")]
        string ClaimStatusCodeDescription { get; set; }

        /// <summary>
        /// Billed, paid and patient-responsibility amounts are plain doubles; the contract puts no
        /// sign or range rule on them.
        /// </summary>
        [JsonProperty("billedAmount")]
        double BilledAmount { get; set; }

        [JsonProperty("claimPaymentAmount")]
        double ClaimPaymentAmount { get; set; }

        [JsonProperty("patientResponsibilityAmount")]
        double PatientResponsibilityAmount { get; set; }

        [JsonProperty("claimFilingIndicatorCode")]
        string ClaimFilingIndicatorCode { get; set; }

        [JsonProperty("claimFilingIndicatorDescription")]
        string ClaimFilingIndicatorDescription { get; set; }

        [JsonProperty("payerClaimControlNumber")]
        string PayerClaimControlNumber { get; set; }

        [JsonProperty("facilityCode")]
        string FacilityCode { get; set; }

        /// <summary>
        /// Claim-level adjustments use the same ClaimAdjustmentsModel type as the per-line lists in
        /// IServiceInfoModel.
        /// </summary>
        [JsonProperty("claimAdjustments")]
        List<Models.ClaimAdjustmentsModel> ClaimAdjustments { get; set; }

        [JsonProperty("patient")]
        Models.PatientModel Patient { get; set; }

        [JsonProperty("renderingProviderLastName")]
        string RenderingProviderLastName { get; set; }

        [JsonProperty("renderingProviderFirstName")]
        string RenderingProviderFirstName { get; set; }

        [JsonProperty("renderingProviderMiddleName")]
        string RenderingProviderMiddleName { get; set; }

        [JsonProperty("renderingProviderSuffix")]
        string RenderingProviderSuffix { get; set; }

        [JsonProperty("renderingProviderIdType")]
        string RenderingProviderIdType { get; set; }

        [JsonProperty("renderingProviderId")]
        string RenderingProviderId { get; set; }

        [JsonProperty("crossoverCarrierName")]
        string CrossoverCarrierName { get; set; }

        [JsonProperty("crossoverCarrierIdCodeType")]
        string CrossoverCarrierIdCodeType { get; set; }

        [JsonProperty("crossoverCarrierId")]
        string CrossoverCarrierId { get; set; }

        [JsonProperty("priorityPayerName")]
        string PriorityPayerName { get; set; }

        [JsonProperty("priorityPayerIdCodeType")]
        string PriorityPayerIdCodeType { get; set; }

        [JsonProperty("priorityPayerId")]
        string PriorityPayerId { get; set; }

        /// <summary>
        /// Reference ids, dates, contacts and supplemental values come as lists of small
        /// qualifier-plus-value models rather than fixed fields, so a claim can carry any number of
        /// each.
        /// </summary>
        [JsonProperty("claimAndProviderIds")]
        List<Models.ReferenceIdModel> ClaimAndProviderIds { get; set; }

        [JsonProperty("claimDates")]
        List<Models.DateTypeModel> ClaimDates { get; set; }

        [JsonProperty("claimOfficeContactInfos")]
        List<Models.ContactInfoModel> ClaimOfficeContactInfos { get; set; }

        [JsonProperty("claimSupplementalInformationAmounts")]
        List<Models.SupplementalInformationAmountModel> ClaimSupplementalInformationAmounts { get; set; }

        [JsonProperty("claimSupplementalInformationQuantities")]
        List<Models.SupplementalInformationQuantityModel> ClaimSupplementalInformationQuantities { get; set; }
    }
}
