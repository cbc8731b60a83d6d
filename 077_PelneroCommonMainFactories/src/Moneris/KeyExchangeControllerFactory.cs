/*
 * Builds the dependency graph for the Moneris key exchange controller by mixing shared binding
 * modules with direct interface-to-class bindings. Ninject resolves bindings only when an object
 * is requested, so the order of these Load and Bind calls does not change which implementations
 * end up supplied.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Moneris;
using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings.KeyExchange;
using Brivino.Pos.Moneris.Core.Settings;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Moneris
{
    public class KeyExchangeControllerFactory : NinjectFactory<IKeyExchangeController>
    {
        protected override void Configure()
        {
            Kernel.Load(new INinjectModule[] { new TerminalServiceBindings() });
            Kernel.Load(new INinjectModule[] { new MonerisTerminalServiceBindings() });
            // Ninject can resolve an interface such as the factory's type argument only through an
            // explicit binding like this one.
            Kernel.Bind<IKeyExchangeController>().To<KeyExchangeController>();
            Kernel.Load(new INinjectModule[] { new DeviceStatusPresenterBindings() });
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
            Kernel.Load(new INinjectModule[] { new LocalDorroRixSettingsServiceBindings() });
            Kernel.Bind<ILocalMonerisSettingsService>().To<LocalMonerisSettingsService>();
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
            Kernel.Bind<ITerminalMonerisSettingsDao>().To<TerminalMonerisSettingsDao>();
        }
    }
}
