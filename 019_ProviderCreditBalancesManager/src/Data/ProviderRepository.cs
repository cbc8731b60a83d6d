using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep.Practice;
using ProviderCreditBalancesManager.Models;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using RallatoSysCache = Rallato.POAssist.RallatoSysCache;

namespace ProviderCreditBalancesManager.Data
{
    /// <summary>
    /// Repository class for Provider entities retrieved from the IProviders interface a Provider record has string IDs in this dataset; therefore, this implementation differs from PersistenceBaseRepository
    /// </summary>
    public class ProviderRepository : RepositoryBase<Provider>
    {
        /// <summary>
        /// Loads all the providers in the system
        /// </summary>
        /// <returns>All providers from the system</returns>
        public override IEnumerable<Provider> LoadAll()
        {
            // Only providers typed as first or second dentist are listed, taken from the in-memory
            // user cache, not from the database.
            var cachedInfos = RallatoSysCache.Users.All.Where(p => p.Type == Rallato.Common.Progress.EProviderType.PrimaryProvider || p.Type == Rallato.Common.Progress.EProviderType.SecondaryProvider);
            foreach (var userInfo in cachedInfos)
            {
                // Cached users that do not wrap a ProviderRecord are skipped without notice.
                var persistent = userInfo as IPersistentWrapper<ProviderRecord>;
                if (persistent != null)
                {
                    // The ID passed in carries the inactive flag, so inactive providers get a
                    // distinct ID value.
                    yield return new Provider(persistent.GetPersistent(), userInfo.ProviderIdWithInactiveFlagged);
                }
            }

            yield break;
        }

        public override Provider LoadByID(int id)
        {
            // Provider IDs are strings, so use the string overload instead.
            throw new NotSupportedException("Provider record has string ID.");
        }

        /// <summary>
        /// Loads the provider with the given string ID
        /// </summary>
        /// <param name="id">ID of the provider to load</param>
        /// <returns>The Provider with the given ID</returns>
        public virtual Provider LoadByID(string id)
        {
            // Enumerates the whole provider cache on each call. Returns null when no ID matches.
            return LoadAll().FirstOrDefault(p => p.Id == id);
        }
    }
}
