/*
 * Abstract base holding each money amount as a decimal value plus a string for display. The
 * decimals are XmlIgnore'd, so after setting values FillDisplayData must be called before
 * serializing, or the display strings stay null in the output.
 */
using System.Xml.Serialization;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public abstract class ClaimPartialData
    {
        public string BilledDisplay { get; set; }

        [XmlIgnore]
        public decimal BilledValue { get; set; }

        public string EstimatedDisplay { get; set; }

        [XmlIgnore]
        public decimal EstimatedValue { get; set; }

        public string PaidDisplay { get; set; }

        [XmlIgnore]
        public decimal PaidValue { get; set; }

        public string CreditAdjustmentsDisplay { get; set; }

        [XmlIgnore]
        public decimal CreditAdjustmentsValue { get; set; }

        public string ChargeAdjustmentsDisplay { get; set; }

        [XmlIgnore]
        public decimal ChargeAdjustmentsValue { get; set; }

        public string NetAmountDisplay { get; set; }

        [XmlIgnore]
        public decimal NetAmountValue { get; set; }

        public int Payments { get; set; }

        /// <summary>
        /// Uses the "C" currency format of the current culture. Under en-US, 1234.5 becomes
        /// "$1,234.50" and -20 becomes "-$20.00" or "($20.00)" depending on the runtime's culture
        /// data. Payments is a plain int and is serialized as is.
        /// </summary>
        public void FillDisplayData()
        {
            BilledDisplay = BilledValue.ToString("C");
            EstimatedDisplay = EstimatedValue.ToString("C");
            PaidDisplay = PaidValue.ToString("C");
            CreditAdjustmentsDisplay = CreditAdjustmentsValue.ToString("C");
            ChargeAdjustmentsDisplay = ChargeAdjustmentsValue.ToString("C");
            NetAmountDisplay = NetAmountValue.ToString("C");
        }
    }
}
