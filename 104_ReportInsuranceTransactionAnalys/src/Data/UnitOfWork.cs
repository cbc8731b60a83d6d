/*
 * Unit of work for this report over one connection. The constructor registers a ProviderRepository
 * and a repository that turns TransactionPersistent rows into Transaction objects. The properties
 * expose providers, billing types and insurance carriers through the interfaces the shared filter
 * code uses, and the parameterless constructor opens a new connection through Manager.
 */
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist.Repository;
using Report.Common.Data;
using Report.Common.Models;
using Report.InsuranceTransactionAnalysis.Models;
using InsuranceCarrier = Report.Common.Data.InsuranceCarrier;

namespace Report.InsuranceTransactionAnalysis.Data
{
    internal sealed class UnitOfWork : PersistentUnitOfWork, IFilterUnitOfWork, IProviderRepositoryAware, IBillingTypeRepositoryAware, IInsuranceCarrierRepositoryAware
    {
        public UnitOfWork()
            : this(Manager.GetNewConnection())
        {
        }

        public UnitOfWork(IConnection connection) : base(connection)
        {
            AddRepository(new ProviderRepository());
            AddRepository(new PersistentRepository<Transaction, TransactionPersistent>(connection, p => new Transaction(p)));
        }

        public ProviderRepository Providers
        {
            // The as-cast returns null if the repository found for Provider is not a
            // ProviderRepository.
            get { return GetRepository<Provider>() as ProviderRepository; }
        }

        public IRepository<BillingType> BillingTypes
        {
            get { return GetRepository<BillingType>(); }
        }

        IRepository<Provider> IProviderRepositoryAware.Providers
        {
            get { return Providers; }
        }

        IRepository<BillingType> IBillingTypeRepositoryAware.BillingTypes
        {
            get { return BillingTypes; }
        }

        /// <summary>
        /// Billing types and carriers are only looked up through GetRepository; the constructor
        /// adds just the two repositories above.
        /// </summary>
        IRepository<InsuranceCarrier> IInsuranceCarrierRepositoryAware.InsuranceCarriers
        {
            get { return GetRepository<InsuranceCarrier>(); }
        }
    }
}
