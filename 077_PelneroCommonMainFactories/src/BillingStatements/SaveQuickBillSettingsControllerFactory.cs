/*
 * Registers the Ninject bindings a SaveQuickBillSettingsController needs. These include QuickBill
 * and credential services, account settings and user DAOs, encryption, feature flipper, device and
 * serial lane services, pin pad and local Worldpay settings DAOs, the Express service and eTrans
 * registration. It also loads modules for the message presenter, global settings, settings
 * locator, options DAOs and TriPos. The global Worldpay settings bindings depend on the POS
 * provider, read once when Configure runs.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.Settings;
	using Pelnero.Common.DataAccess;
	using Pelnero.Common.Entities.Worldpay;
	using Pelnero.Common.Main.Factories.Bindings;
	using Pelnero.DorroRix.DataAccess;
	using Pelnero.DorroRix.DataAccess.Worldpay;
	using Rallato.Common.Security;
	using Rallato.Shared.Legacy;
	using Brivino.Core;
    using Brivino.Pos.Core.FeatureFlipper;
	using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
	using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
	using Brivino.Pos.Worldpay.Core.Settings;
	using Brivino.TriPos.Api.Express;
	using Ninject;

	/// <summary>
	/// Creation factory for SaveQuickBillSettingsController.
	/// </summary>
	public class SaveQuickBillSettingsControllerFactory : NinjectFactory<SaveQuickBillSettingsController>, IFactory<SaveQuickBillSettingsController>
	{
		/// <inheritdoc />
		protected override void Configure()
		{
			// The provider is checked with a separately made feature flipper service, not one from
			// this kernel. Global Worldpay settings are bound here only when the provider isn't
			// Worldpay.
			if (FeatureFlipperService.Factory.Make().PosProviderIs(Brivino.Pos.Entities.PosProvider.Worldpay) == false)
			{
				this.Kernel.Bind<Brivino.Pos.Worldpay.Core.Settings.IGlobalWorldpaySettingsDao>().To<Pelnero.DorroRix.DataAccess.Worldpay.GlobalWorldpaySettingsDao>();
				this.Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
			}

			this.Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
			this.Kernel.Bind<IDeviceService>().To<DeviceService>();
			this.Kernel.Bind<IUpdateSerialLaneUseCase>().To<UpdateSerialLaneUseCase>();
			// Rebind replaces any earlier binding of the options record wrapper, so only this one
			// resolves.
			this.Kernel.Rebind<Pelnero.DorroRix.DataAccess.IOptionsRecordWrapper>().To<Pelnero.DorroRix.DataAccess.OptionsRecordWrapper>();
			this.Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
			this.Kernel.Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
			this.Kernel.Bind<IExpressService>().To<ExpressService>();
			// One QuickBillService class backs both the credential registration and the QuickBill
			// service interfaces. With no scope given, each resolve gets its own instance.
			this.Kernel.Bind<IRegisterWorldpayCredentialsService>().To<Pelnero.BillingStatements.DataAccess.QuickBillService>();
			this.Kernel.Bind<Pelnero.BillingStatements.Submission.IQuickBillService>().To<Pelnero.BillingStatements.DataAccess.QuickBillService>();
			this.Kernel.Bind<Pelnero.BillingStatements.Entities.Daos.IQuickBillAccountSettingsDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillAccountSettingsDao>();
			this.Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
			this.Kernel.Bind<IEncrypt>().To<Pelnero.BillingStatements.DataAccess.EncryptRsa>();
			this.Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
			this.Kernel.Bind<Pelnero.Common.Entities.IDataIdDao>().To<Pelnero.BillingStatements.DataAccess.Daos.QuickBillDataIdDao>();
			this.Kernel.Bind<IRegisterETransAccountService>().To<RegisterETransAccountService>();
			this.Kernel.Bind<IUserInfoDao>().To<Pelnero.BillingStatements.DataAccess.Daos.UserInfoDao>();
			this.Kernel.Load(new MessagePresenterBindings());
			this.Kernel.Load(new GlobalSettingsServiceBindings());
			this.Kernel.Load(new SettingsLocatorBindings());
			this.Kernel.Load(new OptionsDaoBindings());
			this.Kernel.Load(new TriPosServiceBinding());
		}
	}
}
