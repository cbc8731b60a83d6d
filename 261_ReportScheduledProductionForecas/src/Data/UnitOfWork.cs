using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist.Repository;

using Persistence = Report.ScheduledProductionForecast.Data;

namespace Report.ScheduledProductionForecast.Data
{
    /// <summary>
    /// Unit of work to be used on a given thread.
    /// </summary>
    public sealed class UnitOfWork : PersistentUnitOfWork
    {
        #region Constructors

        /// <summary>
        /// Sets up a unit of work with a default connection.
        /// </summary>
        public UnitOfWork() : this(Manager.GetNewConnection())
        {
        }

        /// <summary>
        /// Sets up a unit of work with a connection.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        public UnitOfWork(IConnection connection) : base(connection)
        {
            // Both repositories are registered on the unit of work's connection setup, so they are
            // available before any query runs.
            AddRepository(new Report.Common.Data.ProviderRepository());

            // Each row from the schedule query is wrapped in a WeekSchedule, so the repository
            // yields weekly schedules filtered by the provider schedules filter key.
            AddRepository(new Rallato.POAssist.Repository.PersistentRepository<Common.Models.WeekSchedule, Persistence.SchedulePersistent>(connection,
                p => new Common.Models.WeekSchedule(p)));
        }

        #endregion
    }
}
