/*
 * Groups transactions by ProviderId and builds one Summary per group. Each row gets the matching
 * provider's formatted text, the group's count and sum, and a total from CalculateTotalFor.
 * Subclasses override CalculateTotalFor to change what the total covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Report.Common.Models;


namespace Report.Common.Calculators
{
    /// <summary>
    /// A class that groups transactions by a <see cref="ISummaryTransaction.ProviderId"/> property.
    /// Use <see cref="ProvidersTotalsSummary"/> if you need a total transaction grouping or subtotals by provider.
    /// </summary>
    /// <typeparam name="T">A transaction type.</typeparam>
    public class ProvidersSummary<T> : SummaryCalculatorBase<T> where T : ISummaryTransaction
    {
        private readonly IEnumerable<Provider> _providers;

        public ProvidersSummary(IEnumerable<Provider> providers)
            : base(t => t.ProviderId)
        {
            _providers = providers;
        }

        protected override Summary BuildSummary(object uniquId, IEnumerable<T> transactions, IEnumerable<T> allTransactions)
        {
            if (!transactions.Any())
            {
                return null;
            }

            var providerId = transactions.First().ProviderId;
            // allTransactions is the caller's whole input even under a parent calculator, so this
            // total covers every transaction of the provider, not just the current group.
            var total = CalculateTotalFor(providerId, allTransactions);

            // Providers are matched by ordinal id equality; when none matches, the label is null.
            var provider = _providers.FirstOrDefault(p => p.Id.EqualsOrdinal(providerId))?.ToString("id<I>");

            return new Summary(provider, transactions.Count(), transactions.Sum(a => a.Amount), total)
            {
                SortId = providerId,
                UniqueId = uniquId,
            };
        }

        protected virtual decimal CalculateTotalFor(string providerId, IEnumerable<T> transactions)
        {
            return transactions.Where(t => t.ProviderId.EqualsOrdinal(providerId)).Sum(t => t.Amount);
        }
    }
}
