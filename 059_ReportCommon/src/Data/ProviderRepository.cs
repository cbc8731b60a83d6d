using System.Collections.Generic;
using System.Linq;
using RallatoSysCache = Rallato.POAssist.RallatoSysCache;
using Rallato.POAssist.Repository;
using Report.Common.Models;

namespace Report.Common.Data
{
    /// <summary>
    /// The practice's providers (primary and secondary), taken from the users cache rather than the database.
    /// </summary>
    public class ProviderRepository : RepositoryBase<Provider>
    {
        public override IEnumerable<Provider> LoadAll()
        {
            return RallatoSysCache.Users.All
                .Where(u => u.Type == Rallato.Common.Progress.EProviderType.PrimaryProvider || u.Type == Rallato.Common.Progress.EProviderType.SecondaryProvider)
                .Select(u => new Provider(u))
                .ToList();
        }

        public override Provider LoadByID(params object[] compositeKey)
        {
            var id = compositeKey?.FirstOrDefault() as string;
            return LoadAll().FirstOrDefault(p => string.Equals(p.Id, id, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
