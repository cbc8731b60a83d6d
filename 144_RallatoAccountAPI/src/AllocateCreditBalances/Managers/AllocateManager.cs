/*
 * Helps the credit-balance allocation screens. Two static methods work out how much can be offset
 * between credit and debit balances. A per-instance cache hands out provider records by ID. A
 * picker dialog returns the provider ID of a chosen user.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Rallato.AccountAPI.AllocateCreditBalances.Interfaces;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.Shared.Forms.SelectProvider;
using Rallato.PORep.Practice;

namespace Rallato.AccountAPI.AllocateCreditBalances.Managers
{
    public class AllocateManager
    {
        /// <summary>
        /// Grows only through GetProviderById and is never cleared, so each manager instance keeps
        /// its records for its whole lifetime.
        /// </summary>
        private readonly List<ProviderRecord> _providerRecords;

        public AllocateManager()
        {
            _providerRecords = new List<ProviderRecord>();
        }

        /// <summary>
        /// Returns the smaller of the total positive balance and the absolute total of the rest.
        /// For balances 50, 30 and -20, the totals are 80 and 20, so the result is 20. Zero
        /// balances fall into the negative branch, where they add nothing. An empty list yields 0.
        /// </summary>
        public static decimal GetAllocateBalanceValue(List<IFillListView> credidBalList)
        {
            decimal positiveBalTotal = 0;
            decimal negativeBalTotal = 0;
            foreach (var t in credidBalList)
            {
                if (t.Balance > 0)
                {
                    positiveBalTotal += t.Balance;
                }
                else
                {
                    negativeBalTotal += t.Balance;
                }
            }

            // base to allocate by lowest value of pos & neg balances
            negativeBalTotal = Math.Abs(negativeBalTotal);
            var result = positiveBalTotal;
            if (negativeBalTotal < positiveBalTotal)
            {
                result = negativeBalTotal;
            }

            return result;
        }

        /// <summary>
        /// Works the same way as GetAllocateBalanceValue but sums GuarEst instead of Balance. For
        /// estimates 10 and -25, the result is 10.
        /// </summary>
        public static decimal GetAllocateGuarEstValue(List<IFillListView> credidBalList)
        {
            decimal positiveBalTotal = 0;
            decimal negativeBalTotal = 0;
            foreach (var t in credidBalList)
            {
                if (t.GuarEst > 0)
                {
                    positiveBalTotal += t.GuarEst;
                }
                else
                {
                    negativeBalTotal += t.GuarEst;
                }
            }

            negativeBalTotal = Math.Abs(negativeBalTotal);
            var result = positiveBalTotal;
            if (negativeBalTotal < positiveBalTotal)
            {
                result = negativeBalTotal;
            }

            return result;
        }

        public ProviderRecord GetProviderById(string providerId)
        {
            ProviderRecord providerRecord = null;
            // The loop does not stop at the first match, so if the cache held duplicates the last
            // one would win. The comparison is case-sensitive under the current culture.
            foreach (var t in _providerRecords)
            {
                if (string.Compare(t.ProviderId, providerId, false, CultureInfo.CurrentCulture) == 0)
                {
                    providerRecord = t;
                }
            }

            if (providerRecord == null)
            {
                providerRecord = new ProviderRecord(providerId);
                // A record whose ProviderId is empty is not cached, so every lookup with an empty
                // ID builds a new record.
                if (providerRecord.ProviderId.Length > 0)
                {
                    _providerRecords.Add(providerRecord);
                }
            }

            return providerRecord;
        }

        public string SelectProvider()
        {
            var selectProvider = SelectProviderStaffForm.Launch(EUserFilter.PrimaryAndSecondary, false, null, false);
            if (!string.IsNullOrWhiteSpace(selectProvider))
            {
                // The picker returns a user identifier, and the user cache maps it to that user's
                // provider ID. An empty or blank selection returns string.Empty.
                return RallatoSysCache.Users.FindById(selectProvider).ProviderId;
            }

            return string.Empty;
        }
    }
}
