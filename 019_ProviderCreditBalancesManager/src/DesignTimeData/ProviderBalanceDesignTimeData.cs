/*
 * Sample balance entry for one guarantor, listed by the design-time main view. It derives from a
 * provider-to-amount dictionary but never adds entries. Only the plain properties and the
 * formatted balance return values; every query method and the Providers, CreditBalances and
 * IsPrePaymentAllocationEnabled getters throw NotImplementedException.
 */
namespace ProviderCreditBalancesManager.DesignTimeData {
    using ProviderCreditBalancesManager.Business;
    using ProviderCreditBalancesManager.Models;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    class ProviderBalanceDesignTimeData : Dictionary<Provider, decimal>, IProviderBalanceInfo {
        public Patient Guarantor { get; set; }

        public decimal Balance { get; set; }

        public int GuarantorId { get; set; }

        public string GuarantorName { get; set; }

        public string Status { get; set; }

        public string BalanceCurencyString {
            get {
                // Builds a new culture from the current culture's name so that its NumberFormat
                // can be changed here.
                var numberFormat = new CultureInfo(CultureInfo.CurrentCulture.ToString()).NumberFormat;
                // Pattern 1 puts the minus sign before the currency symbol, so under en-US -150
                // formats as -$150.00.
                numberFormat.CurrencyNegativePattern = 1;
                // The C format applies the culture's currency symbol, grouping and decimal digits;
                // under en-US 255678910 becomes $255,678,910.00.
                return string.Format(numberFormat, "{0:C}", Balance);
            }
        }

        public string DefaultPrePaymentAllocationProvider { get; set; }

        public IEnumerable<Provider> Providers => throw new NotImplementedException();

        public IEnumerable<KeyValuePair<Provider, decimal>> CreditBalances => throw new NotImplementedException();

        public bool IsPrePaymentAllocationEnabled => throw new NotImplementedException();

        /// <summary>
        /// Stored as an int here, while Patient keeps its billing type as a byte.
        /// </summary>
        public int BillingType { get; set; }

        public bool ContainsProvider(Provider provider) {
            throw new NotImplementedException();
        }

        public bool HasCreditBalanceByDisplayString(string displayString) {
            throw new NotImplementedException();
        }

        public bool HasCreditBalance(string providerId) {
            throw new NotImplementedException();
        }

        public bool HasCreditBalances() {
            throw new NotImplementedException();
        }

        public bool IsPrimaryProvider(string providerId) {
            throw new NotImplementedException();
        }

        public bool OnlyOneHasCreditBalance(string providerId) {
            throw new NotImplementedException();
        }

        public string GetProviderIdByDisplayString(string displayString) {
            throw new NotImplementedException();
        }

        public bool IsAllocationEqual(string providerId, bool isAllProvidersSelected) {
            throw new NotImplementedException();
        }
    }
}
