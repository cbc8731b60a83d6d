/*
 * Configures the kernel that resolves the controller that saves settings for a connected Moneris
 * device. Unlike the payment factories, it binds Moneris classes unconditionally, with no POS
 * provider check. Terminal, Moneris terminal, settings, device-status, messaging and options
 * bindings come from modules. The local Moneris settings service, the terminal Moneris settings
 * DAO and the controller are bound directly.
 */
namespace Pelnero.Common.Main.Factories
{
    using Pelnero.Common.Main.Factories.Bindings;
    using Pelnero.DorroRix.DataAccess;
    using Pelnero.DorroRix.DataAccess.Moneris;
    using Brivino.Core;
    using Brivino.Pos.Moneris.Core.ManageConnectedDevice.SaveDeviceSettings;
    using Brivino.Pos.Moneris.Core.Settings;
    using Ninject;

    public class SaveDeviceSettingsControllerFactory: NinjectFactory<ISaveDeviceSettingsController>, IFactory<ISaveDeviceSettingsController>
    {
        protected override void Configure()
        {
            this.Kernel.Load(new TerminalServiceBindings());

            this.Kernel.Load(new MonerisTerminalServiceBindings());

            this.Kernel.Load(new SettingsLocatorBindings());

            this.Kernel.Load(new LocalDorroRixSettingsServiceBindings());

            this.Kernel.Load(new GlobalSettingsServiceBindings());

            this.Kernel.Load(new DeviceStatusPresenterBindings());

            this.Kernel.Load(new MessagePresenterBindings());

            this.Kernel.Load(new OptionsDaoBindings());

            this.Kernel.Bind<ILocalMonerisSettingsService>().To<LocalMonerisSettingsService>();
            this.Kernel.Bind<ITerminalMonerisSettingsDao>().To<TerminalMonerisSettingsDao>();
            this.Kernel.Bind<ISaveDeviceSettingsController>().To<SaveDeviceSettingsController>();
        }
    }
}
