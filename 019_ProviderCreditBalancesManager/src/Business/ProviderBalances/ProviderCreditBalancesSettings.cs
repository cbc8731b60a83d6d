/*
 * Keeps the provider credit balance filter and stores it as an application option. The
 * constructors chain, so each overload sets one more flag on top of the defaults from the private
 * constructor. SaveSettings serializes with DataContractSerializer, compresses the bytes and
 * writes them as a hex string. LoadFilter reads that string back through
 * ByteHelper.ConvertBitString and Decompress before deserializing, and returns null on any
 * failure, so callers need their own fallback such as Empty().
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProviderCreditBalancesManager.Models;
using System.IO;
using System;
using ProviderCreditBalancesManager.Data;
using Rallato.Common;
using Rallato.Common.Helpers;

namespace ProviderCreditBalancesManager.Business.ProviderBalances
{
    [Serializable]
    public class ProviderCreditBalancesSettings : IProviderCreditBalancesSettings
    {
        /// <summary>
        /// Defaults include every balance kind and all providers, exclude archived patients, and
        /// leave family-account calculation off.
        /// </summary>
        private ProviderCreditBalancesSettings()
        {
            Providers = new List<string>();
            ExcludeArchived = true;
            IsAllProvidersSelected = true;
            FamiliesWithCreditBalance = true;
            FamiliesWithChargeBalance = true;
            FamiliesWithZeroBalance = true;
            ShowInactive = true;
            CalculateByFamilyAccount = false;
        }

        public ProviderCreditBalancesSettings(
            bool excludeArchived) : this()
        {
            ExcludeArchived = excludeArchived;
        }

        /// <summary>
        /// Chains to the one-argument overload first, so ExcludeArchived is set before the credit
        /// flag.
        /// </summary>
        public ProviderCreditBalancesSettings(
            bool excludeArchived,
            bool familiesWithCrediBalance) : this(excludeArchived)
        {
            FamiliesWithCreditBalance = familiesWithCrediBalance;
        }

        public ProviderCreditBalancesSettings(
            bool excludeArchived,
            bool familiesWithCrediBalance,
            bool familiesWithDebitBalance) : this(excludeArchived, familiesWithCrediBalance)
        {
            FamiliesWithChargeBalance = familiesWithDebitBalance;
        }

        public ProviderCreditBalancesSettings(
            bool excludeArchived,
            bool familiesWithCrediBalance,
            bool familiesWithDebitBalance,
            bool familiesWithZeroBalance) : this(excludeArchived, familiesWithCrediBalance, familiesWithDebitBalance)
        {
            FamiliesWithZeroBalance = familiesWithZeroBalance;
        }

        /// <summary>
        /// Returns an instance holding only the private constructor's defaults.
        /// </summary>
        public static ProviderCreditBalancesSettings Empty()
        {
            return new ProviderCreditBalancesSettings();
        }

        public string GuarantorFrom { get; set; }

        public string GuarantorTo { get; set; }

        public byte BillingTypeFrom { get; set; }

        public byte BillingTypeTo { get; set; }

        /// <summary>
        /// Get-only, so callers change the selection by editing the list's contents rather than
        /// replacing it.
        /// </summary>
        public List<string> Providers { get; }

        public bool IsAllProvidersSelected { get; set; }

        public bool ExcludeArchived { get; set; }

        public bool FamiliesWithCreditBalance { get; set; }

        public bool FamiliesWithChargeBalance { get; set; }

        public bool FamiliesWithZeroBalance { get; set; }

        public bool ShowInactive { get; set; }

        public bool CalculateByFamilyAccount { get; set; }        

        public static IProviderCreditBalancesSettings LoadFilter(IOptionsProviderService optionsProvider)
        {
            var settingsString = optionsProvider.GetOptionValue(OptionKey.ProviderCreditBalancesManagerFilter, string.Empty);
            try
            {
                var buffer = ByteHelper.Decompress(ByteHelper.ConvertBitString(settingsString));
                var serializer = new DataContractSerializer(typeof(ProviderCreditBalancesSettings));
                using (var stream = new MemoryStream(buffer, writable: false))
                {
                    // The as cast yields null if the stored data holds some other type.
                    return serializer.ReadObject(stream) as ProviderCreditBalancesSettings;
                }
            }
            catch
            {
                // Any exception, from hex parsing, decompression or deserialization, yields null
                // instead of propagating.
                return null;
            }
        }

        public static void SaveSettings(IProviderCreditBalancesSettings settings, IOptionsProviderService optionsProvider)
        {
            var serializer = new DataContractSerializer(typeof(ProviderCreditBalancesSettings));
            var memoryStream = new MemoryStream();
            serializer.WriteObject(memoryStream, settings);
            var byteArray = memoryStream.ToArray();
            var compressed = ByteHelper.Compress(byteArray);

            // BitConverter.ToString writes dash-separated hex pairs, so bytes 0x1F and 0x8B become
            // "1F-8B".
            optionsProvider.SetOptionValue(OptionKey.ProviderCreditBalancesManagerFilter, BitConverter.ToString(compressed));
        }
    }
}
