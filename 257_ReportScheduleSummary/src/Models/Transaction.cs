/*
 * Holds a transaction's amount and provider, copied from a persistent row.
 */
using Rallato.Common.Helpers;
using Report.ScheduleSummary.Data;

namespace Report.ScheduleSummary.Models
{
	public class Transaction
	{
		public Transaction()
		{
		}

		public Transaction(TransactionPersistent record)
		{
            this.Amount = record.Amount;
            this.Provider = record.Provider;
		}

		public decimal Amount { get; set; }

		public string Provider { get; set; }
	}
}
