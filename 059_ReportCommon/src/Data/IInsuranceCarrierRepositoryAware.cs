/*
 * Exposes a repository of InsuranceCarrier items to code that needs them.
 */
using Rallato.Common.Repository;


namespace Report.Common.Data
{
    public interface IInsuranceCarrierRepositoryAware
    {
        IRepository<InsuranceCarrier> InsuranceCarriers { get; }
    }
}
