/*
 * Adds integer Sent, Received, CreditAdjustments and ChargeAdjustments values to ClaimPartialData.
 */
namespace Report.InsuranceTransactionAnalysis.Models
{
    public class Total : ClaimPartialData
    {
        public int Sent { get; set; }

        public int Received { get; set; }

        public int CreditAdjustments { get; set; }

        public int ChargeAdjustments { get; set; }
    }
}
