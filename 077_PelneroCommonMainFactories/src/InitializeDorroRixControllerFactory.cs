/*
 * Configures a Ninject kernel to produce the Moneris initialization controller. Unlike the
 * factories whose product is a concrete class, this one hands out an interface, so the kernel
 * needs an explicit controller binding to know which class to build. Around it are Moneris
 * terminal and settings DAO bindings, the settings validation and terminal connection use cases,
 * and the shared settings, printing, payment type and permission modules.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Services;
using Pelnero.DataAccess.File;
using Pelnero.DorroRix.DataAccess.Moneris;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using Brivino.Pos.Moneris.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class InitializeDorroRixControllerFactory : NinjectFactory<IInitializeDorroRixMonerisController>, Brivino.Core.IFactory<IInitializeDorroRixMonerisController>
    {
        protected override void Configure()
        {
            Kernel.Load(new TerminalServiceBindings());
            Kernel.Load(new MonerisSettingsDaoBindings());
            // Without this binding the kernel could not resolve the factory's product, because an
            // interface cannot be constructed on its own.
            Kernel.Bind<IInitializeDorroRixMonerisController>().To<InitializeDorroRixMonerisController>();
            // Settings properties are checked with the Moneris-specific validation use case.
            Kernel.Bind<IValidateSettingsPropertiesUseCase>().To<ValidateMonerisSettingsPropertiesUseCase>();
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new LocalDorroRixSettingsServiceBindings());
            Kernel.Load(new DeviceStatusPresenterBindings());
            Kernel.Load(new OptionsDaoBindings());
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new SettingsUseCaseBindings());
            Kernel.Load(new PrinterLocatorServiceBindings());
            Kernel.Load(new PrintOptionsServiceBindings());
            Kernel.Load(new PaymentTypeServiceBindings());
            Kernel.Load(new PermissionsServiceBindings());
            Kernel.Bind<ISettingsController>().To<SettingsController>();
            Kernel.Bind<IProductRegistrationService>().To<ProductRegistrationService>();
            Kernel.Bind<IConnectToTerminalUseCase>().To<ConnectToTerminalUseCase>();
            Kernel.Bind<IWebEndPointSettingsDao>().To<WebEndPointSettingsDao>();
            Kernel.Bind<ILocalMonerisSettingsService>().To<LocalMonerisSettingsService>();
            Kernel.Bind<ITerminalMonerisSettingsDao>().To<TerminalMonerisSettingsDao>();
        }
    }
}
