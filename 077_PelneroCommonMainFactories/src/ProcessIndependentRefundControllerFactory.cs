/*
 * Builds the independent refund controller from a Ninject kernel configured for the current POS
 * provider. Configure binds IIndependentRefundService to IndependentRefundService when
 * PosProviderIs(PosProvider.Worldpay) holds and to MonerisTerminalIndependentRefundService
 * otherwise, then registers the settings, receipt, signature, printing, message and submission
 * bindings used by both. Make runs PrepareFactory, resolves those shared services, and assembles
 * the receipt use case and refund use case by hand so that the caller's posting use case can be
 * injected, before wrapping the result in a ProcessIndependentRefundController.
 */
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DorroRix.Core.Main;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Pelnero.Finance.Core;
using Rallato.AccountAPI.Payments;
using Rallato.AccountAPI.Payments.Business;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Brivino.Core;
using Brivino.Pos.Core;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.Date;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.IndependentRefund;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ProcessTerminalTransaction;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.TransactionService;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class ProcessIndependentRefundControllerFactory : NinjectFactory<IProcessIndependentRefundController>, IProcessIndependantRefundControllerFactory
    {
        protected override void Configure()
        {
            // Unlike the payment factory, the response message DAO and order id generator are
            // bound outside this branch, so both are registered for either provider.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                Kernel.Load(new TriPosServiceBinding());
                Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
                Kernel.Bind<IIndependentRefundService>().To<IndependentRefundService>();
            }
            else
            {
                Kernel.Load(new TerminalServiceBindings());
                Kernel.Bind<IIndependentRefundService>().To<MonerisTerminalIndependentRefundService>();
            }

            // Rebind instead of Bind replaces any prior registration for these two interfaces, so
            // resolution never meets a duplicate match.
            Kernel.Rebind<IDateProviderService>().To<DateProviderService>();
            Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();
            Kernel.Bind<IPaymentManager>().To<PaymentManager>();
            // Make does not resolve IPostCreditCardTransactionUseCase or IIndependentRefundUseCase
            // from the kernel; it uses the caller's posting use case and builds the refund use
            // case itself, so these bindings only serve types the kernel constructs on its own.
            Kernel.Bind<IPostCreditCardTransactionUseCase>().To<PostCreditCardTransactionUseCase>();
            Kernel.Bind<IProcessIndependentRefundController>().To<ProcessIndependentRefundController>();
            Kernel.Bind<IResponseMessagesDao>().To<ResponseMessagesDao>();
            Kernel.Bind<IOrderIdGenerator>().To<OrderIdGeneratorBase>();
            Kernel.Bind<IIndependentRefundUseCase>().To<IndependentRefundUseCase>();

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
            Kernel.Bind<IAccountSubmissionDao>().To<AccountSubmissionDao>();
        }

        public IProcessIndependentRefundController Make(IPostCreditCardTransactionUseCase postTransactionUseCase)
        {
            PrepareFactory();
            var messagePresenter = Kernel.Get<IMessagePresenter>();

            var creditCardTransactionReceiptPresenter = Kernel.Get<ICreditCardTransactionReceiptPresenter>();
            var printOptionsService = Kernel.Get<IPrintOptionsService>();
            var creditCardTransactionReceiptUseCase = new CreditCardTransactionReceiptUseCase(creditCardTransactionReceiptPresenter, printOptionsService);

            var localDorroRixSettingsService = Kernel.Get<ILocalDorroRixSettingsService>();
            var signatureService = Kernel.Get<ISignatureService>();
            var signatureDao = Kernel.Get<ISignatureDao>();

            // Returns the provider-specific refund service chosen in Configure.
            var independentRefundService = Kernel.Get<IIndependentRefundService>();
            // Built by hand rather than through the IIndependentRefundUseCase binding, because
            // postTransactionUseCase is a runtime argument the kernel does not hold; the receipt
            // use case, settings, signature pieces and message presenter resolved above are its
            // other inputs.
            var independentRefundUseCase = new IndependentRefundUseCase(independentRefundService, localDorroRixSettingsService, creditCardTransactionReceiptUseCase, postTransactionUseCase, signatureService, signatureDao, messagePresenter);
            // The controller is given only the refund use case; every other dependency reaches it
            // through that object.
            return new ProcessIndependentRefundController(independentRefundUseCase);
        }
    }
}
