/*
 * Registers the services report generation needs: a new connection, a unit of work, an options
 * provider, and the schedule and date services.
 */
namespace Report.ScheduleSummary
{
    using Rallato.Common;
    using Rallato.Common.Repository;
    using Rallato.OptionProvider.Services;
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;
    using Rallato.POAssist;
    using Ninject;
    using Ninject.Modules;
    using Report.Common.Services;
    using Report.ScheduleSummary.Data;

    public class ReportModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<IConnection>().ToConstant(Manager.GetNewConnection());
            var unitOfWork = this.Kernel.Get<UnitOfWork>();
            this.Bind<IUnitOfWork>().ToConstant(unitOfWork);
            // One instance of the concrete type, bound under IOptionsProviderService.
            var optionProvider = this.Kernel.Get<INFOptionsProviderService>();
            this.Bind<IOptionsProviderService>().ToConstant(optionProvider);
            // Type bindings, so Ninject builds a new instance per request under its default
            // transient scope.
            this.Bind<IDailyScheduleService>().To<DailyScheduleService>();

            this.Bind<IDateService>().To<DateService>();
        }
    }
}
