/*
 * Builds the saved card purchase controller from a Ninject kernel whose purchase service depends
 * on the POS provider. Configure binds ISavedCardPurchaseService to SavedCardPurchaseService or
 * MonerisGatewayPurchaseService with the settings each needs, then registers signature, receipt,
 * printing, message and settings bindings for both. Make runs PrepareFactory, lets the kernel
 * build the purchase use case and receipt use case from those bindings, and hand-builds
 * TransactionResponseUseCase because it needs the caller's posting use case.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Main.Json;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Pelnero.Finance.Core;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.Shared.Nondb;
using Brivino.Core;
using Brivino.Logging;
using Brivino.Pos.Core;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Main;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Terminals.MonerisGateway;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.TransactionService;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class ProcessSavedCardPurchaseControllerFactory : NinjectFactory<IProcessSavedCardPurchaseController>, IProcessSavedCardPurchaseControllerFactory
    {
        protected override void Configure()
        {
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
                Kernel.Bind<ISavedCardPurchaseService>().To<SavedCardPurchaseService>();
                Kernel.Load(new Bindings.TriPosServiceBinding());
                Kernel.Bind<IOrderIdGenerator>().To<OrderIdGeneratorBase>();
            }
            else
            {
                Kernel.Load(new MonerisSettingsDaoBindings());
                // In this factory IResponseMessagesDao is bound only on this branch.
                Kernel.Bind<IResponseMessagesDao>().To<ResponseMessagesDao>();
                Kernel.Bind<ISavedCardPurchaseService>().To<MonerisGatewayPurchaseService>();
            }

            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();

            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new GlobalSettingsServiceBindings());

            // InSingletonScope makes the kernel hand out one shared ResponseMessagesService for
            // every request instead of a new instance per resolution.
            Kernel.Bind<ResponseMessagesService>().ToSelf().InSingletonScope();
            Kernel.Bind<IProcessSavedCardPurchaseController>().To<ProcessSavedCardPurchaseController>();
            // Signature bindings are registered here directly instead of through
            // SignatureServiceBindings, and apply to both providers.
            Kernel.Bind<ISignatureService>().To<SignatureService>();
            Kernel.Bind<ISignatureDevice>().To<SignatureDevice>();
            Kernel.Bind<ISignatureDao>().To<SignatureDao>();
            Kernel.Load(new CreditCardTransactionReceiptPresenterBindings());
            Kernel.Load(new PrintOptionsServiceBindings());
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new OptionsDaoBindings());
            Kernel.Load(new LocalDorroRixSettingsServiceBindings());
        }

        public IProcessSavedCardPurchaseController Make(IPostCreditCardTransactionUseCase postTransactionUseCase)
        {
            PrepareFactory();

            // Neither use case is bound to an interface here; the kernel constructs each concrete
            // type from its constructor dependencies using the bindings above.
            var processSavedCardPurchaseUseCase = Kernel.Get<ProcessSavedCardPurchaseUseCase>();
            var creditCardTransactionReceiptUseCase = Kernel.Get<CreditCardTransactionReceiptUseCase>();
        
            var messagePresenter = Kernel.Get<IMessagePresenter>();
            var signatureService = Kernel.Get<ISignatureService>();
            var signatureDao = Kernel.Get<ISignatureDao>();
            var localDorroRixSettingsService = Kernel.Get<ILocalDorroRixSettingsService>();
            
            // Built with new because postTransactionUseCase comes from the caller and is not bound
            // in Configure; the other five arguments are resolved just above.
            var transactionResponseUseCase = new TransactionResponseUseCase(creditCardTransactionReceiptUseCase,
                messagePresenter, signatureService, signatureDao, localDorroRixSettingsService, postTransactionUseCase);

            // The controller receives the kernel-built purchase use case and the hand-built
            // response use case.
            return new ProcessSavedCardPurchaseController(processSavedCardPurchaseUseCase, transactionResponseUseCase);
        }
    }
}
