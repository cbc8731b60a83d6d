/*
 * Exposes a repository of Provider items to code that needs them.
 */
using Rallato.Common.Repository;
using Report.Common.Models;


namespace Report.Common.Data
{
    public interface IProviderRepositoryAware
    {
        IRepository<Provider> Providers { get; }
    }
}
