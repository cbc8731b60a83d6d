/*
 * Sets up data access for this report over a single connection: the parameterless constructor
 * opens a new one from Manager, and the other uses the one passed in. The connection is shared by
 * the registered repositories. The explicit interface properties look up registered repositories
 * by their model type.
 */
namespace Report.DailyProviderTransactions.Data
{
    using Rallato.Common.Repository;
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;
    using Rallato.POAssist.Repository;

    using Report.Common.Data;
    using Report.Common.Models;
    using Report.DailyProviderTransactions.Models;

    using Appointment = Report.DailyProviderTransactions.Models.Appointment;

    /// <summary>
    /// Unit of works that contains repositories stated in this module.
    /// </summary>
    internal sealed class UnitOfWork : PersistentUnitOfWork, IFilterUnitOfWork, IProviderRepositoryAware, IBillingTypeRepositoryAware
    {
        /// <inheritdoc />
        public UnitOfWork() : this(Manager.GetNewConnection())
        {
        }

        /// <inheritdoc />
        public UnitOfWork(IConnection connection) : base(connection)
        {
            AddRepository(new ProviderRepository());
            // Each AppointmentPersistent row, read with the resource query its
            // DynamicQueryStatement names, is wrapped by passing it to the Appointment
            // constructor.
            AddRepository(new PersistentRepository<Appointment, AppointmentPersistent>(connection, p => new Appointment(p)));
            // TransactionPersistent rows are wrapped the same way, through the Transaction
            // constructor.
            AddRepository(new PersistentRepository<Transaction, TransactionPersistent>(connection, p => new Transaction(p)));
        }

        /// <inheritdoc />
        IRepository<Provider> IProviderRepositoryAware.Providers => GetRepository<Provider>();

        /// <inheritdoc />
        IRepository<BillingType> IBillingTypeRepositoryAware.BillingTypes => GetRepository<BillingType>();
    }
}
