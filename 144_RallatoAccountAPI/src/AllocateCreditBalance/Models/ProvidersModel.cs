/*
 * Loads every provider-type resource record when constructed, then builds display strings (the
 * provider id, prefixed "<I>" when inactive) in the same order as the collection. Because of that
 * order, a position chosen in a list built from ProviderDisplayStrings can be passed straight to
 * GetProviderRecord. The constructor order matters: LoadProviders must set PracticeProviders
 * before GetProvidersDisplay sizes its array from the count. Calling LoadProviders again later
 * refreshes PracticeProviders but leaves ProviderDisplayStrings as it was. Lookups by provider id
 * scan the collection and stop at the first match.
 */
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Practice;
using Rallato.Persist;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.AccountAPI.AllocateCreditBalance.Models
{
    public class ProvidersModel : IProvidersModel
    {
        #region IProviderModel Members
        public EntityCollection<ProviderRecord> PracticeProviders { get; set; }
        public string[] ProviderDisplayStrings { get; set; }
        #endregion

        #region ProviderModelMembers
        public ProvidersModel()
        {
            LoadProviders();
            GetProvidersDisplay();
        }

        /// <summary>
        /// A load failure is only shown in a message box. PracticeProviders then keeps its previous
        /// value, or is empty on first construction.
        /// </summary>
        public void LoadProviders()
        {
            try
            {
                // The object returned by Manager.GetNewConnection is held only while the records
                // load and is disposed when the block exits, including when the load throws.
                using (Manager.GetNewConnection())
                {
                    PracticeProviders = ProviderRecord.LoadByType(EResourceType.Provider);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                PracticeProviders = PracticeProviders ?? EntityCollection<ProviderRecord>.EmptyCollection();
            }
        }

        private void GetProvidersDisplay()
        {
            int counter = 0;
            // The array length equals the collection count, so index i here is the same record as
            // PracticeProviders[i].
            ProviderDisplayStrings = new string[PracticeProviders.Count];
            foreach (ProviderRecord provider in PracticeProviders)
            {
                ProviderDisplayStrings[counter++] = GetProviderDisplay(provider);
            }
        }

        /// <summary>
        /// Returns an empty string when no provider id matches. The match uses string.Equals, so it
        /// is case-sensitive, and a null providerid throws before any comparison.
        /// </summary>
        public string GetProviderDisplayByProviderId(string providerid)
        {
            string returnvalue = "";
            foreach (ProviderRecord provider in PracticeProviders)
            {
                if (providerid.Equals(provider.ProviderId))
                {
                    returnvalue = GetProviderDisplay(provider);
                    break;
                }
            }
            return returnvalue;
        }

        private string GetProviderDisplay(ProviderRecord provider)
        {
            string isProviderInactive = provider.Inactive ? "<I>" : "";
            string providerDisplayString = isProviderInactive + provider.ProviderId;
            return providerDisplayString;
        }

        /// <summary>
        /// The index is a position in PracticeProviders, which is also the position of that
        /// provider's text in ProviderDisplayStrings.
        /// </summary>
        public ProviderRecord GetProviderRecord(int index)
        {
            return PracticeProviders[index];
        }

        public List<ProviderRecord> GetPracticeProviders()
        {
            // Returns a new list, so callers can add or remove entries without changing
            // PracticeProviders. The records themselves are shared.
            return new List<ProviderRecord>(PracticeProviders);
        }
        /// <summary>
        /// An id that matches no provider reports false, so an unknown provider is treated as
        /// active.
        /// </summary>
        public bool IsProviderInActive(string provid)
        {
            bool isinactive = false;
            foreach (ProviderRecord provider in this.PracticeProviders)
            {
                if (provider.ProviderId.Equals(provid))
                {
                    isinactive = provider.Inactive;
                    break;
                }
            }
            return isinactive;
        }

        #endregion
    }
}
