/*
 * Flat in-memory copy of one persisted transaction. CodeDictionary and ProviderDictionary read
 * Amount, AdaCode, ProvId and IsInactiveProvider from groups of these. They sum Amount across the
 * group and take the labels from its first transaction.
 */
using Report.ProcedureSummary.Data;

namespace Report.ProcedureSummary.Models
{
    public class ProcedureTransaction
    {
        public ProcedureTransaction()
        {
        }

        public ProcedureTransaction(TransactionPersistent record)
        {
            this.Amount = record.Amount;
            this.ProvId = record.ProvId;
            this.IsInactiveProvider = record.IsInactiveProvider;
            this.AdaCode = record.AdaCode;
            this.CategoryId = record.CategoryId;
            this.Description = record.Description;
            this.CodeId = record.CodeId;
        }

        public decimal Amount { get; set; }

        public string ProvId { get; set; }

        public bool IsInactiveProvider { get; set; }

        public string AdaCode { get; set; }

        public int CodeId { get; set; }

        public byte CategoryId { get; set; }

        public string Description { get; set; }
    }
}
