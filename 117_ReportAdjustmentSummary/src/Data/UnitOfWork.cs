/*
 * Opens a persistent unit of work on the supplied connection and registers a provider repository
 * on it as it is built.
 */
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Report.Common.Data;

namespace Report.AdjustmentSummary.Data
{
    public class UnitOfWork : PersistentUnitOfWork
    {
        public UnitOfWork(IConnection connection) : base(connection)
        {
            AddRepository(new ProviderRepository());
        }
    }
}
