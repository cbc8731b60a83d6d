using System.Collections.Generic;
using System.Linq;
using Report.Common.Models;


namespace Report.Common.Calculators
{
    /// <summary>
    /// A class that groups payments by their <see cref="ISummaryTransaction.Description"/> (the payment type).
    /// </summary>
    /// <typeparam name="T">A transaction type.</typeparam>
    public class PaymentsSummary<T> : SummaryCalculatorBase<T> where T : ISummaryTransaction
    {
        protected override Summary BuildSummary(object uniqueId, IEnumerable<T> transactions, IEnumerable<T> allTransactions)
        {
            if (!transactions.Any())
            {
                return null;
            }

            var description = transactions.First().Description;
            return new Summary(description, transactions.Count(), transactions.Sum(t => t.Amount), allTransactions.Sum(t => t.Amount))
            {
                SortId = description,
                UniqueId = uniqueId,
            };
        }
    }
}
