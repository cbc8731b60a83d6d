/*
 * Holds one service line of an ERA claim payment, read from and written to JSON under the names in
 * its attributes. It carries a procedure code with up to four modifiers, charged and paid amounts,
 * a revenue code, quantities, and lists of dates, adjustments, reference ids, supplemental amounts
 * and quantities, and remarks. The three ways to fill one differ in how the lists are shared. The
 * default constructor starts everything empty, and the copy constructor gives the new line its own
 * lists holding the same items. CopyTo shares five lists with the target by reference and appends
 * remarks to the target's own list.
 */
using System.Collections.Generic;
using ERA.Interfaces;
using Newtonsoft.Json;

namespace ERA.Models
{
    public class ServiceInfoModel : IServiceInfoModel
    {
        [JsonProperty("procedureCode")]
        public string ProcedureCode { get; set; }

        [JsonProperty("procedureModifier1")]
        public string ProcedureModifier1 { get; set; }

        [JsonProperty("procedureModifier2")]
        public string ProcedureModifier2 { get; set; }

        [JsonProperty("procedureModifier3")]
        public string ProcedureModifier3 { get; set; }

        [JsonProperty("procedureModifier4")]
        public string ProcedureModifier4 { get; set; }

        [JsonProperty("chargeAmount")]
        public  double ChargeAmount { get; set; }

        [JsonProperty("paymentAmount")]
        public double PaymentAmount { get; set; }

        [JsonProperty("nubcRevenueCode")]
        public string NubcRevenueCode { get; set; }

        [JsonProperty("quantityPaid")]
        public int QuantityPaid { get; set; }

        [JsonProperty("compositeMedicalProcedureIdentifier")]
        public string CompositeMedicalProcedureIdentifier { get; set; }

        [JsonProperty("originalServiceUnitQuantity")]
        public int OriginalServiceUnitQuantity { get; set; }

        [JsonProperty("serviceDates")]
        public List<DateTypeModel> ServiceDates { get; set; }

        [JsonProperty("claimAdjustments")]
        public List<ClaimAdjustmentsModel> ClaimAdjustments { get; set; }

        [JsonProperty("serviceLineAndProviderIds")]
        public List<ReferenceIdModel> ServiceLineAndProviderIds { get; set; }

        [JsonProperty("serviceLineSupplementalInfoAmounts")]
        public List<SupplementalInformationAmountModel> ServiceLineSupplementalInfoAmounts { get; set; }

        [JsonProperty("serviceLineSupplementalInfoQuantities")]
        public List<SupplementalInformationQuantityModel> ServiceLineSupplementalInfoQuantities { get; set; }

        [JsonProperty("claimPaymentRemarks")]
        public List<ClaimPaymentRemarksModel> ClaimPaymentRemarks { get; set; }

        /// <summary>
        /// Strings start empty, numbers at 0 and every list empty, so a fresh line can be filled or
        /// serialized without null checks.
        /// </summary>
        public ServiceInfoModel()
        {
            ProcedureCode = "";
            ProcedureModifier1 = "";
            ProcedureModifier2 = "";
            ProcedureModifier3 = "";
            ProcedureModifier4 = "";
            ChargeAmount = 0;
            PaymentAmount = 0;
            NubcRevenueCode = "";
            QuantityPaid = 0;
            CompositeMedicalProcedureIdentifier = "";
            OriginalServiceUnitQuantity = 0;
            ServiceDates = new List<DateTypeModel>();
            ClaimAdjustments = new List<ClaimAdjustmentsModel>();
            ServiceLineAndProviderIds= new List<ReferenceIdModel>();
            ServiceLineSupplementalInfoAmounts = new List<SupplementalInformationAmountModel>();
            ServiceLineSupplementalInfoQuantities = new List<SupplementalInformationQuantityModel>();
            ClaimPaymentRemarks = new List<ClaimPaymentRemarksModel>();
        }

