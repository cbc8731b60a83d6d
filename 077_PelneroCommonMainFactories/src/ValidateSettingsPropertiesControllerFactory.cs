/*
 * Configures the kernel for the controller that validates individual settings properties. A
 * feature flag chooses between the Worldpay and Moneris property validation use cases and their
 * extra dependencies before the shared settings modules are loaded. Only the Moneris path binds
 * the local Moneris settings service and terminal settings DAO, and only the Worldpay path loads
 * the message presenter and terminal ID update modules.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Main.Json;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Moneris;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Ninject;
using Ninject.Modules;

using IMonerisTerminalStatusDao = Brivino.Pos.Moneris.Core.Settings.ITerminalMonerisSettingsDao;
namespace Pelnero.Common.Main.Factories

{
    public class ValidateSettingsPropertiesControllerFactory : NinjectFactory<IValidateSettingsPropertiesController>
    {
        protected override void Configure()
        {
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
                Kernel.Load(new INinjectModule[] { new UpdateTerminalIdUseCaseBinding() });
                Kernel.Bind<IValidateSettingsPropertiesUseCase>().To<ValidateWorldpaySettingsPropertiesUseCase>();
                Kernel.Bind<IJsonConvertService>().To<JsonConvertService>();
                Kernel.Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
            }
            else
            {
                Kernel.Bind<IValidateSettingsPropertiesUseCase>().To<ValidateMonerisSettingsPropertiesUseCase>();
                Kernel.Bind<ILocalMonerisSettingsService>().To<LocalMonerisSettingsService>();
                // IMonerisTerminalStatusDao is a file-local alias for ITerminalMonerisSettingsDao,
                // so this is the same binding the key exchange factory makes under the real name.
                Kernel.Bind<IMonerisTerminalStatusDao>().To<TerminalMonerisSettingsDao>();
            }
            // Ninject needs this explicit binding to resolve the interface-typed controller, and
            // both branches rely on it.
            Kernel.Bind<IValidateSettingsPropertiesController>().To<ValidateSettingsPropertiesController>();
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
            Kernel.Load(new INinjectModule[] { new LocalDorroRixSettingsServiceBindings() });
        }
    }
}
