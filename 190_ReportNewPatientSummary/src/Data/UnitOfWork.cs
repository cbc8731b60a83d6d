using Rallato.Common.Repository;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Data;
using Report.NewPatientSummary.Data;

namespace Report.NewPatientSummary.Data
{
    /// <summary>
    /// Report data unit of work class
    /// </summary>
    public sealed class UnitOfWork : PersistentUnitOfWork, IFilterUnitOfWork, 
        IProviderRepositoryAware, IBillingTypeRepositoryAware
    {
        #region Constructors

        /// <summary>
        /// Default constructor. Uses a new connection from connection pool
        /// </summary>
        public UnitOfWork() : this(Manager.GetNewConnection())
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="UnitOfWork"/> class.
        /// </summary>
        /// <param name="connection">A connection to use for database access</param>
        public UnitOfWork(IConnection connection) : base(connection)
        {
            // Providers and the report repository are registered here; BillingTypes is read back
            // through GetRepository, but no billing type repository is added in this constructor.
            AddRepository(new ProviderRepository());
            // The report repository shares this unit of work's connection, so they use one
            // connection.
            AddRepository(new NewPatientSummaryRepository(Connection));
        }

        #endregion

        #region Providers
        IRepository<Report.Common.Models.Provider> IProviderRepositoryAware.Providers => GetRepository<Report.Common.Models.Provider>();
        IRepository<Report.Common.Models.BillingType> IBillingTypeRepositoryAware.BillingTypes => GetRepository<Report.Common.Models.BillingType>();
        #endregion
    }
}
