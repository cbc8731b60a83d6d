/*
 * Configures the kernel that resolves the controller for refunding to the original card.
 * Provider-specific pieces are bound first, in one branch of the POS provider check. Worldpay gets
 * host settings, a URL service, its refund service, TriPos bindings and local Worldpay settings.
 * Every other provider gets the Moneris settings module and the Moneris gateway refund service.
 * After that, binding modules and direct bindings supply what both providers share: settings,
 * messaging, receipts, signatures, device status, patients, payments, response messages and the
 * refund-receipt saver.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Pelnero.Finance.Core;
using Brivino.Core;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Core.Refund;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Core.TransactionDetails;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Terminals.MonerisGateway;
using Brivino.Pos.Worldpay.Core.Refund;
using Brivino.Pos.Worldpay.Core.Settings;
using Ninject;

namespace Pelnero.Common.Main.Factories
{
    public class RefundOriginalCardControllerFactory: NinjectFactory<IRefundOriginalCardController>, IFactory<IRefundOriginalCardController>
    {
        protected override void Configure()
        {
            // IRefundService is bound in both branches, but only one branch runs per call. The
            // kernel therefore ends up with a single refund binding, where two unconditional
            // bindings for one interface would leave Ninject unable to choose between them.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                this.Kernel.Bind<IMerchantHostSettingsDao>().To<WorldpayHostSettingsDao>();
                // Services.Url is a partially qualified name, resolved against the namespaces that
                // enclose Pelnero.Common.Main.Factories.
                this.Kernel.Bind<Services.Url.IUrlService>().To<Services.Url.UrlService>();
                this.Kernel.Bind<IRefundService>().To<RefundService>();
                this.Kernel.Load(new TriPosServiceBinding());
                this.Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();
            }
            else
            {
                this.Kernel.Load(new MonerisSettingsDaoBindings());
                this.Kernel.Bind<IRefundService>().To<MonerisGatewayRefundService>();
            }

            this.Kernel.Load(new SettingsLocatorBindings());

            this.Kernel.Load(new MessagePresenterBindings());

            this.Kernel.Load(new GlobalSettingsServiceBindings());

            this.Kernel.Load(new CreditCardTransactionReceiptPresenterBindings());

            this.Kernel.Load(new PermissionsServiceBindings());

            this.Kernel.Load(new LocalDorroRixSettingsServiceBindings());

            this.Kernel.Load(new SignatureServiceBindings());

            this.Kernel.Load(new DeviceStatusPresenterBindings());

            // Rebind drops whatever IOptionsRecordWrapper binding the kernel already holds before
            // adding this one. This holds whether or not an earlier binding exists.
            this.Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();

            this.Kernel.Bind<IOrderIdGenerator>().To<OrderIdGeneratorBase>();
            this.Kernel.Bind<IPaymentAgreementPaymentDao>().To<PaymentAgreementPaymentDao>();
            this.Kernel.Bind<IPrintOptionsService>().To<PrintOptionsService>();
            this.Kernel.Bind<IRefundOriginalCardController>().To<RefundOriginalCardController>();
            this.Kernel.Bind<ICreditCardReceiptDao>().To<CreditCardReceiptDao>();

            this.Kernel.Bind<IAdjustmentDao>().To<AdjustmentDao>();
            // PaymentDao is written with its full namespace, so the binding does not depend on
            // which imported namespaces declare a type of that name.
            this.Kernel.Bind<IPaymentDao>().To<Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentDao>();
            this.Kernel.Bind<IPatientDao>().To<PatientDao>();
            this.Kernel.Bind<ISaveRefundCreditCardReceiptService>().To<SaveRefundCreditCardReceiptService>();
            this.Kernel.Bind<IResponseMessagesDao>().To<ResponseMessagesDao>();
            this.Kernel.Bind<ITransactionPresenter>().To<TransactionPresenter>();
            this.Kernel.Load(new OptionsDaoBindings());
        }    
    }
}
