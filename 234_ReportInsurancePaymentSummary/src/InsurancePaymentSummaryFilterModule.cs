/*
 * Registers the services for one filter dialog: a new connection, one unit of work exposed under
 * its repository-aware interfaces, and one theme service exposed under the non-generic theme
 * interface and each generic theme interface. Load resolves instances from the kernel partway
 * through, so the bindings are added in order and each resolution sees only the bindings made
 * before it.
 */
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Ninject.Parameters;
using Report.Common.Data;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.InsurancePaymentSummary.Data;
using Report.InsurancePaymentSummary.Models;
using Report.InsurancePaymentSummary.Properties;

namespace Report.InsurancePaymentSummary
{
    /// <summary>
    /// InsurancePaymentSummary filter module.
    /// </summary>
    internal class InsurancePaymentSummaryFilterModule : NinjectModule
    {
        public override void Load()
        {
            // GetNewConnection is called once, when the module loads, so every consumer in this
            // kernel shares that one connection.
            this.Bind<IConnection>().ToConstant(Manager.GetNewConnection());
            // The unit of work is resolved here rather than bound by type, so the same instance
            // can be registered as a constant under several interfaces.
            var unitOfWork = Kernel.Get<UnitOfWork>();
            this.Bind<IUnitOfWork>().ToConstant(unitOfWork);

            // Interface bindings
            this.Bind<IProviderRepositoryAware>().ToConstant(unitOfWork);
            // The same unit of work also serves billing types and insurance carriers.
            this.Bind<IBillingTypeRepositoryAware>().ToConstant(unitOfWork);
            this.Bind<IInsuranceCarrierRepositoryAware>().ToConstant(unitOfWork);

            // Ninject applies a ConstructorArgument only when its name matches the constructor
            // parameter's name exactly.
            var themeKeyArg = new ConstructorArgument("themeKey", Settings.Default.ThemeKey);
            var themedFilterService = Kernel.Get<FilterThemeService<ReportTheme>>(themeKeyArg);
            this.Bind<IFilterThemeService>().ToConstant(themedFilterService);
            // Each generic theme interface resolves to this one instance, so all consumers share
            // its state.
            this.Bind<IFilterThemeService<IThemeEngineTheme>>().ToConstant(themedFilterService);
            this.Bind<IFilterThemeService<IReportTheme>>().ToConstant(themedFilterService);
            this.Bind<IFilterThemeService<IProvidersAwareTheme>>().ToConstant(themedFilterService);
            this.Bind<IFilterThemeService<IBillingTypesAwareTheme>>().ToConstant(themedFilterService);
            this.Bind<IFilterThemeService<IInsuranceCarrierAwareTheme>>().ToConstant(themedFilterService);
            this.Bind<IFilterThemeService<ISelectPaymentsDateAwareTheme>>().ToConstant(themedFilterService);
        }
    }
}
