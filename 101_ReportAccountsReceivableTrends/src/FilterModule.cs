/*
 * Sets up the dependencies used while the filter settings are edited. A new connection is bound
 * first, and the unit of work resolved after it is bound as a single shared instance. One theme
 * service, built with the theme key from settings, is bound under three interfaces so every
 * consumer gets the same object.
 */
using Ninject;
using Ninject.Modules;
using Ninject.Parameters;
using Report.Common.Services;

namespace Report.AccountsReceivableTrends
{
    public class FilterModule : NinjectModule
    {
        public override void Load()
        {
            Bind<Rallato.Persist.Common.IConnection>().ToConstant(Rallato.Persist.Core.Manager.GetNewConnection());
            // Resolved only after the connection binding is added, so that binding is in place
            // when the unit of work is built.
            var unitOfWork = Kernel.Get<Data.UnitOfWork>();
            Bind<Rallato.Common.Repository.IUnitOfWork>().ToConstant(unitOfWork);
            var themeService = Kernel.Get<FilterThemeService<Models.ReportTheme>>(new ConstructorArgument("themeKey", Properties.Settings.Default.ThemeKey));
            Bind<Common.Services.NonGeneric.IFilterThemeService>().ToConstant(themeService);
            Bind<IFilterThemeService<Rallato.Common.Interfaces.Settings.IThemeEngineTheme>>().ToConstant(themeService);
            Bind<IFilterThemeService<Models.ReportTheme>>().ToConstant(themeService);
            Bind<IDateService>().To<Common.Services.DateService>();
        }
    }
}
