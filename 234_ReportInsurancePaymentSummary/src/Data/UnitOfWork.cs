/*
 * Unit of work for this report. It opens or takes a connection and registers the provider
 * repository and a repository that turns each InsurancePaymentPersistent row into a Transaction.
 * It exposes provider, billing type and carrier lookups through the filter interfaces.
 */
using Rallato.Common.Repository;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Data;
using Report.Common.Models;
using Report.InsurancePaymentSummary.Models;
using InsuranceCarrier = Report.Common.Data.InsuranceCarrier;

namespace Report.InsurancePaymentSummary.Data
{
    internal sealed class UnitOfWork : PersistentUnitOfWork, IFilterUnitOfWork, IProviderRepositoryAware, IBillingTypeRepositoryAware, IInsuranceCarrierRepositoryAware
    {
        /// <summary>
        /// With no argument, a new connection is requested from Manager.
        /// </summary>
        public UnitOfWork() : this(Manager.GetNewConnection())
        {
        }

        public UnitOfWork(IConnection connection) : base(connection)
        {
            AddRepository(new ProviderRepository());
            AddRepository(new PersistentRepository<Transaction, InsurancePaymentPersistent>(connection, p => new Transaction(p)));
        }

        IRepository<Provider> IProviderRepositoryAware.Providers => GetRepository<Provider>();
        IRepository<BillingType> IBillingTypeRepositoryAware.BillingTypes => GetRepository<BillingType>();
        IRepository<InsuranceCarrier> IInsuranceCarrierRepositoryAware.InsuranceCarriers => GetRepository<InsuranceCarrier>();
    }
}
