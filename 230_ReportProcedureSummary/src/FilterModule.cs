/*
 * Registers the report's dependency-injection bindings. A single persistence connection is created
 * when the module loads, one UnitOfWork instance is bound under three interfaces, and one filter
 * theme service, built with the configured theme key, is bound under four interfaces.
 */
using Ninject;
using Report.Common.Data;
using Report.Common.Services;
using Report.ProcedureSummary.Data;
using Report.ProcedureSummary.Models;

namespace Report.ProcedureSummary
{
    class FilterModule  : Ninject.Modules.NinjectModule
    {

        public override void Load()
        {
            Bind<Rallato.Persist.Common.IConnection>().ToConstant<Rallato.Persist.Core.Connection>(Rallato.Persist.Core.Manager.GetNewConnection());
             // Resolving here, inside Load, builds the instance immediately using only bindings
             // registered before this line.
             UnitOfWork theUnitOfWork = Kernel.Get<UnitOfWork>();
            Bind<Rallato.Common.Repository.IUnitOfWork>().ToConstant(theUnitOfWork);
            Bind<IProviderRepositoryAware>().ToConstant(theUnitOfWork);
            Bind<IBillingTypeRepositoryAware>().ToConstant(theUnitOfWork);
            // The argument is matched by parameter name, so it must equal the FilterThemeService
            // constructor's "themeKey" parameter.
            var themeKeyArg = new Ninject.Parameters.ConstructorArgument("themeKey", Properties.Settings.Default.ThemeKey);
            var filterThemeService = Kernel.Get<FilterThemeService<ReportTheme>>(themeKeyArg);
            // The same instance serves all four interfaces, so every consumer shares its state.
            Bind<Report.Common.Services.NonGeneric.IFilterThemeService>().ToConstant(filterThemeService);
            Bind<IFilterThemeService<ReportTheme>>().ToConstant(filterThemeService);
            Bind<IFilterThemeService<IBillingTypesAwareTheme>>().ToConstant(filterThemeService);
            Bind<IFilterThemeService<ISelectPaymentsDateAwareTheme>>().ToConstant(filterThemeService);
            Bind<IPracticeService>().To<Report.Common.Services.PracticeService>();
            
        }
    }
}
