/*
 * Describes one claim service line: charge, diagnosis pointers, procedure code and modifiers,
 * dates kept as strings, tooth details and an optional rendering provider. The constructor creates
 * only ToothInformationList, so OralCavityAreas, ProcedureModifiers and RenderingProvider start as
 * null. CopyTo fills an existing ServiceLinesItemDto. Scalars are assigned directly. The two
 * string lists are assigned by reference. The rendering provider is deep-filled through
 * ProviderDto.CopyTo. Tooth entries are appended to the target's list.
 */
using ClaimsApi.Interface;
using Rallato.Common.Claims;
using Rallato.Persist.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ClaimsApi.Dto
{
    public class ServiceLinesItemDto : IServiceLinesItemDto
    {
        [JsonProperty("appliancePlacementDate")]
        public string AppliancePlacementDate { get; set; }
        [JsonProperty("chargeAmount")]
        public double ChargeAmount { get; set; }
        [JsonProperty("diagnosisCdPtr1")]
        public string DiagnosisCdPtr1 { get; set; }
        [JsonProperty("diagnosisCdPtr2")]
        public string DiagnosisCdPtr2 { get; set; }
        [JsonProperty("diagnosisCdPtr3")]
        public string DiagnosisCdPtr3 { get; set; }
        [JsonProperty("diagnosisCdPtr4")]
        public string DiagnosisCdPtr4 { get; set; }
        [JsonProperty("exactPriorPlacementDateKnown")]
        public bool ExactPriorPlacementDateKnown { get; set; }
        /// <summary>
        /// The POSCode used by Rallato.Claims
        /// </summary>
        [JsonProperty("facilityCodeValue")]
        public string FacilityCodeValue { get; set; }
        [JsonProperty("isEPSDT")]
        public bool IsEPSDT { get; set; }
        [JsonProperty("isEmergency")]
        public bool IsEmergency { get; set; }
        [JsonProperty("isFamilyPlanning")]
        public bool IsFamilyPlanning { get; set; }
        [JsonProperty("lineItemControlNbr")]
        public string LineItemControlNbr { get; set; }
        /// <summary>
        /// OralCavityAreas starts as null, because the constructor does not create it.
        /// </summary>
        [JsonProperty("oralCavityAreas")]
        public List<string> OralCavityAreas { get; set; }
        [JsonProperty("patientIsExemptFromCopay")]
        public bool PatientIsExemptFromCopay { get; set; }
        [JsonProperty("pciCode")]
        public string PciCode { get; set; }
        [JsonProperty("priorPlacementDate")]
        public string PriorPlacementDate { get; set; }
        [JsonProperty("procedureCode")]
        public string ProcedureCode { get; set; }
        /// <summary>
        /// The wire name "procedureCodeQual" maps to DentalOrMedicalProcedure.
        /// </summary>
        [JsonProperty("procedureCodeQual")]
        public string DentalOrMedicalProcedure { get; set; }
        [JsonProperty("procedureCount")]
        public int ProcedureCount { get; set; }
        [JsonProperty("procedureModifiers")]
        public List<string> ProcedureModifiers { get; set; }
        [JsonProperty("renderingProvider")]
        public ProviderDto RenderingProvider { get; set; }
        [JsonProperty("replacementDate")]
        public string ReplacementDate { get; set; }
        [JsonProperty("serviceDate")]
        public string ServiceDate { get; set; }
        /// <summary>
        /// TaxAmount is nullable, so a missing tax (null) stays distinct from a tax of 0.
        /// </summary>
        [JsonProperty("taxAmount")]
        public double? TaxAmount { get; set; }
        [JsonProperty("toothInformationList")]
        public List<ToothInformationListItemDto> ToothInformationList { get; set; }
        [JsonProperty("treatmentCompletionDate")]
        public string TreatmentCompletionDate { get; set; }
        [JsonProperty("treatmentStartDate")]
        public string TreatmentStartDate { get; set; }
        [JsonProperty("unitQuantity")]
        public int UnitQuantity { get; set; }
        /// <summary>
        /// MeasurementType (SV105)
        /// </summary>
        [JsonProperty("unitTypeCd")]
        public string UnitTypeCd { get; set; }

        /// <summary>
        /// Only the tooth list is created here, and CopyTo's AddRange relies on the target's list
        /// being non-null.
        /// </summary>
        public ServiceLinesItemDto() 
        {
            this.ToothInformationList = new List<ToothInformationListItemDto>();
        }

        /// <summary>
        /// The target must be non-null and have a non-null ToothInformationList, and this line's
        /// ToothInformationList must be non-null too, or AddRange throws.
        /// </summary>
        public void CopyTo(ServiceLinesItemDto copyServiceLinesItem)
        {
            copyServiceLinesItem.AppliancePlacementDate = this.AppliancePlacementDate;
            copyServiceLinesItem.ChargeAmount = this.ChargeAmount;
            copyServiceLinesItem.DiagnosisCdPtr1 = this.DiagnosisCdPtr1;
            copyServiceLinesItem.DiagnosisCdPtr2 = this.DiagnosisCdPtr2;
            copyServiceLinesItem.DiagnosisCdPtr3 = this.DiagnosisCdPtr3;
            copyServiceLinesItem.DiagnosisCdPtr4 = this.DiagnosisCdPtr4;
            copyServiceLinesItem.ExactPriorPlacementDateKnown = this.ExactPriorPlacementDateKnown;
            copyServiceLinesItem.FacilityCodeValue = this.FacilityCodeValue;
            copyServiceLinesItem.IsEPSDT = this.IsEPSDT;
            copyServiceLinesItem.IsEmergency = this.IsEmergency;
            copyServiceLinesItem.IsFamilyPlanning = this.IsFamilyPlanning;
            copyServiceLinesItem.LineItemControlNbr = this.LineItemControlNbr;
            // After this assignment the source and the target hold the same list instance, so
            // adding an area through one shows in the other. ProcedureModifiers below works the
            // same way.
            copyServiceLinesItem.OralCavityAreas = this.OralCavityAreas;
            copyServiceLinesItem.PatientIsExemptFromCopay = this.PatientIsExemptFromCopay;
            copyServiceLinesItem.PciCode = this.PciCode;
            copyServiceLinesItem.PriorPlacementDate = this.PriorPlacementDate;
            copyServiceLinesItem.ProcedureCode = this.ProcedureCode;
            copyServiceLinesItem.DentalOrMedicalProcedure = this.DentalOrMedicalProcedure;
            copyServiceLinesItem.ProcedureCount = this.ProcedureCount;
            copyServiceLinesItem.ProcedureModifiers = this.ProcedureModifiers;
            // The constructor does not create a RenderingProvider, so the target gets one here
            // when needed; a line without a provider leaves the target without one.
            if (this.RenderingProvider == null)
            {
                copyServiceLinesItem.RenderingProvider = null;
            }
            else
            {
                // An existing target provider is reused and overwritten field by field. Its
                // FeeSchedule survives, because ProviderDto.CopyTo does not assign it.
                if (copyServiceLinesItem.RenderingProvider == null)
                {
                    copyServiceLinesItem.RenderingProvider = new ProviderDto();
                }
                this.RenderingProvider.CopyTo(copyServiceLinesItem.RenderingProvider);
            }
            copyServiceLinesItem.ReplacementDate = this.ReplacementDate;
            copyServiceLinesItem.ServiceDate = this.ServiceDate;
            copyServiceLinesItem.TaxAmount = this.TaxAmount;
            // AddRange appends to the target's existing tooth list and shares the item instances.
            // For example, copying a line with 2 teeth into a fresh target gives 2 entries, and
            // copying it again into the same target gives 4.
            copyServiceLinesItem.ToothInformationList.AddRange(this.ToothInformationList);
            copyServiceLinesItem.TreatmentCompletionDate = this.TreatmentCompletionDate;
            copyServiceLinesItem.TreatmentStartDate = this.TreatmentStartDate;
            copyServiceLinesItem.UnitQuantity = this.UnitQuantity;
            copyServiceLinesItem.UnitTypeCd = this.UnitTypeCd;
        }
    }

}
