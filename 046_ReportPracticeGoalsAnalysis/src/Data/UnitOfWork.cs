/*
 * Registers the provider, transaction and week-schedule repositories on one connection, and each
 * lambda wraps a persistent row in its model. The parameterless constructor asks Manager for a new
 * connection.
 */
using Rallato.Common.Repository;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Data;
using Report.Common.Models;
using Report.PracticeGoalsAnalysis.Models;

namespace Report.PracticeGoalsAnalysis.Data
{
    internal sealed class UnitOfWork : PersistentUnitOfWork, IFilterUnitOfWork, IProviderRepositoryAware
    {
        public UnitOfWork() : this(Manager.GetNewConnection()) { }
        public UnitOfWork(IConnection connection) : base(connection)
        {
            AddRepository(new ProviderRepository());
            AddRepository(new PersistentRepository<Transaction, TransactionPersistent>(connection, p => new Transaction(p)));
            AddRepository(new PersistentRepository<WeekSchedule, SchedulePersistent>(connection, p => new WeekSchedule(p)));
        }

        /// <summary>
        /// This explicit member is reachable only through the interface and returns the
        /// ProviderRepository added above.
        /// </summary>
        IRepository<Provider> IProviderRepositoryAware.Providers => GetRepository<Provider>();
    }
}
