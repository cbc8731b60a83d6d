/*
 * Registers the services that the report's filter screen resolves through Ninject. It opens a new
 * connection and a unit of work, and binds each as a single constant instance. It then builds one
 * theme service, keyed by the ThemeKey setting, and binds that same instance under three
 * interfaces so that every consumer shares it.
 */
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.ReferralAnalysis.Data;
using Report.ReferralAnalysis.Models;

namespace Report.ReferralAnalysis
{
    public class FilterModule : NinjectModule
    {
        #region Public members
        public override void Load()
        {
            // IConnection is bound before UnitOfWork is resolved, so any IConnection dependency of
            // the unit of work receives this same connection.
            Bind<IConnection>().ToConstant<Connection>(Manager.GetNewConnection());
            var unitOfWork = Kernel.Get<UnitOfWork>();
            Bind<Rallato.Common.Repository.IUnitOfWork>().ToConstant<UnitOfWork>(unitOfWork);

            // Theme Service
            var themeKeyParam = new Ninject.Parameters.ConstructorArgument("themeKey", global::Report.ReferralAnalysis.Properties.Settings.Default.ThemeKey);
            // The theme key reaches the constructor as a named argument, "themeKey". Its value
            // comes from the user-scoped ThemeKey setting, whose default is empty.
            var themeService = Kernel.Get<FilterThemeService<ReportTheme>>(themeKeyParam);
            // Binding the already-built instance, rather than the type, keeps one shared theme
            // service behind the non-generic and both generic interfaces.
            Bind<IFilterThemeService>().ToConstant<FilterThemeService<ReportTheme>>(themeService);
            Bind<IFilterThemeService<Rallato.Common.Interfaces.Settings.IThemeEngineTheme>>().ToConstant<FilterThemeService<ReportTheme>>(themeService);
            Bind<IFilterThemeService<ReportTheme>>().ToConstant<FilterThemeService<ReportTheme>>(themeService);
        }
        #endregion
    }
}
