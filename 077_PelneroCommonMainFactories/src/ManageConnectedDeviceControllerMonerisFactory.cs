/*
 * Prepares a Ninject kernel that resolves the Moneris connected device controller. It binds the
 * WinForms view and presenter and loads the Moneris terminal, device detection, settings, device
 * status, message and options modules. The controller interface is bound explicitly because the
 * factory's product is an interface.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice;
using Brivino.Pos.Moneris.Gui.WinForms;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class ManageConnectedDeviceControllerMonerisFactory : NinjectFactory<IManageConnectedDeviceController>, Brivino.Core.IFactory<IManageConnectedDeviceController>
    {
        protected override void Configure()
        {
            Kernel.Load(new MonerisTerminalServiceBindings());
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new DeviceDetectionServiceBindings());
            Kernel.Load(new DeviceStatusPresenterBindings());
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Bind<IManageConnectedDevicePresenter>().To<ManageConnectedDevicePresenter>();
            Kernel.Bind<IManageConnectedDeviceView>().To<ManageConnectedDeviceView>();
            // This binding lets the kernel turn the factory's interface type into a concrete
            // controller.
            Kernel.Bind<IManageConnectedDeviceController>().To<ManageConnectedDeviceController>();
            Kernel.Load(new OptionsDaoBindings());
        }
    }
}
