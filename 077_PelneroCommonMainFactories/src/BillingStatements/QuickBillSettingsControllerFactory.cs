/*
 * Builds a QuickBillSettingsController for a given settings control and Worldpay control.
 * Configure registers Ninject bindings for the DAOs, settings services, permissions, message
 * presenter and command factory the settings screen uses. Make prepares the factory and resolves
 * six of those services from the kernel. It passes them, with the two caller-supplied controls,
 * into a QuickBillSettingsUseCase, and the controller wraps that use case. The controls are taken
 * from the caller rather than resolved.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.Settings;
	using Pelnero.Common.DataAccess;
	using Pelnero.Common.Main.Factories.Bindings;
	using Rallato.Common.Mvvm;
	using Pelnero.Common.Services;
	using Pelnero.DataAccess.Faircom;
	using Pelnero.DorroRix.DataAccess;
	using Pelnero.DorroRix.DataAccess.Worldpay;
	using Rallato.Common.QuickBill;
	using Rallato.Common.Security;
	using Rallato.OptionProvider.Services;
	using Rallato.PaymentSettings.UI;
	using Rallato.Shared.Legacy;
	using Rallato.WorldpaySettings;
	using Brivino.Core;
	using Brivino.Core.Ui.Wpf;
	using Brivino.Gui.Mvvm;
	using Brivino.Pos.Core.FeatureFlipper;
	using Brivino.Pos.Core.Settings;
	using Brivino.Pos.Worldpay.Core.Settings;
    using Brivino.TriPos.Api;
	using Ninject;

	/// <summary>
	/// Creation factory for QuickBillSettingsController.
	/// </summary>
	public class QuickBillSettingsControllerFactory
		: NinjectFactory<QuickBillSettingsController>, IFactory<QuickBillSettingsController>, IQuickBillSettingsControllerFactory
	{
		/// <inheritdoc />
		protected override void Configure()
		{
			Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
			Kernel.Bind<Pelnero.BillingStatements.Entities.Daos.IQuickBillAccountSettingsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillAccountSettingsDao>();
			Kernel.Bind<IQuickBillStatementColorsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillStatementColorsDao>();
			Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
			Kernel.Load(new OptionsDaoBindings());
			Kernel.Bind<Pelnero.DorroRix.DataAccess.IPowerpayLeSettingsLocator>().To<WorldpaySettingsLocator>();
			// One locator class serves both settings-locator interfaces. With no scope given,
			// Ninject creates a separate instance for each resolve.
			Kernel.Bind<ISettingsLocator>().To<WorldpaySettingsLocator>();
			Kernel.Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
			Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
			Kernel.Bind<IGlobalSettingsService>().To<GlobalSettingsService>();
			// Rebind clears any earlier binding of this interface before adding this one, so the
			// kernel resolves a single binding instead of an ambiguous pair.
			Kernel.Rebind<Pelnero.DorroRix.DataAccess.IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
			Kernel.Bind<IGlobalSettingsDao>().To<GlobalSettingsDao>();
			Kernel.Bind<IPracticeSettingsDao>().To<PracticeSettingsDao>();
			Kernel.Bind<IPowerPayLeSettingsDao>().To<PowerPayLeSettingsDao>();
            Kernel.Bind<IValidateTriPosService>().To<ValidateTriPosService>();
            Kernel.Bind<ITriPosService>().To<TriPosService>();
			// Two interfaces named IQuickBillSettingsService live in different namespaces. Full
			// names keep the bindings apart, and Make resolves both.
			Kernel.Bind<Pelnero.BillingStatements.Settings.IQuickBillSettingsService>().To<Pelnero.BillingStatements.DataAccess.QuickBillSettingsService>();
			Kernel.Bind<Rallato.Common.QuickBill.IQuickBillSettingsService>().To<Rallato.OptionProvider.Services.QuickBillSettingsService>();
			Kernel.Bind<IQuickBillSettingsUserControl>().To<QuickBillSettingsUserControl>();
			Kernel.Bind<IWorldpaySettingsUserControl>().To<WorldpayMerchantCredentialsUserControl>();
			Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
			Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
		}

		/// <inheritdoc />
		public QuickBillSettingsController Make(IQuickBillSettingsUserControl control, IWorldpaySettingsUserControl worldpayUserControl)
		{
			// Called before any Kernel.Get below, so the base factory is prepared before services
			// are resolved.
			this.PrepareFactory();
			var statementColorsDao = this.Kernel.Get<IQuickBillStatementColorsDao>();
			var quickBillSettingsService = this.Kernel.Get<Pelnero.BillingStatements.Settings.IQuickBillSettingsService>();
			var permissionsUseCase = this.Kernel.Get<IPermissionsUseCase>();
			var messagePresenter = this.Kernel.Get<IMessagePresenter>();
			var commandFactory = this.Kernel.Get<ICommandFactory>();
			var quickBillSettingsSystemService = this.Kernel.Get<Rallato.Common.QuickBill.IQuickBillSettingsService>();
			var useCase = new QuickBillSettingsUseCase(
				control, worldpayUserControl, statementColorsDao, quickBillSettingsService, permissionsUseCase, quickBillSettingsSystemService, messagePresenter, commandFactory
			);
			// The same permissions use case instance goes to both the use case and the controller,
			// so both check permissions through one object.
			return new QuickBillSettingsController(useCase, permissionsUseCase);
		}
	}
}
