/*
 * Configures the kernel that resolves the credit-card tokenizing controller. The POS provider
 * check chooses the tokenize use case. Worldpay gets the Express service, the Worldpay use case
 * and TriPos bindings. Any other provider gets the options record wrapper, the Moneris settings
 * module, the Moneris use case and its tokenize transaction service. Messaging, settings,
 * card-token DAO, consent form and options bindings are then added for both providers.
 */
namespace Pelnero.Common.Main.Factories
{
    using Pelnero.Common.DataAccess;
    using Pelnero.Common.Main.Factories.Bindings;
    using Pelnero.DorroRix.DataAccess;
    using Brivino.Core;
    using Brivino.Pos.Core.FeatureFlipper;
    using Brivino.Pos.Core.Settings;
    using Brivino.Pos.Core.TokenizeCreditCard;
    using Brivino.Pos.Entities;
    using Brivino.Pos.Moneris.Core.TokenizeCreditCard;
    using Brivino.Pos.Worldpay.Core.TokenizeCreditCard;
    using Brivino.Pos.Moneris.Terminals.Vault;
    using Brivino.Pos.Worldpay.Core.Tokenize;
    using Brivino.TriPos.Api.Express;
    using Ninject;

    public class TokenizeCreditCardControllerFactory : NinjectFactory<TokenizeCreditCardController>, IFactory<TokenizeCreditCardController>
    {
        protected override void Configure()
        {
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                this.Kernel.Bind<IExpressService>().To<ExpressService>();
                // ITokenizeCreditCardUseCase is bound in each branch, so whichever branch runs
                // leaves exactly one use case in the kernel.
                this.Kernel.Bind<ITokenizeCreditCardUseCase>().To<WorldpayTokenizeCreditCardUseCase>();
                this.Kernel.Load(new TriPosServiceBinding());
            }
            else
            {
                // Only the Moneris branch rebinds IOptionsRecordWrapper. Rebind replaces any
                // existing binding for it rather than adding a second.
                this.Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
                this.Kernel.Load(new MonerisSettingsDaoBindings());
                this.Kernel.Bind<ITokenizeCreditCardUseCase>().To<MonerisTokenizeCreditCardUseCase>();
                this.Kernel.Bind<IMonerisTokenizeTransactionService>().To<MonerisTokenizeTransactionService>();
            }

            this.Kernel.Load(new MessagePresenterBindings());

            this.Kernel.Load(new SettingsLocatorBindings());

            this.Kernel.Load(new GlobalSettingsServiceBindings());

            this.Kernel.Load(new CreditCardTokenDaoBindings());

            this.Kernel.Bind<IConsentFormService>().To<ConsentFormService>();

            this.Kernel.Load(new OptionsDaoBindings());
        }
    }
}
