/*
 * Binds the same connection and unit-of-work constants as the filter module, then maps the
 * report's goal analysis, daily schedule and date service interfaces to their implementations.
 */
using Rallato.Common.Repository;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.Common.Services;
using Report.ScheduledProductionForecast.Data;

namespace Report.ScheduledProductionForecast
{
    public class ReportModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<Rallato.Persist.Common.IConnection>().ToConstant(Manager.GetNewConnection());
            // Resolved after the connection binding, so a connection is available to it.
            var uow = this.Kernel.Get<UnitOfWork>();
            this.Bind<IUnitOfWork>().ToConstant(uow);

            //Report injections registration
            this.Bind<IPracticeGoalsAnalyzerService>().To<PracticeGoalsAnalyzerService>();
            this.Bind<IDailyScheduleService>().To<DailyScheduleService>();
            this.Bind<IDateService>().To<DateService>();
        }
    }
}
