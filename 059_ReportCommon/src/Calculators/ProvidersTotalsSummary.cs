/*
 * Emits totals rows without going through the base class grouping. Built with providers, it yields
 * an "ALL" row first and then one row per provider. Built with no arguments, it yields a single
 * row with an empty label.
 */
using System.Collections.Generic;
using System.Linq;
using Report.Common.Models;


namespace Report.Common.Calculators
{
    /// <summary>
    /// A class that groups transactions by a <see cref="ISummaryTransaction.ProviderId"/> property and builds their totals.
    /// Use <see cref="ProvidersSummary"/> only if you need a transaction grouping without totals.
    /// </summary>
    /// <typeparam name="T">A transaction type.</typeparam>
    public sealed class ProvidersTotalsSummary<T> : ProvidersSummary<T> where T : ISummaryTransaction
    {
        /// <summary>
        /// This flag is set only by the constructor that takes providers.
        /// </summary>
        private readonly bool _byProviders;

        public ProvidersTotalsSummary() : base(Enumerable.Empty<Provider>())
        {
        }

        public ProvidersTotalsSummary(IEnumerable<Provider> providers) : base(providers)
        {
            _byProviders = true;
        }

        /// <summary>
        /// Results are produced lazily through yield, an empty input yields nothing, SubCalculator
        /// is not consulted here, and the input is enumerated several times.
        /// </summary>
        public override IEnumerable<Summary> Summarize(IEnumerable<T> transactions)
        {
            if (transactions.Any())
            {
                var totalAmount = transactions.Sum(a => a.Amount);

                if (_byProviders)
                {
                    // SortId "-" is the ALL row's sort key.
                    yield return new Summary("ALL", transactions.Count(), totalAmount) { SortId = "-" };

                    foreach (var group in transactions.GroupBy(a => a.ProviderId))
                    {
                        yield return BuildSummary(group.Key, group, transactions);
                    }
                }
                else
                {
                    yield return new Summary(string.Empty, transactions.Count(), totalAmount);
                }
            }
        }

        protected override decimal CalculateTotalFor(string providerId, IEnumerable<T> transactions)
        {
            // Every provider row's total is the grand total; for example, provider A at 30 and
            // provider B at 70 each get a total of 100.
            return transactions.Sum(t => t.Amount);
        }
    }
}
