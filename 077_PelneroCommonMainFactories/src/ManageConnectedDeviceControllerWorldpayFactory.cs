/*
 * Configures a Ninject kernel for the Worldpay connected device controller, which, unlike the
 * Moneris variant, is requested by its concrete type. It loads the shared settings, options,
 * message, TriPos and device detection modules. It then binds the Worldpay device service, the
 * detection and management use cases, the WinForms view and presenter, and a Worldpay next lane ID
 * DAO one by one.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.ConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Gui.WinForms;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class ManageConnectedDeviceControllerWorldpayFactory : NinjectFactory<ManageConnectedDeviceController>, Brivino.Core.IFactory<ManageConnectedDeviceController>
    {
        protected override void Configure()
        {
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new OptionsDaoBindings());
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new TriPosServiceBinding());
            Kernel.Load(new DeviceDetectionServiceBindings());
            Kernel.Bind<IDeviceService>().To<DeviceService>();
            Kernel.Bind<IManageConnectedDevicePresenter>().To<ManageConnectedDevicePresenter>();
            Kernel.Bind<IManageConnectedDeviceView>().To<ManageConnectedDeviceView>();
            Kernel.Bind<IDeviceDetectionUseCase>().To<DeviceDetectionUseCase>();
            Kernel.Bind<IManageConnectedDeviceUseCase>().To<ManageConnectedDeviceUseCase>();
            // The lane ID DAO is named in full because it comes from the Worldpay data access
            // namespace.
            Kernel.Bind<INextLaneIdDao>().To<Pelnero.DorroRix.DataAccess.Worldpay.NextLaneIdDao>();
        }
    }
}
