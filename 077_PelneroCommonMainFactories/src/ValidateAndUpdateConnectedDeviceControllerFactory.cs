/*
 * Configures the kernel for the controller that validates and updates a USB-connected Worldpay
 * device. It mirrors the create factory but binds IUpdateSerialLaneUseCase where that one binds
 * the create use case, and it omits the device status presenter and verbose log file DAO.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
using Brivino.Pos.Worldpay.Core.Settings;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
    public class ValidateAndUpdateConnectedDeviceControllerFactory : NinjectFactory<ValidateAndUpdateConnectedDeviceController>
    {
        protected override void Configure()
        {
            // This Rebind comes before the module loads, so unlike in the create factory it cannot
            // replace a binding those modules make for this service.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Load(new INinjectModule[] { new TriPosServiceBinding() });
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
            Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
            Kernel.Bind<IUpdateSerialLaneUseCase>().To<UpdateSerialLaneUseCase>();
            Kernel.Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
            Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
        }
    }
}
