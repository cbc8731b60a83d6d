/*
 * Ninject bindings for the filter screen: a new connection, one unit of work resolved and shared
 * as a constant, a theme service keyed from settings, and the practice service. The same theme
 * service instance answers both the generic and the non-generic theme interface.
 */
using Rallato.Common.Repository;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.AdjustmentSummary.Data;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.AdjustmentSummary.Models;

namespace Report.AdjustmentSummary
{
    internal class FilterModule : NinjectModule
    {
        public override void Load()
        {
            // data

            Bind<Rallato.Persist.Common.IConnection>().ToConstant(Manager.GetNewConnection());
            // The connection is bound first, so it is in place while the kernel resolves the unit
            // of work.
            var unitOfWork = Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unitOfWork);
            
            // services

            var themeService = Kernel.Get<FilterThemeService<ReportTheme>>(new Ninject.Parameters.ConstructorArgument("themeKey", Properties.Settings.Default.ThemeKey));
            Bind<IFilterThemeService>().ToConstant(themeService);
            Bind<IFilterThemeService<Rallato.Common.Interfaces.Settings.IThemeEngineTheme>>().ToConstant(themeService);
            Bind<IPracticeService>().To<PracticeService>();
        }
    }
}
