/*
 * Holds the report's grand totals as currency strings. It formats four decimal adjustment totals
 * once, together with the two row sums and two column sums built from them.
 */
namespace Report.AdjustmentSummary.Models
{
    public class ReportGrandTotalsData
    {
        /// <summary>
        /// Leaves every total null. XML serialization of ReportData, which holds this type, needs a
        /// public parameterless constructor.
        /// </summary>
        public ReportGrandTotalsData() { }

        public ReportGrandTotalsData(
            decimal chargeAdjustmentsToProduction,
            decimal chargeAdjustmentsToCollections,
            decimal creditAdjustmentsToProduction,
            decimal creditAdjustmentsToCollections)
        {
            // The "C" format follows the current culture's currency symbol and separators; for
            // example, 1234.5 renders as $1,234.50 under a US culture.
            ChargeAdjustmentsToProduction = chargeAdjustmentsToProduction.ToString("C");
            ChargeAdjustmentsToCollections = chargeAdjustmentsToCollections.ToString("C");
            CreditAdjustmentsToProduction = creditAdjustmentsToProduction.ToString("C");
            CreditAdjustmentsToCollections = creditAdjustmentsToCollections.ToString("C");
            // The sums are taken on the decimal inputs before formatting, so no string is parsed
            // back. For example, charges of 100 to production and 25 to collections give a
            // ChargeAdjustments of $125.00 under a US culture.
            ChargeAdjustments = (chargeAdjustmentsToProduction + chargeAdjustmentsToCollections).ToString("C");
            CreditAdjustments = (creditAdjustmentsToProduction + creditAdjustmentsToCollections).ToString("C");
            // The production and collections totals add charge and credit amounts from the same
            // side, in the same way as the charge and credit sums above.
            AdjustmentsToProduction = (chargeAdjustmentsToProduction + creditAdjustmentsToProduction).ToString("C");
            AdjustmentsToCollections = (chargeAdjustmentsToCollections + creditAdjustmentsToCollections).ToString("C");
        }

        public string ChargeAdjustmentsToProduction { get; set; }
        public string ChargeAdjustmentsToCollections { get; set; }
        public string CreditAdjustmentsToProduction { get; set; }
        public string CreditAdjustmentsToCollections { get; set; }
        /// <summary>
        /// (ChargeAdjustmentsToProduction + ChargeAdjustmentsToCollections)
        /// </summary>
        public string ChargeAdjustments { get; set; }

        /// <summary>
        /// (CreditAdjustmentsToProduction + CreditAdjustmentsToCollections)
        /// </summary>
        public string CreditAdjustments { get; set; }

        /// <summary>
        /// (ChargeAdjustmentsToProduction + CreditAdjustmentsToProduction)
        /// </summary>
        public string AdjustmentsToProduction { get; set; }

        /// <summary>
        /// (ChargeAdjustmentsToCollections + CreditAdjustmentsToCollections)
        /// </summary>
        public string AdjustmentsToCollections { get; set; }
    }
}
