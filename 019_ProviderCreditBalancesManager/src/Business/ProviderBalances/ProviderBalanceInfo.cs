/*
 * Holds one guarantor's balances as a dictionary from provider to that provider's balance, where a
 * negative value is a credit, plus the family total and guarantor details copied at construction.
 * The query methods scan the entries one by one and match providers by Id or DisplayString rather
 * than by key equality. IsAllocationEqual builds on OnlyOneHasCreditBalance, IsPrimaryProvider and
 * the default pre-payment provider to test whether one provider is the allocation target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Rallato.Common.Helpers;
using ProviderCreditBalancesManager.Models;

namespace ProviderCreditBalancesManager.Business.ProviderBalances
{
    /// <summary>
    /// Key represents provider
    /// Value represents credit balance
    /// </summary>
    internal class ProviderBalanceInfo
        : Dictionary<Provider, decimal>, IProviderBalanceInfo
    {
        /// <summary>
        /// The base constructor copies providersBalances into this dictionary, and guarantor must
        /// not be null because its fields are read here.
        /// </summary>
        public ProviderBalanceInfo(
            Patient guarantor,
            decimal familyBalance,
            IDictionary<Provider, decimal> providersBalances)
                : base(providersBalances)
        {
            GuarantorId = guarantor.Id;
            GuarantorName = guarantor.LastName + ", " + guarantor.FirstName;
            Guarantor = guarantor;
            Balance = familyBalance;
            Status = guarantor.Status.StringValue<Rallato.Common.Patient.EPatientStatus>();
            BillingType = guarantor.BillingType;
        }

        public Patient Guarantor { get; }

        public int GuarantorId { get; set; }

        public string GuarantorName { get; set; }

        public string Status { get; set; }

        public int BillingType { get; set; }

        public decimal Balance { get; set; }

        public string BalanceCurencyString
        {
            get
            {
                // Builds a new culture from the current one's name so the negative pattern can be
                // changed without touching the current culture; pattern 1 puts a leading minus, so
                // in en-US -12.5 shows as "-$12.50".
                var culture = new CultureInfo(CultureInfo.CurrentCulture.ToString());
                var format = culture.NumberFormat;
                format.CurrencyNegativePattern = 1;
                return string.Format(format, "{0:C}", Balance);
            }
        }

        #region Pre-payment Allocation support

        public string DefaultPrePaymentAllocationProvider { get; set; }

        public bool IsPrePaymentAllocationEnabled => !string.IsNullOrWhiteSpace(DefaultPrePaymentAllocationProvider);

        #endregion

        public IEnumerable<Provider> Providers => Keys;

        public IEnumerable<decimal> Balances => Values;

        public IEnumerable<KeyValuePair<Provider, decimal>> CreditBalances
        {
            // Deferred query, so it reflects the entries present at the time it is enumerated.
            get { return this.Where(kv => kv.Value < 0); }
        }

        public bool ContainsProvider(Provider provider)
        {
            // Compares Ids, so a different Provider instance with the same Id still counts as
            // contained.
            return this.Any(p => p.Key.Id == provider.Id);
        }

        public bool HasCreditBalance(string providerId)
        {
            return this.Any(kv => kv.Key.Id == providerId && kv.Value < 0);
        }

        public bool HasCreditBalanceByDisplayString(string displayString)
        {
            return this.Any(b => b.Key.DisplayString.Equals(displayString) && b.Value < 0);
        }

        public bool HasCreditBalances()
        {
            return this.Any(kv => kv.Value < 0);
        }

        public bool IsPrimaryProvider(string providerId)
        {
            return Guarantor.PrimaryProviderId == providerId;
        }

        public bool OnlyOneHasCreditBalance(string providerId)
        {
            if (!HasCreditBalance(providerId)) return false;

            // Counts every nonzero balance, debits included: with A at -50 and B at +20 the count
            // is 2 and the result is false.
            return Balances.Where(b => b != 0).Count() == 1;
        }

        public string GetProviderIdByDisplayString(string displayString)
        {
            // Returns an empty string when nothing matches; with duplicate display strings the
            // first entry found wins.
            if (!this.Any(b => b.Key.DisplayString == displayString))
            {
                return string.Empty;
            }

            var provider = this.First(b => b.Key.DisplayString == displayString).Key;
            return provider.Id;
        }

        public bool IsAllocationEqual(string providerId, bool isAllProvidersSelected)
        {
            // && binds tighter than ||, so the provider must be the default allocation provider,
            // or, when no default is set, the guarantor's primary provider.
            return isAllProvidersSelected && OnlyOneHasCreditBalance(providerId) 
                && (DefaultPrePaymentAllocationProvider == providerId 
                || !IsPrePaymentAllocationEnabled && IsPrimaryProvider(providerId));
        }
    }
}
