/*
 * Builds the credit card payment controller from a Ninject kernel whose bindings depend on the
 * configured POS provider. Configure picks the purchase service and its supporting settings, order
 * id and response message types for PosProviderIs(PosProvider.Worldpay) or for the other branch,
 * then adds the receipt, signature, printing, settings and message bindings both branches share.
 * Make runs PrepareFactory, pulls the shared services out of the kernel and wires the receipt,
 * purchase and document center use cases by hand, because the ledger posting use case and payment
 * view arrive as arguments rather than from the kernel.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Pelnero.Finance.Core;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.Shared.Nondb;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Date;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.Main;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;
using Brivino.Pos.Moneris.Core.ProcessTerminalTransaction;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Gui.WinForms;
using Brivino.Pos.Moneris.Terminals.MonerisGateway;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.TransactionService;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class ProcessCreditCardPaymentControllerFactory : NinjectFactory<IProcessCreditCardPaymentController>, IProcessCreditCardPaymentControllerFactory
    {
        protected override void Configure()
        {
            // The provider is read on each Configure call, and the branch taken decides whether
            // IPurchaseService later resolves to SaleService or to MonerisTerminalPurchaseService.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Kernel.Bind<IOrderIdGenerator>().To<OrderIdGeneratorBase>();
                Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
                Kernel.Bind<IPurchaseService>().To<SaleService>();
                Kernel.Load(new TriPosServiceBinding());
            }
            else
            {
                Kernel.Load(new TerminalServiceBindings());
                Kernel.Bind<IResponseMessagesDao>().To<ResponseMessagesDao>();
                Kernel.Bind<IPurchaseService>().To<MonerisTerminalPurchaseService>();
            }

            // Rebind drops any earlier binding for these interfaces before adding this one; a
            // plain Bind next to an existing one would leave two matches and make Kernel.Get fail
            // as ambiguous.
            Kernel.Rebind<IDateProviderService>().To<DateProviderService>();
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            // Make constructs PurchaseUseCase with new rather than through this binding, since it
            // needs the caller's postToLedgerUseCase.
            Kernel.Bind<IPurchaseUseCase>().To<PurchaseUseCase>();
            // This kernel binding points at the Brivino controller, but Make returns the Rallato
            // controller of the same name, so the binding is not what Make hands back.
            Kernel.Bind<IProcessCreditCardPaymentController>().To<Brivino.Pos.Core.Purchase.ProcessCreditCardPaymentController>();
            Kernel.Bind<ISaveReceiptToDocumentCenterDao>().To<SaveReceiptToDocumentCenterDao>();

            Kernel.Load(new GlobalSettingsServiceBindings());
            Kernel.Load(new LocalDorroRixSettingsServiceBindings());
            Kernel.Load(new DeviceStatusPresenterBindings());
            Kernel.Load(new MessagePresenterBindings());
            Kernel.Load(new PrinterLocatorServiceBindings());
            Kernel.Load(new PrintOptionsServiceBindings());
            Kernel.Load(new SettingsLocatorBindings());
            Kernel.Load(new CreditCardTransactionReceiptPresenterBindings());
            Kernel.Load(new SignatureServiceBindings());
            Kernel.Load(new OptionsDaoBindings());
        }

        public IProcessCreditCardPaymentController Make(IPostCreditCardTransactionUseCase postToLedgerUseCase,
            IPaymentView paymentView)
        {
            // Called ahead of every Kernel.Get below; those lookups rely on the bindings
            // registered in Configure.
            PrepareFactory();
            var messagePresenter = Kernel.Get<IMessagePresenter>();

            var creditCardTransactionReceiptPresenter = Kernel.Get<ICreditCardTransactionReceiptPresenter>();
            var printOptionsService = Kernel.Get<IPrintOptionsService>();
            // The receipt use case is built first because PurchaseUseCase takes it as its first
            // constructor argument.
            var creditCardTransactionReceiptUseCase = new CreditCardTransactionReceiptUseCase(creditCardTransactionReceiptPresenter, printOptionsService);

            // Resolves to whichever purchase service the provider branch in Configure bound.
            var purchaseService = Kernel.Get<IPurchaseService>();
            var localDorroRixSettingsService = Kernel.Get<ILocalDorroRixSettingsService>();

            var signatureService = Kernel.Get<ISignatureService>();
            var signatureDao = Kernel.Get<ISignatureDao>();
            var saveReceiptToDocumentCenterDao = Kernel.Get<ISaveReceiptToDocumentCenterDao>();
            // postToLedgerUseCase is passed straight through from the caller, so the kernel never
            // supplies the ledger posting step for this controller.
            var purchaseUseCase = new PurchaseUseCase(creditCardTransactionReceiptUseCase, purchaseService, postToLedgerUseCase, signatureService, signatureDao, localDorroRixSettingsService, messagePresenter);
            var saveReceiptToDocumentCenterUseCase = new SaveReceiptToDocumentCenterUseCase(saveReceiptToDocumentCenterDao);
            
            // The returned controller receives the caller's paymentView together with the two
            // hand-built use cases; nothing resolved from the kernel is handed to it directly.
            return new Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment.ProcessCreditCardPaymentController(paymentView, purchaseUseCase, saveReceiptToDocumentCenterUseCase);
        }
    }
}
