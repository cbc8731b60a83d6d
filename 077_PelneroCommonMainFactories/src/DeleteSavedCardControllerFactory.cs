/*
 * Builds the controller that deletes a saved card token, choosing the deletion use case by
 * point-of-sale provider when the first Make call runs Configure. Worldpay uses the express
 * service with TriPos header data; any other provider uses the Moneris tokenize transaction
 * service and settings DAOs. Settings, message, token DAO and options bindings then follow for
 * either provider.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Core.DeleteSavedCard;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Moneris.Core.DeleteSavedCard;
using Brivino.Pos.Moneris.Core.TokenizeCreditCard;
using Brivino.Pos.Moneris.Terminals.Vault;
using Brivino.Pos.Worldpay.Core.DeleteSavedCard;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
	public class DeleteSavedCardControllerFactory : NinjectFactory<DeleteSavedCardController>, IFactory<DeleteSavedCardController>
	{
		protected override void Configure()
		{
			// This is the same provider test the add-card factory makes, written inline; it is
			// evaluated once per factory instance.
			if (FeatureFlipperService.Factory.Make().PosProviderIs(Brivino.Pos.Entities.PosProvider.Worldpay))
			{
				Kernel.Bind<IDeleteSavedCardTokenUseCase>().To<DeleteWorldpaySavedCardTokenUseCase>();
				Kernel.Bind<IExpressService>().To<ExpressService>();
				Kernel.Bind<ITriPosHeaderData>().To<TriPosHeaderData>();
			}
			else
			{
				Kernel.Load(new INinjectModule[] { new MonerisSettingsDaoBindings() });
				Kernel.Bind<IDeleteSavedCardTokenUseCase>().To<DeleteMonerisSavedCardTokenUseCase>();
				Kernel.Bind<IMonerisTokenizeTransactionService>().To<MonerisTokenizeTransactionService>();
			}
			// Rebind clears any IOptionsRecordWrapper binding left by the branch above, so a
			// single binding stands before the shared modules load.
			Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
			Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
			Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
			Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
			Kernel.Load(new INinjectModule[] { new CreditCardTokenDaoBindings() });
			Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
		}
	}
}
