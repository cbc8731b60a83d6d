/*
 * Registers what the report's filter step needs in a Ninject kernel: a new connection, a unit of
 * work and one theme service built with the configured theme key.
 */
namespace Report.ScheduleSummary
{
    using Rallato.Common.Interfaces.Settings;
    using Rallato.Common.Repository;
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;
    using Ninject;
    using Ninject.Modules;
    using Ninject.Parameters;
    using Report.Common.Services;
    using Report.Common.Services.NonGeneric;
    using Report.ScheduleSummary.Data;
    using Report.ScheduleSummary.Models;
    using Report.ScheduleSummary.Properties;

    public class FilterModule : NinjectModule
    {
        public override void Load()
        {
            // Bound first so that objects the kernel builds below that take an IConnection get
            // this one.
            this.Bind<IConnection>().ToConstant(Manager.GetNewConnection());
            var unitOfWork = this.Kernel.Get<UnitOfWork>();
            this.Bind<IUnitOfWork>().ToConstant(unitOfWork);
            // Ninject matches this argument to the constructor parameter by name.
            var themeArg = new ConstructorArgument("themeKey", Settings.Default.ThemeKey);
            var themeService = this.Kernel.Get<FilterThemeService<ReportTheme>>(themeArg);
            // The same instance serves all three interfaces.
            this.Bind<IFilterThemeService>().ToConstant(themeService);
            this.Bind<IFilterThemeService<IThemeEngineTheme>>().ToConstant(themeService);
            this.Bind<IFilterThemeService<ReportTheme>>().ToConstant(themeService);
        }
    }
}
