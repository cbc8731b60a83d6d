/*
 * Configures the kernel for the controller that validates and saves merchant settings. A feature
 * flag chooses whether the merchant-specific save and validate use cases come from Worldpay or
 * Moneris. Each branch binds its own implementation of ISaveMerchantSettingsUseCase and
 * IValidateMerchantSettingsUseCase, and the remaining bindings, including the Moneris settings DAO
 * module, are made whatever the provider.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Main.Json;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Message;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.ValidateSettings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api.Express;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories

{
    public class ValidateAndSaveSettingsControllerFactory : NinjectFactory<IValidateAndSaveSettingsController>
    {
        protected override void Configure()
        {
            // The flag is read once, when Configure runs, and nothing here reads it again, so
            // bindings already made in this kernel keep that choice.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
                Kernel.Load(new INinjectModule[] { new UpdateTerminalIdUseCaseBinding() });
                Kernel.Bind<ISaveMerchantSettingsUseCase>().To<SaveWorldpayMerchantSettingsUseCase>();
                Kernel.Bind<IValidateMerchantSettingsUseCase>().To<ValidateWorldpaySettingsUseCase>();
                Kernel.Bind<IJsonConvertService>().To<JsonConvertService>();
                Kernel.Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
                // The JSON, PIN pad and Express bindings exist only on the Worldpay path, so a
                // class that needs them can be resolved only when that branch ran.
                Kernel.Bind<IExpressService>().To<ExpressService>();
            }
            else
            {
                Kernel.Bind<ISaveMerchantSettingsUseCase>().To<SaveMonerisSettingsUseCase>();
                Kernel.Bind<IValidateMerchantSettingsUseCase>().To<ValidateMonerisSettingsUseCase>();
            }
            // This module loads on both paths, unlike the settings controller factory, which loads
            // it only when the provider is not Worldpay.
            Kernel.Load(new INinjectModule[] { new MonerisSettingsDaoBindings() });
            Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new LocalDorroRixSettingsServiceBindings() });
            Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
            Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
            Kernel.Bind<IValidateSettingsUseCase>().To<ValidateSettingsUseCase>();
            Kernel.Bind<ISaveSettingsUseCase>().To<SaveSettingsUseCase>();
            Kernel.Bind<IValidateAndSaveSettingsController>().To<ValidateAndSaveSettingsController>();
        }
    }
}
