/*
 * Wires the settings screen. The merchant settings presenter, view and use case are
 * provider-specific, chosen from the feature flipper's POS provider at load time, while the
 * general settings presenter, use case and view are bound for every provider. The Worldpay branch
 * also maps the device service, triPOS validation and supported pin pad DAO.
 */
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.Gui.WinForms;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Gui.WinForms;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Gui.WinForms;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    internal class SettingsUseCaseBindings : NinjectModule
    {
        public override void Load()
        {
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Bind<IDeviceService>().To<DeviceService>();
                Bind<IValidateTriPosService>().To<ValidateTriPosService>();
                Bind<IMerchantSettingsPresenter>().To<WorldpaySettingsPresenter>();
                Bind<IMerchantSettingsView>().To<WorldpayMerchantSettingsView>();
                Bind<IMerchantSettingsUseCase>().To<WorldpaySettingsUseCase>();
                Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
            }
            else
            {
                // The Moneris branch binds no IDeviceService, IValidateTriPosService or
                // ISupportedPinPadsDao, so under Moneris those resolve only if another module in
                // the kernel maps them.
                Bind<IMerchantSettingsPresenter>().To<MonerisSettingsPresenter>();
                Bind<IMerchantSettingsView>().To<MonerisMerchantSettingsView>();
                Bind<IMerchantSettingsUseCase>().To<MonerisSettingsUseCase>();
            }

            Bind<ISettingsPresenter>().To<SettingsPresenter>();
            Bind<ISettingsUseCase>().To<SettingsUseCase>();
            Bind<ISettingsView>().To<SettingsView>();
        }
    }
}
