using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

using Ninject;
using Ninject.Modules;
using Ninject.Parameters;

using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.PaymentSummary.Data;
using Report.PaymentSummary.Models;
using Report.PaymentSummary.Properties;

namespace Report.PaymentSummary
{
    /// <summary>
    /// Bindings for the filter panel: a database connection, a single unit of work and a single
    /// theme service.
    /// </summary>
    internal class FilterModule : NinjectModule
    {
        public override void Load()
        {
            // constant bindings
            Bind<IConnection>().ToConstant(Manager.GetNewConnection());

            // we create our own instance to make available to things created via the dependency injection
            var unitOfWork = this.Kernel.Get<UnitOfWork>();
            // The kernel builds the unit of work once and binds it as a constant, so every
            // injected consumer gets that same instance.
            this.Bind<IUnitOfWork>().ToConstant(unitOfWork);

            // The theme service is built with the theme key from application settings.
            var themeSupport = new ConstructorArgument("themeKey", Settings.Default.ThemeKey);
            var themeService = this.Kernel.Get<FilterThemeService<ReportTheme>>(themeSupport);

            // since we need these services in other layers we need to create bindings to the non-generic interface as well as the generic interface and provide the same instance for both
            Bind<IFilterThemeService>().ToConstant(themeService);
            Bind<IFilterThemeService<Rallato.Common.Interfaces.Settings.IThemeEngineTheme>>().ToConstant(themeService);

            // other bindings
            Bind<IPracticeService>().To<PracticeService>();
        }
    }
}
