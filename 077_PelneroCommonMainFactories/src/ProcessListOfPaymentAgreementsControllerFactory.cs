/*
 * Registers the Ninject bindings used to build a ProcessListOfPaymentAgreementsController,
 * choosing the saved-card purchase service by POS provider. When
 * PosProviderIs(PosProvider.Worldpay) holds, ISavedCardPurchaseService maps to
 * SavedCardPurchaseService along with its settings DAO, order id generator, transaction service
 * module and signature DAO; otherwise it maps to MonerisGatewayPurchaseService with its settings
 * DAO module and JSON converter. Both branches then share the options, response message, settings,
 * payment agreement posting, status presenter and feature flipper bindings, and the class declares
 * no Make of its own.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Main.Json;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Pelnero.DorroRix.DataAccess;
using Pelnero.Finance.Core;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Brivino.Logging;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Terminals.MonerisGateway;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.TransactionService;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class ProcessListOfPaymentAgreementsControllerFactory : NinjectFactory<ProcessListOfPaymentAgreementsController>
    {
        protected override void Configure()
        {
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Kernel.Bind<ISavedCardPurchaseService>().To<SavedCardPurchaseService>();
                Kernel.Bind<ILocalWorldpaySettingsDao>().To<Pelnero.DorroRix.DataAccess.Worldpay.LocalWorldpaySettingsDao>();
                Kernel.Bind<IOrderIdGenerator>().To<OrderIdGeneratorBase>();
                Kernel.Load(new Bindings.TriPosServiceBinding());
                // ISignatureDao is registered only on this branch, so on the other provider
                // nothing bound here supplies it.
                Kernel.Bind<ISignatureDao>().To<SignatureDao>();
            }
            else
            {
                Kernel.Load(new MonerisSettingsDaoBindings());
                Kernel.Bind<ISavedCardPurchaseService>().To<MonerisGatewayPurchaseService>();
                // IJsonConvertService likewise is bound only on this branch.
                Kernel.Bind<IJsonConvertService>().To<JsonConvertService>();
            }

            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Bind<IResponseMessagesDao>().To<ResponseMessagesDao>();
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new OptionsDaoBindings());

            // These posting use case and status presenter bindings are registered for both
            // providers, after the provider-specific purchase service is in place.
            Kernel.Bind<IPostPaymentForPaymentAgreementUseCase>().To<PostPaymentForPaymentAgreementUseCase>();
            Kernel.Bind<IPostPaymentAgreementTransactionUseCase>().To<PostPaymentAgreementTransactionUseCase>();
            Kernel.Bind<IUpdateStatusPresenter>().To<UpdateStatusPresenter>();

            Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
        }
    }
}
