/*
 * Holds one transaction's id and amount taken from an analysis row. isLinked picks
 * LinkedTransactionId and LinkedTransactionAmount; otherwise TransactionId and TransactionAmount
 * are used. The parameterless form leaves both at 0, and the one-argument form uses the charge
 * fields.
 */
using Report.ReferralAnalysis.Data;

namespace Report.ReferralAnalysis.Models
{
    public class Transaction
    {
        public Transaction() { }
        public Transaction(ReferralAnalysisPersistent persistent) : this(persistent, false) { }

        public Transaction(ReferralAnalysisPersistent persistent, bool isLinked)
        {
            if (isLinked)
            {
                Id = persistent.LinkedTransactionId;
                Amount = persistent.LinkedTransactionAmount;
            }
            else
            {
                Id = persistent.TransactionId;
                Amount = persistent.TransactionAmount;
            }
        }
        public int Id { get; set; }
        public decimal Amount { get; set; }
    }

}
