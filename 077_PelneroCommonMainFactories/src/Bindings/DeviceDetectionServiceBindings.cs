/*
 * Ninject module that registers COM port access, device friendly-name lookup and the device
 * detection service. It reads the feature flipper once, when the module loads, to pick the
 * provider-specific friendly-name service.
 */
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Entities;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    class DeviceDetectionServiceBindings : NinjectModule
    {
        public override void Load()
        {
            // The provider is read when Load runs, so a later change to the flag does not affect
            // bindings already registered.
            var posProviderToUse = FeatureFlipperService.Factory.Make();

            if (posProviderToUse.PosProviderIs(PosProvider.Worldpay))
            {
                // The Worldpay branch also binds the supported pin pads DAO, which the other
                // branch leaves unbound.
                Bind<IDeviceFriendlyNameService>().To<Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.WorldpayDeviceFriendlyNameService>();
                Bind<Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.ISupportedPinPadsDao>().To<Pelnero.DorroRix.DataAccess.SupportedPinPadsDao>();
            }
            else
            {
                Bind<IDeviceFriendlyNameService>().To<Brivino.Pos.Moneris.Core.DetectDevice.IngenicoDeviceFriendlyNameService>();
            }

            Bind<IComPortDao>().To<ComPortDao>();
            // Ninject's Bind adds a binding and does not replace one, so this registry-based
            // service sits alongside the provider-specific binding made above.
            Bind<IDeviceFriendlyNameService>().To<RegistryDeviceFriendlyNameService>();
            Bind<IDeviceDetectionService>().To<DeviceDetectionService>();
        }
    }
}
