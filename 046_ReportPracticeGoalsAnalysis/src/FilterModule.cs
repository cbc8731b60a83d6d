/*
 * Wires the filter screen. It creates one connection, one UnitOfWork on it exposed as IUnitOfWork
 * and IProviderRepositoryAware, and one ReportTheme theme service built with the ThemeKey setting.
 * The connection must be bound before Kernel.Get<UnitOfWork>, because that call resolves at once
 * and injects it.
 */
using Rallato.Common.Repository;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Parameters;
using Report.Common.Data;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.PracticeGoalsAnalysis.Data;
using Report.PracticeGoalsAnalysis.Properties;
using IFilterThemeService = Report.Common.Services.NonGeneric.IFilterThemeService;

namespace Report.PracticeGoalsAnalysis
{
    internal class FilterModule : Ninject.Modules.NinjectModule
    {
        public override void Load()
        {
            // binding kernel
            Bind<Rallato.Persist.Common.IConnection>().ToConstant(Manager.GetNewConnection());
            var unit = Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unit);
            Bind<IProviderRepositoryAware>().ToConstant(unit);
            var themeOptions = new ConstructorArgument("themeKey", Settings.Default.ThemeKey);
            // The service is resolved once and bound as a constant to five interfaces, so every
            // consumer of any of them shares this instance.
            var svc = Kernel.Get<FilterThemeService<Models.ReportTheme>>(themeOptions);
            Bind<IFilterThemeService>().ToConstant(svc);
            Bind<IFilterThemeService<Rallato.Common.Interfaces.Settings.IThemeEngineTheme>>().ToConstant(svc);
            Bind<IFilterThemeService<Models.IReportTheme>>().ToConstant(svc);
            Bind<IFilterThemeService<IProvidersAwareTheme>>().ToConstant(svc);
            Bind<IFilterThemeService<ITransactionsByAwareTheme>>().ToConstant(svc);
        }
    }
}
