/*
 * Builds the delete device controller's kernel purely from five shared binding modules, with no
 * direct bindings or provider check.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Brivino.Pos.Worldpay.Core.Settings;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Worldpay
{
    public class DeleteDeviceControllerFactory : NinjectFactory<DeleteDeviceController>
    {
        protected override void Configure()
        {
            // Each module type is loaded once here. Loading the same module again would make
            // Ninject throw, because loaded module names must be unique.
            Kernel.Load(new INinjectModule[] { new TriPosServiceBinding() });
            Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
        }
    }
}
