/*
 * Supplies the Ninject bindings for an OptionsProviderController, covering Worldpay settings and
 * devices, serial lanes, Express, QuickBill, permissions, RSA encryption and feature flags. The
 * Worldpay global settings bindings depend on the POS provider that the feature flipper reports
 * when Configure runs. Several shared modules are loaded after the direct bindings.
 */
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.Submission;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.Common.Security;
using Rallato.PaymentSettings.Entities;
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api.Express;
using Ninject;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class OptionsProviderControllerFactory : NinjectFactory<OptionsProviderController>, IFactory<OptionsProviderController>
    {
        protected override void Configure()
        {
            // The Worldpay global settings bindings are added only when the active POS provider is
            // not DorroRix; with DorroRix, anything needing them cannot be resolved.
            if (!FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.DorroRix))
            {
                Kernel.Bind<IGlobalWorldpaySettingsDao>().To<GlobalWorldpaySettingsDao>();
                Kernel.Bind<IGlobalWorldpaySettingsService>().To<GlobalWorldpaySettingsService>();
            }
            Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Kernel.Bind<IDeviceService>().To<DeviceService>();
            Kernel.Bind<IUpdateSerialLaneUseCase>().To<UpdateSerialLaneUseCase>();
            // Rebind replaces any binding for IOptionsRecordWrapper already in the kernel instead
            // of adding a second one, which would make resolution ambiguous.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
            Kernel.Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
            Kernel.Bind<IExpressService>().To<ExpressService>();
            // QuickBillService serves two interfaces here. With no scope set, each interface
            // resolution gets its own instance.
            Kernel.Bind<Common.Entities.Worldpay.IRegisterWorldpayCredentialsService>().To<QuickBillService>();
            Kernel.Bind<IQuickBillService>().To<QuickBillService>();
            Kernel.Bind<IQuickBillAccountSettingsDao>().To<QuickBillAccountSettingsDao>();
            Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
            Kernel.Bind<IEncrypt>().To<EncryptRsa>();
            Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
            // This DataIdDao interface comes from the Common.Entities namespace and is qualified
            // to separate it from any same-named type in the imported namespaces.
            Kernel.Bind<Common.Entities.IDataIdDao>().To<QuickBillDataIdDao>();
            Kernel.Bind<IQuickBillSettingsService>().To<QuickBillSettingsService>();
            // A second IQuickBillSettingsService from another namespace gets its own
            // implementation. Both are needed because they are distinct types.
            Kernel.Bind<Rallato.Common.QuickBill.IQuickBillSettingsService>().To<Rallato.OptionProvider.Services.QuickBillSettingsService>();

            // Modules load last, after all the direct bindings above.
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new OptionsDaoBindings());
            Kernel.Load(new TriPosServiceBinding());
        }
    }
}
