/*
 * Pairs a provider with a decimal balance; ProviderBalanceDelta derives from it without adding
 * public members.
 */
using Rallato.Common.Finance;

namespace Pelnero.Family.Models
{
    public class ProviderBalance
    {
        public Provider Provider { get; set; }

        public decimal Balance { get; set; }
    }

    public class ProviderBalanceDelta : ProviderBalance
    {
        private decimal NewAmount { get; set; }
    }
}