        /// <summary>
        /// If proc is null nothing is assigned, so strings and lists stay null and numbers 0,
        /// unlike the default constructor. Otherwise every list in proc must be non-null, since
        /// AddRange throws ArgumentNullException on a null collection.
        /// </summary>
        public ServiceInfoModel(ServiceInfoModel proc)
        {
            if (proc != null)
            {
                ProcedureCode = proc.ProcedureCode;
                ProcedureModifier1 = proc.ProcedureModifier1;
                ProcedureModifier2 = proc.ProcedureModifier2;
                ProcedureModifier3 = proc.ProcedureModifier3;
                ProcedureModifier4 = proc.ProcedureModifier4;
                ChargeAmount = proc.ChargeAmount;
                PaymentAmount = proc.PaymentAmount;
                NubcRevenueCode = proc.NubcRevenueCode;
                QuantityPaid = proc.QuantityPaid;
                CompositeMedicalProcedureIdentifier = proc.CompositeMedicalProcedureIdentifier;
                OriginalServiceUnitQuantity = proc.OriginalServiceUnitQuantity;
                // Fresh lists mean adding or removing items on one copy leaves the other
                // unchanged. The items are the same objects, though, so editing a ReferenceIdModel
                // or supplemental entry through one copy shows in both.
                ServiceDates = new List<DateTypeModel>();
                ServiceDates.AddRange(proc.ServiceDates);
                ClaimAdjustments = new List<ClaimAdjustmentsModel>();
                ClaimAdjustments.AddRange(proc.ClaimAdjustments);
                ServiceLineAndProviderIds = new List<ReferenceIdModel>();
                ServiceLineAndProviderIds.AddRange(proc.ServiceLineAndProviderIds);
                ServiceLineSupplementalInfoAmounts = new List<SupplementalInformationAmountModel>();
                ServiceLineSupplementalInfoAmounts.AddRange(proc.ServiceLineSupplementalInfoAmounts);
                ServiceLineSupplementalInfoQuantities = new List<SupplementalInformationQuantityModel>();
                ServiceLineSupplementalInfoQuantities.AddRange(proc.ServiceLineSupplementalInfoQuantities);
                ClaimPaymentRemarks = new List<ClaimPaymentRemarksModel>();
                ClaimPaymentRemarks.AddRange(proc.ClaimPaymentRemarks);
            }
        }

        /// <summary>
        /// The target's ClaimPaymentRemarks must already be a list. Example: a target holding 1
        /// remark and a source holding 2 ends with 3, and calling CopyTo again on the same target
        /// lists the source's remarks twice.
        /// </summary>
        public void CopyTo(IServiceInfoModel newModel)
        {
            newModel.ProcedureCode = ProcedureCode;
            newModel.ProcedureModifier1 = ProcedureModifier1;
            newModel.ProcedureModifier2 = ProcedureModifier2;
            newModel.ProcedureModifier3 = ProcedureModifier3;
            newModel.ProcedureModifier4 = ProcedureModifier4;

            newModel.ChargeAmount = ChargeAmount;
            newModel.PaymentAmount = PaymentAmount;

            newModel.NubcRevenueCode = NubcRevenueCode;
            newModel.QuantityPaid = QuantityPaid;
            newModel.CompositeMedicalProcedureIdentifier = CompositeMedicalProcedureIdentifier;
            newModel.OriginalServiceUnitQuantity = OriginalServiceUnitQuantity;

            // These five lists are handed over by reference, so later adds or removes on either
            // model appear in both.
            newModel.ServiceDates = ServiceDates;
            newModel.ClaimAdjustments = ClaimAdjustments;
            newModel.ServiceLineAndProviderIds = ServiceLineAndProviderIds;
            newModel.ServiceLineSupplementalInfoAmounts = ServiceLineSupplementalInfoAmounts;
            newModel.ServiceLineSupplementalInfoQuantities = ServiceLineSupplementalInfoQuantities;
            newModel.ClaimPaymentRemarks.AddRange(ClaimPaymentRemarks);
        }
    }
}
