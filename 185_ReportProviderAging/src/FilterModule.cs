/*
 * Sets up the Ninject bindings for the filter step. It binds one new connection, then resolves a
 * UnitOfWork and binds that single instance as IUnitOfWork. Last, it builds one theme service for
 * the configured theme key.
 */
using Ninject.Modules;
using Ninject;
using Ninject.Parameters;
using Report.ProviderAging.Data;
using Rallato.Common.Repository;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.ProviderAging.Models;
using Report.ProviderAging.Properties;

namespace Report.ProviderAging
{
    internal class FilterModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IConnection>().ToConstant(Manager.GetNewConnection());
            var unitOfWork = Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unitOfWork);

            // Kernel.Get resolves right away inside Load, so the bindings above must already be in
            // place when this service is built.
            var themeService = Kernel.Get<FilterThemeService<ReportTheme>>(
                new ConstructorArgument("themeKey", Settings.Default.ThemeKey));

            // The same instance is bound under both interfaces, so generic and non-generic
            // consumers share one theme service and its state.
            Bind<IFilterThemeService>().ToConstant(themeService);
            Bind<IFilterThemeService<ReportTheme>>().ToConstant(themeService);
        }
    }
}
