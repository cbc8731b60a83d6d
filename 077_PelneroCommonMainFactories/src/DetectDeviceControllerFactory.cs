/*
 * Sets up a Ninject kernel so DetectDeviceController can be resolved with its Moneris terminal,
 * device detection, presenter, settings and options dependencies. The controller itself gets no
 * explicit binding, because Ninject can build a concrete class from its registered constructor
 * dependencies.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Brivino.Pos.Moneris.Core.DetectDevice;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class DetectDeviceControllerFactory : NinjectFactory<DetectDeviceController>, Brivino.Core.IFactory<DetectDeviceController>
    {
        protected override void Configure()
        {
            // Rebind replaces any binding already registered for IOptionsRecordWrapper instead of
            // adding a second one.
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Load(new MonerisTerminalServiceBindings());
            Kernel.Load(new DeviceStatusPresenterBindings());
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new DeviceDetectionServiceBindings());
            Kernel.Load(new OptionsDaoBindings());
        }
    }
}
