/*
 * Sets up the Ninject bindings for the report's filter side. A new database connection and a unit
 * of work are bound as constants. Then a single theme service, built with the theme key from
 * settings, is bound under three interfaces.
 */
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Ninject.Parameters;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.ScheduledProductionForecast.Data;
using Report.ScheduledProductionForecast.Properties;
using Report.ScheduledProductionForecast.Models;
using IUnitOfWork = Rallato.Common.Repository.IUnitOfWork;

namespace Report.ScheduledProductionForecast
{
    public class FilterModule : NinjectModule
    {
        public override void Load()
        {
            this.Bind<Rallato.Persist.Common.IConnection>().ToConstant(Manager.GetNewConnection());
            // The connection is bound before the unit of work is resolved, so the kernel can
            // supply it.
            var uow = this.Kernel.Get<UnitOfWork>();
            this.Bind<IUnitOfWork>().ToConstant(uow);

            //Filter injections registration
            var validFilterThemeService = this.Kernel.Get<FilterThemeService<ReportTheme>>(new ConstructorArgument("themeKey", Settings.Default.ThemeKey));
            // All three theme interfaces resolve to this one instance.
            this.Bind<IFilterThemeService>().ToConstant(validFilterThemeService);
            this.Bind<IFilterThemeService<Rallato.Common.Interfaces.Settings.IThemeEngineTheme>>().ToConstant(validFilterThemeService);
            this.Bind<IFilterThemeService<ReportTheme>>().ToConstant(validFilterThemeService);
        }
    }
}
