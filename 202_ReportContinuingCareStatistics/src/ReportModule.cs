/*
 * Ninject module passed to report generation from saved settings. It binds only one connection and
 * a unit of work built on it, with no theme service.
 */
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Rallato.Persist.Common;
using Report.ContinuingCareStatistics.Data;
using Rallato.Common.Repository;

namespace Report.ContinuingCareStatistics
{
    class ReportModule : NinjectModule
    {
        /// <summary>
        /// Loads the module into the kernel.
        /// </summary>
        public override void Load()
        {
            Bind<IConnection>().ToConstant(Manager.GetNewConnection());
            UnitOfWork unitOfWork = Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unitOfWork);
        }
    }
}
