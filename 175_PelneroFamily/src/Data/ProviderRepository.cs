using System.Linq;
using System.Collections.Generic;
using Rallato.POAssist;
using Rallato.POAssist.Repository;
using Rallato.Common.Progress;

namespace Pelnero.Family.Data
{
    public class ProviderRepository : RepositoryBase<Models.Provider>
    {
        #region Methods

        #region Public Methods

        ///<summary>
        ///<para>Loads all models</para>
        ///</summary>
        ///<returns>A collection of the specified models loaded from the data store</returns>
        ///<remarks>Exceptions must be handled by the user.</remarks>
        ///<exception cref="Exception">When overriden in derived classes, signifies that a database error occurred</exception>
        public override IEnumerable<Models.Provider> LoadAll()
        {
            // Only doctors and hygienists are returned, taken from the cache instead of the
            // database.
            var providers = RallatoSysCache.Users.All.Where(p => p.Type == EProviderType.PrimaryProvider || p.Type == EProviderType.SecondaryProvider);
            foreach (var provider in providers)
             {
                 var p = provider as Rallato.POAssist.Repository.IPersistentWrapper<Rallato.PORep.Practice.ProviderRecord>;
                 // Cache entries that do not wrap a ProviderRecord are skipped without an error.
                 if (p != null)
                 {
                     yield return new Models.Provider(p.GetPersistent(), provider.ProviderIdWithInactiveFlaggedAfter);
                 }
             }
        }

        /// <summary>
        /// Loads a specific Provider by an Id
        /// </summary>
        /// <param name="id">The Id of the Provider we wish to load</param>
        /// <returns>The desired provider</returns>
        public virtual Models.Provider LoadByID(string id)
        {
            // This re-enumerates the whole cache on each call and returns null when no Id matches.
            return LoadAll().FirstOrDefault(p => p.Id == id);
        } 
        #endregion

        #endregion Methods
    }
}
