/*
 * Registers the provider repository and a patient repository on one shared connection. The patient
 * repository builds Patient models from PatientRecallPersistent rows.
 */
using Rallato.Common.Repository;
using Rallato.POAssist.Repository;
using Report.Common.Data;
using Report.ContinuingCareStatistics.Models;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Report.ContinuingCareStatistics.Data
{
    public class UnitOfWork : PersistentUnitOfWork, IFilterUnitOfWork, IProviderRepositoryAware
    {
        /// <summary>
        /// Opens a fresh connection when none is injected.
        /// </summary>
        public UnitOfWork() : this(Manager.GetNewConnection()) { }

        public UnitOfWork(IConnection connection) : base(connection)
        {
            AddRepository(new ProviderRepository());
            // Every patient row read through this repository passes through the Patient(record)
            // constructor.
            AddRepository(new PersistentRepository<Patient, PatientRecallPersistent>(connection,
                    r => new Patient(r)));
        }

        /// <summary>
        /// Exposes the registered provider repository through the provider-aware interface.
        /// </summary>
        IRepository<Common.Models.Provider> IProviderRepositoryAware.Providers => GetRepository<Common.Models.Provider>();
    }
}
