/*
 * Groups transactions with a key function, which defaults to Description, and asks the derived
 * BuildSummary for one Summary per group. When SubCalculator is set, its summaries for that
 * group's transactions are appended to the parent Summary, nesting the levels. allTransactions is
 * passed down unchanged, so every level computes totals against the full original input.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Report.Common.Calculators
{
    /// <summary>
    /// An abstract class that defines a generic summarize mechanism.
    /// </summary>
    /// <typeparam name="T">A transaction type.</typeparam>
    public abstract class SummaryCalculatorBase<T> where T : ISummaryTransaction
    {
        private readonly Func<T, object> _getUniqueId;

        public SummaryCalculatorBase() : this(t => t.Description)
        {
        }

        public SummaryCalculatorBase(Func<T, object> getUniqueId)
        {
            _getUniqueId = getUniqueId;
        }

        public SummaryCalculatorBase<T> SubCalculator { get; set; }

        public virtual IEnumerable<Models.Summary> Summarize(IEnumerable<T> transactions)
        {
            if (!transactions.Any())
            {
                return Enumerable.Empty<Models.Summary>();
            }

            // ToList evaluates the lazy grouping once, so the summaries are not rebuilt each time
            // the result is enumerated.
            return Summarize(transactions, transactions).ToList();
        }

        protected IEnumerable<Models.Summary> Summarize(IEnumerable<T> transactions, IEnumerable<T> allTransactions)
        {
            return transactions.GroupBy(_getUniqueId).Select(g =>
            {
                // GroupBy never yields an empty group, so the empty-input branches of derived
                // BuildSummary methods are not reached from here.
                var source = g.ToList();
                var summary = BuildSummary(g.Key, source, allTransactions);
                if (SubCalculator != null)
                {
                    summary.AddRange(SubCalculator.Summarize(source, allTransactions));
                }

                return summary;
            });
        }

        protected abstract Models.Summary BuildSummary(object uniqueId, IEnumerable<T> transactions, IEnumerable<T> allTransactions);
    }
}
