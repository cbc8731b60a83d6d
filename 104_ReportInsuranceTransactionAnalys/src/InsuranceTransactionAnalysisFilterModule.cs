/*
 * Prepares the report filter's Ninject kernel with one persistence connection, one unit of work
 * and one theme service, each resolved once and then bound as a constant so every consumer shares
 * the same instance. The connection is bound before the unit of work is resolved, so it is
 * available if that type depends on it.
 */
using System;
using Ninject;
using Ninject.Modules;
using Rallato.Common.Repository;
using Report.Common.Data;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.InsuranceTransactionAnalysis.Data;
using Report.InsuranceTransactionAnalysis.Models;

#pragma warning disable CS8618

namespace Report.InsuranceTransactionAnalysis
{
	/// <summary>
	/// Ninject Module class for the report filter.
	/// </summary>
	internal class InsuranceTransactionAnalysisFilterModule : NinjectModule
	{
		/// <summary>
		/// Loads dependency injection bindings for the report's filter control.
		/// </summary>
		public override void Load()
		{
			// The connection is created once when the module loads, and every IConnection request
			// in this kernel returns that object.
			Bind<Rallato.Persist.Common.IConnection>().ToConstant(Rallato.Persist.Core.Manager.GetNewConnection());
			
			// unit of work
			var unitOfWork = (Kernel ?? throw new InvalidOperationException()).Get<UnitOfWork>();
			// Binding one instance under each interface keeps repository-aware consumers on a
			// single unit of work instead of separate ones.
			Bind<IUnitOfWork>().ToConstant(unitOfWork);
			Bind<IProviderRepositoryAware>().ToConstant(unitOfWork);
			Bind<IBillingTypeRepositoryAware>().ToConstant(unitOfWork);
			Bind<IInsuranceCarrierRepositoryAware>().ToConstant(unitOfWork);

			// theme service
			var themeService = (Kernel ?? throw new InvalidOperationException()).Get<FilterThemeService<ReportTheme>>(
				new Ninject.Parameters.ConstructorArgument("themeKey",
					Properties.Settings.Default.ThemeKey));
			// The theme service is built with the theme key from settings; binding it under the
			// non-generic and every generic theme interface gives all of them the same object.
			Bind<IFilterThemeService>().ToConstant(themeService);
			Bind<IFilterThemeService<Rallato.Common.Interfaces.Settings.IThemeEngineTheme>>().ToConstant(themeService);
			Bind<IFilterThemeService<IReportTheme>>().ToConstant(themeService);
			Bind<IFilterThemeService<Common.Services.IProvidersAwareTheme>>().ToConstant(themeService);
			Bind<IFilterThemeService<Common.Services.IBillingTypesAwareTheme>>().ToConstant(themeService);
			Bind<IFilterThemeService<Common.Services.IInsuranceCarrierAwareTheme>>().ToConstant(themeService);
			Bind<IFilterThemeService<Common.Services.ISelectPaymentsDateAwareTheme>>().ToConstant(themeService);
		}
	}
}
