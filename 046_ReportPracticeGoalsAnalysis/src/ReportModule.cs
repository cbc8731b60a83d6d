/*
 * Wires report generation. It binds a new connection, a UnitOfWork on it as IUnitOfWork, the
 * resolved INFOptionsProviderService as IOptionsProviderService, and the analyzer and daily
 * schedule services.
 */
using Rallato.Common;
using Rallato.Common.Repository;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.Common.Services;
using Report.PracticeGoalsAnalysis.Data;

namespace Report.PracticeGoalsAnalysis
{
    internal class ReportModule : NinjectModule
    {
        public override void Load()
        {
            // binding kernel
            Bind<Rallato.Persist.Common.IConnection>().ToConstant(Manager.GetNewConnection());
            // bind repository to UnitOfWork
            var unit = Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unit);
            // get Option Provider
            var service = Kernel.Get<INFOptionsProviderService>();
            Bind<IOptionsProviderService>().ToConstant(service);

            // Bound by type, not as constants, so Ninject builds each one on request and injects
            // the bindings above.
            Bind<IPracticeGoalsAnalyzerService>().To<PracticeGoalsAnalyzerService>();
            Bind<IDailyScheduleService>().To<DailyScheduleService>();
        }
    }
}
