/*
 * Gives this report a unit of work; the parameterless constructor takes a new connection from the
 * persistence manager, and either constructor registers a provider repository.
 */
using Rallato.Persist.Common;
using Rallato.POAssist.Repository;
using Report.Common.Data;

namespace Report.AccountsReceivableTrends.Data
{
    public sealed class UnitOfWork : PersistentUnitOfWork
    {
        public UnitOfWork()
            : this(Rallato.Persist.Core.Manager.GetNewConnection())
        {
        }

        public UnitOfWork(IConnection connection)
            : base(connection)
        {
            AddRepository(new ProviderRepository());
        }
    }
}
