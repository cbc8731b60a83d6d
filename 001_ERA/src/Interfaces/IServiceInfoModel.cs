/*
 * One service line of a claim: a procedure code with up to four modifiers, charge and payment
 * amounts, a revenue code, paid and original unit quantities, and a composite procedure
 * identifier. It also holds lists of service dates, adjustments, line and provider ids,
 * supplemental amounts and quantities, and payment remarks.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ERA.Interfaces
{
    public interface IServiceInfoModel
    {
        [JsonProperty("procedureCode")]
        string ProcedureCode { get; set; }

        [JsonProperty("procedureModifier1")]
        string ProcedureModifier1 { get; set; }

        [JsonProperty("procedureModifier2")]
        string ProcedureModifier2 { get; set; }

        [JsonProperty("procedureModifier3")]
        string ProcedureModifier3 { get; set; }

        [JsonProperty("procedureModifier4")]
        string ProcedureModifier4 { get; set; }

        /// <summary>
        /// Charges and payments are doubles, while QuantityPaid and OriginalServiceUnitQuantity are
        /// ints, so fractional units cannot be held.
        /// </summary>
        [JsonProperty("chargeAmount")]
        double ChargeAmount { get; set; }

        [JsonProperty("paymentAmount")]
        double PaymentAmount { get; set; }

        [JsonProperty("nubcRevenueCode")]
        string NubcRevenueCode { get; set; }

        [JsonProperty("quantityPaid")]
        int QuantityPaid { get; set; }

        [JsonProperty("compositeMedicalProcedureIdentifier")]
        string CompositeMedicalProcedureIdentifier { get; set; }

        [JsonProperty("originalServiceUnitQuantity")]
        int OriginalServiceUnitQuantity { get; set; }

        [JsonProperty("serviceDates")]
        List<Models.DateTypeModel> ServiceDates { get; set; }

        [JsonProperty("claimAdjustments")]
        List<Models.ClaimAdjustmentsModel> ClaimAdjustments { get; set; }

        [JsonProperty("serviceLineAndProviderIds")]
        List<Models.ReferenceIdModel> ServiceLineAndProviderIds { get; set; }

        [JsonProperty("serviceLineSupplementalInfoAmounts")]
        List<Models.SupplementalInformationAmountModel> ServiceLineSupplementalInfoAmounts { get; set; }

        [JsonProperty("serviceLineSupplementalInfoQuantities")]
        List<Models.SupplementalInformationQuantityModel> ServiceLineSupplementalInfoQuantities { get; set; }

        /// <summary>
        /// Remarks hang off the service line, and each remark also carries its own integer
        /// ServiceId.
        /// </summary>
        [JsonProperty("claimPaymentRemarks")]
        List<Models.ClaimPaymentRemarksModel> ClaimPaymentRemarks { get; set; }

        /// <summary>
        /// CopyTo fills a target typed by the interface.
        /// </summary>
        void CopyTo(IServiceInfoModel newModel);
    }
}
