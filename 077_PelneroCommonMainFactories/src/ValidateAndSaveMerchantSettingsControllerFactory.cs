/*
 * Builds the merchant settings controller from a kernel holding the validate and save use cases, a
 * JSON converter, the supported pin pad DAO and the TriPos express service. It also loads the
 * global, local and located settings modules. The options DAO is bound directly here rather than
 * through its module.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Main.Json;
using Pelnero.DorroRix.DataAccess;
using Brivino.Core;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api.Express;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
	public class ValidateAndSaveMerchantSettingsControllerFactory : NinjectFactory<ValidateAndSaveMerchantSettingsController>, IFactory<ValidateAndSaveMerchantSettingsController>
	{
		protected override void Configure()
		{
			Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });

			// No provider check is made, so these Worldpay use cases are bound whichever
			// point-of-sale provider is configured.
			Kernel.Bind<ISaveMerchantSettingsUseCase>().To<SaveWorldpayMerchantSettingsUseCase>();
			Kernel.Bind<IValidateMerchantSettingsUseCase>().To<ValidateWorldpaySettingsUseCase>();
			Kernel.Bind<IJsonConvertService>().To<JsonConvertService>();
			Kernel.Bind<ISupportedPinPadsDao>().To<SupportedPinPadsDao>();
			Kernel.Bind<IExpressService>().To<ExpressService>();

			Kernel.Load(new INinjectModule[] { new TriPosServiceBinding() });
			Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
			Kernel.Load(new INinjectModule[] { new LocalDorroRixSettingsServiceBindings() });
			Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
			Kernel.Bind<IOptionsDao>().To<OptionsDao>();

			// Both names are fully qualified to pick the Rallato.Common interface and the
			// database-backed provider.
			Kernel.Bind<Rallato.Common.IOptionsProviderService>().To<Rallato.OptionProvider.Services.DBOptionsProviderService>();
		}
	}
}
