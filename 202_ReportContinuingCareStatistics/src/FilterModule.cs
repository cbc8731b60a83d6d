/*
 * Ninject module used when the filter screen is shown. It binds one connection, one unit of work
 * and one theme service as constants, so every consumer shares the same instances.
 */
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.ContinuingCareStatistics.Models;
using Report.ContinuingCareStatistics.Properties;
using Rallato.Persist.Common;
using Report.ContinuingCareStatistics.Data;
using Rallato.Common.Repository;
using Ninject.Parameters;
using Report.Common.Data;

namespace Report.ContinuingCareStatistics
{
    class FilterModule : NinjectModule
    {
        /// <summary>
        /// Loads the module into the kernel.
        /// </summary>
        public override void Load()
        {
            Bind<IConnection>().ToConstant(Manager.GetNewConnection());
            // Resolved after the connection binding, so the UnitOfWork(IConnection) constructor
            // receives the bound connection.
            UnitOfWork unitOfWork = Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unitOfWork);
            // The same unit-of-work object also serves as IProviderRepositoryAware.
            Bind<IProviderRepositoryAware>().ToConstant(unitOfWork);

            ConstructorArgument themeKeyArgument =
                    new ConstructorArgument("themeKey", Settings.Default.ThemeKey);
            // The theme key from application settings is passed as the constructor's "themeKey"
            // argument.
            FilterThemeService<ReportTheme> themeService = Kernel.Get<FilterThemeService<ReportTheme>>(themeKeyArgument);
            Bind<IFilterThemeService>().ToConstant(themeService);
            // A single service instance backs both the generic and the non-generic interface.
            Bind<IFilterThemeService<ReportTheme>>().ToConstant(themeService);
        }
    }
}
