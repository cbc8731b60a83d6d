/*
 * Declares one service line of a claim, which the claim holds in a list. A line carries its
 * procedure, modifiers, charge, counts, dates, diagnosis pointers, dental tooth data and its own
 * rendering provider. Every member is bound to a JSON key by a Newtonsoft JsonProperty attribute.
 */
using ClaimsApi.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ClaimsApi.Interface
{
    public interface IServiceLinesItemDto
    {
        /// <summary>
        /// Dates on a line are plain strings; nothing here parses them or checks their format.
        /// </summary>
        [JsonProperty("appliancePlacementDate")]
        string AppliancePlacementDate { get; set; }

        /// <summary>
        /// A double, while the claim's TotalCharges is a decimal, so adding line charges into that
        /// total needs an explicit conversion.
        /// </summary>
        [JsonProperty("chargeAmount")]
        double ChargeAmount { get; set; }

        /// <summary>
        /// Four fixed pointer slots held as strings, so one line cannot point at a fifth diagnosis
        /// in this shape.
        /// </summary>
        [JsonProperty("diagnosisCdPtr1")]
        string DiagnosisCdPtr1 { get; set; }

        [JsonProperty("diagnosisCdPtr2")]
        string DiagnosisCdPtr2 { get; set; }

        [JsonProperty("diagnosisCdPtr3")]
        string DiagnosisCdPtr3 { get; set; }

        [JsonProperty("diagnosisCdPtr4")]
        string DiagnosisCdPtr4 { get; set; }

        [JsonProperty("exactPriorPlacementDateKnown")]
        bool ExactPriorPlacementDateKnown { get; set; }

        [JsonProperty("facilityCodeValue")]
        string FacilityCodeValue { get; set; }

        [JsonProperty("isEPSDT")]
        bool IsEPSDT { get; set; }

        [JsonProperty("isEmergency")]
        bool IsEmergency { get; set; }

        [JsonProperty("isFamilyPlanning")]
        bool IsFamilyPlanning { get; set; }

        [JsonProperty("lineItemControlNbr")]
        string LineItemControlNbr { get; set; }

        [JsonProperty("oralCavityAreas")]
        List<string> OralCavityAreas { get; set; }

        [JsonProperty("patientIsExemptFromCopay")]
        bool PatientIsExemptFromCopay { get; set; }

        [JsonProperty("pciCode")]
        string PciCode { get; set; }

        [JsonProperty("priorPlacementDate")]
        string PriorPlacementDate { get; set; }

        [JsonProperty("procedureCode")]
        string ProcedureCode { get; set; }

        /// <summary>
        /// The property name differs from its JSON key, procedureCodeQual; search by the attribute
        /// when tracing this value in JSON.
        /// </summary>
        [JsonProperty("procedureCodeQual")]
        string DentalOrMedicalProcedure { get; set; }

        [JsonProperty("procedureCount")]
        int ProcedureCount { get; set; }

        [JsonProperty("procedureModifiers")]
        List<string> ProcedureModifiers { get; set; }

        [JsonProperty("renderingProvider")]
        ProviderDto RenderingProvider { get; set; }

        [JsonProperty("replacementDate")]
        string ReplacementDate { get; set; }

        [JsonProperty("serviceDate")]
        string ServiceDate { get; set; }

        /// <summary>
        /// Nullable, unlike ChargeAmount, so an unset tax can be told apart from a tax of zero.
        /// </summary>
        [JsonProperty("taxAmount")]
        double? TaxAmount { get; set; }

        /// <summary>
        /// Tooth details are a list per line, and each entry holds its own surface slots.
        /// </summary>
        [JsonProperty("toothInformationList")]
        List<ToothInformationListItemDto> ToothInformationList { get; set; }

        [JsonProperty("treatmentCompletionDate")]
        string TreatmentCompletionDate { get; set; }

        [JsonProperty("treatmentStartDate")]
        string TreatmentStartDate { get; set; }

        [JsonProperty("unitQuantity")]
        int UnitQuantity { get; set; }

        [JsonProperty("unitTypeCd")]
        string UnitTypeCd { get; set; }
    }
}
