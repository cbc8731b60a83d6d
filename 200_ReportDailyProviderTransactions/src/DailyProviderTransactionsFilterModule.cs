/*
 * Registers what the daily provider transactions filter needs: one new database connection, one
 * unit of work shared under three interfaces, and one filter theme service shared under four
 * interfaces.
 */
using System.Windows;
using Ninject;
using Ninject.Modules;
using Ninject.Parameters;
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Data;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.DailyProviderTransactions.Data;
using Report.DailyProviderTransactions.Models;

namespace Report.DailyProviderTransactions
{
    class DailyProviderTransactionsFilterModule : NinjectModule
    {
        public override void Load()
        {
            // Data Context
            Bind<IConnection>().ToConstant<Connection>(Manager.GetNewConnection());
            
            // Resolving the unit of work after the connection binding lets any IConnection it
            // depends on come from that constant, and this one instance is reused below.
            UnitOfWork unitOfWork = this.Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant<UnitOfWork>(unitOfWork);
            Bind<IProviderRepositoryAware>().ToConstant<UnitOfWork>(unitOfWork);
            Bind<IBillingTypeRepositoryAware>().ToConstant<UnitOfWork>(unitOfWork);

            // Filter themes
            var settingsParam = new ConstructorArgument("themeKey", Properties.Settings.Default.ThemeKey);
            // The theme key is passed by parameter name from application settings.
            FilterThemeService<DailyProviderTransactionsReportTheme> themeService = this.Kernel.Get<FilterThemeService<DailyProviderTransactionsReportTheme>>(settingsParam);

            Bind<IFilterThemeService>().ToConstant<FilterThemeService<DailyProviderTransactionsReportTheme>>(themeService);
            Bind<IFilterThemeService<DailyProviderTransactionsReportTheme>>().ToConstant<FilterThemeService<DailyProviderTransactionsReportTheme>>(themeService);
            // Every theme binding returns one instance, so provider-aware and billing-type-aware
            // consumers share it.
            Bind<IFilterThemeService<IProvidersAwareTheme>>().ToConstant<FilterThemeService<DailyProviderTransactionsReportTheme>>(themeService);
            Bind<IFilterThemeService<IBillingTypesAwareTheme>>().ToConstant<FilterThemeService<DailyProviderTransactionsReportTheme>>(themeService);
        }
    }
}
