/*
 * Registers shared report services with Ninject. The connection, unit of work and filter theme
 * service are each created once during Load and bound as constants, so every consumer receives the
 * same instance.
 */
namespace Report.NewPatientSummary
{
    using Ninject;
    using Ninject.Modules;
    using Ninject.Parameters;
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;
    using Report.Common.Data;
    using Report.Common.Services;
    using Report.Common.Services.NonGeneric;
    using Report.NewPatientSummary.Data;
    using Report.NewPatientSummary.Models;
    using Rallato.Common.Repository;
    using Rallato.Common.Interfaces.Settings;

    internal class FilterModule : NinjectModule
    {
        public override void Load()
        {
            // Bound before the unit of work is resolved, so any IConnection the kernel supplies to
            // it is this one.
            this.Bind<IConnection>().ToConstant(Manager.GetNewConnection());
            var unitOfWork = this.Kernel.Get<UnitOfWork>();
            this.Bind<IUnitOfWork>().ToConstant(unitOfWork);
            this.Bind<IProviderRepositoryAware>().ToConstant(unitOfWork);
            this.Bind<IBillingTypeRepositoryAware>().ToConstant(unitOfWork);
            // Ninject matches this argument by name, so the constructor parameter must be called
            // themeKey.
            var constructorArg = new ConstructorArgument("themeKey", Properties.Settings.Default.ThemeKey);
            var ftsset = this.Kernel.Get<FilterThemeService<ReportTheme>>(constructorArg);
            // One instance answers for this interface and the five generic interfaces below.
            this.Bind<IFilterThemeService>().ToConstant(ftsset);
            this.Bind<IFilterThemeService<IThemeEngineTheme>>().ToConstant(ftsset);
            this.Bind<IFilterThemeService<IReportTheme>>().ToConstant(ftsset);
            this.Bind<IFilterThemeService<IProvidersAwareTheme>>().ToConstant(ftsset);
            this.Bind<IFilterThemeService<IBillingTypesAwareTheme>>().ToConstant(ftsset);
            this.Bind<IFilterThemeService<ISelectPaymentsDateAwareTheme>>().ToConstant(ftsset);
        }
    }
}
