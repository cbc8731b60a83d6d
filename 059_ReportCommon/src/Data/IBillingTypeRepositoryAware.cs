/*
 * Exposes a repository of BillingType items to code that needs them.
 */
using Rallato.Common.Repository;
using Report.Common.Models;


namespace Report.Common.Data
{
    public interface IBillingTypeRepositoryAware
    {
        IRepository<BillingType> BillingTypes { get; }
    }
}
