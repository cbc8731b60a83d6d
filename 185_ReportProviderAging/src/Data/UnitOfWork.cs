/*
 * Bundles the provider, transaction and last-payment repositories over one database connection,
 * which is either supplied or newly opened by the parameterless constructor.
 */
using Rallato.Common.Progress;
using Rallato.POAssist.Repository;
using Report.Common.Data;
using Report.Common.Models;
using Report.ProviderAging.Models;

namespace Report.ProviderAging.Data
{
    public sealed class UnitOfWork : PersistentUnitOfWork
    {
        public UnitOfWork() : this(Rallato.Persist.Core.Manager.GetNewConnection())
        {
        }
        public UnitOfWork(Rallato.Persist.Common.IConnection connection) : base(connection)
        {
            AddRepository(new ProviderRepository());
            // The transaction and payment repositories share this connection; ProviderRepository
            // takes none.
            AddRepository(new TransactionRepository(connection));
            AddRepository(new PersistentRepository<LastPaymentsInfo, LastPaymentsInfoPersistent>(connection, p => new LastPaymentsInfo(p)));
        }
    }
}
