/*
 * Describes one guarantor's balances as a dictionary from provider to balance, where a negative
 * value is a credit. It adds the family total, guarantor details and the pre-payment allocation
 * provider, plus queries that find providers by id or display string.
 */
using System.Collections.Generic;
using ProviderCreditBalancesManager.Models;

namespace ProviderCreditBalancesManager.Business
{
    /// <summary>
    /// Key represents provider
    /// Value represents credit balance
    /// </summary>
    public interface IProviderBalanceInfo :  IDictionary<Provider, decimal>
    {
        Patient Guarantor { get; }

        decimal Balance { get; set; }

        int GuarantorId { get; set; }

        string GuarantorName { get; set; }

        string Status { get; set; }

        int BillingType { get; set; }

        string DefaultPrePaymentAllocationProvider { get; set; }

        bool IsPrePaymentAllocationEnabled { get; }

        IEnumerable<Provider> Providers { get; }

        IEnumerable<KeyValuePair<Provider, decimal>> CreditBalances { get; }

        bool HasCreditBalance(string providerId);

        bool HasCreditBalanceByDisplayString(string displayString);

        bool HasCreditBalances();

        bool ContainsProvider(Provider provider);

        bool IsPrimaryProvider(string providerId);

        bool OnlyOneHasCreditBalance(string providerId);

        string GetProviderIdByDisplayString(string displayString);

        /// <summary>
        /// Combines the all-providers flag with the single-credit and allocation-provider checks.
        /// </summary>
        bool IsAllocationEqual(string providerId, bool isAllProvidersSelected);
    }
}
