/*
 * Builds the add-credit-card controller from a private Ninject kernel whose bindings depend on the
 * configured point-of-sale provider. Configure first binds one provider's pieces: Worldpay use
 * cases with the TriPos express service, or otherwise the Moneris terminal, vault, tokenize and
 * pre-auth completion services. It then adds the presenter, settings, receipt, token DAO and
 * options bindings that both providers share. The provider is read once, when the first Make call
 * runs Configure, and stays fixed for that factory instance.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Core;
using Brivino.Pos.Core.AddCreditCard;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Moneris.Core.AddCreditCard;
using Brivino.Pos.Moneris.Core.PreAuthCompletioin;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.TokenizeCreditCard;
using Brivino.Pos.Moneris.Terminals.MonerisGateway;
using Brivino.Pos.Moneris.Terminals.Vault;
using Brivino.Pos.Worldpay.Core.AddCreditCard;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.Tokenize;
using Brivino.Pos.Worldpay.Core.TokenizeCreditCard;
using Brivino.TriPos.Api.Express;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
	public class AddCreditCardControllerFactory : NinjectFactory<AddCreditCardController>, IFactory<AddCreditCardController>
	{
		protected override void Configure()
		{
			// Only the Worldpay value selects this branch; any other provider the feature flipper
			// reports falls through to the Moneris bindings.
			if (IsWorldpay())
			{
				Kernel.Bind<IAddCreditCardUseCase>().To<AddCreditCardUseCase>();
				Kernel.Bind<ITokenizeCreditCardUseCase>().To<WorldpayTokenizeCreditCardUseCase>();
				Kernel.Load(new INinjectModule[] { new TriPosServiceBinding() });
				Kernel.Bind<IExpressService>().To<ExpressService>();
				Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
				Kernel.Bind<IOrderIdGenerator>().To<OrderIdGeneratorBase>();
				Kernel.Bind<ISignatureDao>().To<SignatureDao>();
			}
			else
			{
				Kernel.Load(new INinjectModule[] { new TerminalServiceBindings() });
				Kernel.Load(new INinjectModule[] { new MonerisSettingsDaoBindings() });
				Kernel.Bind<IPreAuthCompletionService>().To<MonerisGatewayPreAuthCompletionService>();
				Kernel.Bind<IPreAuthCompletionUseCase>().To<PreAuthCompletionUseCase>();
				Kernel.Bind<ITokenizeCreditCardUseCase>().To<MonerisTokenizeCreditCardUseCase>();
				Kernel.Bind<IAddCreditCardUseCase>().To<MonerisAddCreditCardUseCase>();
				Kernel.Bind<IMonerisTokenizeTransactionService>().To<MonerisTokenizeTransactionService>();
			}
			// Rebind drops any IOptionsRecordWrapper binding added so far, including one from a
			// module loaded in either branch, so only one binding exists at this point. It does
			// not remove bindings that modules loaded after this line might add.
			Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
			Kernel.Load(new INinjectModule[] { new MessagePresenterBindings() });
			Kernel.Load(new INinjectModule[] { new DeviceStatusPresenterBindings() });
			Kernel.Load(new INinjectModule[] { new SettingsLocatorBindings() });
			Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
			Kernel.Load(new INinjectModule[] { new CreditCardTransactionReceiptPresenterBindings() });
			Kernel.Bind<IResponseMessagesDao>().To<ResponseMessagesDao>();
			Kernel.Bind<IConsentFormService>().To<ConsentFormService>();
			Kernel.Bind<IPrintOptionsService>().To<PrintOptionsService>();
			Kernel.Bind<ICreditCardTokenDao>().To<Pelnero.DataAccess.Faircom.CreditCardTokenDao>();
			Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
		}

		/// <summary>
		/// Queries the feature flipper on every call, but Configure runs once per factory, so the
		/// answer is effectively cached.
		/// </summary>
		private bool IsWorldpay()
		{
			return FeatureFlipperService.Factory.Make().PosProviderIs(Brivino.Pos.Entities.PosProvider.Worldpay);
		}
	}
}
