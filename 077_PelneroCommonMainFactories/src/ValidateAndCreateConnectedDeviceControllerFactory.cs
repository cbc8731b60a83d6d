/*
 * Assembles the Worldpay USB device dependencies for the controller that validates and creates a
 * connected device, with no feature flag check, so these bindings apply whichever provider is
 * active.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Main.Json;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api.LogFile;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
    public class ValidateAndCreateConnectedDeviceControllerFactory : NinjectFactory<ValidateAndCreateConnectedDeviceController>
    {
        protected override void Configure()
        {
            Kernel.Load(new INinjectModule[] { new TriPosServiceBinding() });
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
            Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
            // Unlike the factories that rebind this service first, this Rebind runs after
            // OptionsDaoBindings and the other modules are loaded, so it replaces any binding they
            // made for IOptionsRecordWrapper. Moving it above them would leave theirs in place
            // alongside this one.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Bind<IDeviceStatusPresenter>().To<DeviceStatusPresenter>();
            Kernel.Bind<IVerboseLogFileDao>().To<VerboseLogFileDao>();
            Kernel.Bind<ICreateSerialLaneUseCase>().To<CreateSerialLaneUseCase>();
            Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
            Kernel.Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
        }
    }
}
