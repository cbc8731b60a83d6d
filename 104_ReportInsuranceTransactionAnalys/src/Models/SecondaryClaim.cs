/*
 * Holds a secondary claim's received total, adjustment totals, status and partially-paid flag. The
 * record constructor copies these from the Secondary* columns of a transaction row, and the
 * parameterless constructor leaves every value at its default.
 */
using Rallato.Common.Claims;
using Report.InsuranceTransactionAnalysis.Data;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class SecondaryClaim
    {
        public SecondaryClaim() {}

        public SecondaryClaim(TransactionPersistent record)
        {
            TotalReceived = record.SecondaryClaimTotalReceived;
            ClaimStatus = record.SecondaryClaimStatus;
            TotalCreditAdjustment = record.SecondaryClaimTotalPayAdjusted;
            TotalChargeAdjustment = record.SecondaryClaimTotalChgAdjusted;
            PartiallyPaid = record.SecondaryClaimPartiallyPaid;
        }

        public decimal TotalReceived { get; set; }
        public decimal TotalCreditAdjustment { get; set; }
        public decimal TotalChargeAdjustment { get; set;  }
        public EClaimStatus ClaimStatus { get; set; }
        public bool PartiallyPaid { get; set; }
    }
}
