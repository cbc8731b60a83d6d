/*
 * Configures the kernel that resolves the void controller. The POS provider check picks the void
 * implementation. Worldpay loads TriPos bindings and binds its void service. Every other provider
 * loads terminal and Moneris settings bindings and binds three Moneris services: the overall void,
 * the gateway void and the terminal void. Shared modules and direct bindings then supply
 * messaging, settings, device status, receipts, signatures, payments, patients, permissions and
 * printing for both providers.
 */
namespace Pelnero.Common.Main.Factories
{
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
    using Brivino.Pos.Core.Security;
    using Brivino.Pos.Core.Settings;
    using Brivino.Pos.Core.Terminal;
    using Brivino.Pos.Core.TransactionDetails;
    using Brivino.Pos.Core.Void;
    using Brivino.Pos.Entities;
    using Brivino.Pos.Moneris.Core.ResponseMessages;
    using Brivino.Pos.Moneris.Core.Void;
    using Brivino.Pos.Moneris.Terminals.MonerisGateway;
    using Brivino.Pos.Worldpay.Core.Settings;
    using Brivino.Pos.Worldpay.Core.Void;
    using Ninject;

    public class VoidControllerFactory: NinjectFactory<IVoidController>, IFactory<IVoidController>
    {
        protected override void Configure()
        {
            // Each branch binds IVoidService once, so only the chosen provider's implementation is
            // in the kernel. The gateway and terminal void interfaces are left unbound on the
            // Worldpay path.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                this.Kernel.Load(new TriPosServiceBinding());

                this.Kernel.Bind<IVoidService>().To<VoidService>();
            }
            else
            {
                this.Kernel.Load(new TerminalServiceBindings());
                this.Kernel.Load(new MonerisSettingsDaoBindings());

                this.Kernel.Bind<IVoidService>().To<MonerisVoidService>();
                this.Kernel.Bind<IGatewayVoidService>().To<MonerisGatewayVoidService>();
                // MonerisTerminalVoidService is named in full from its ProcessTerminalTransaction
                // namespace, which is not among the using directives.
                this.Kernel.Bind<ITerminalVoidService>().To<Brivino.Pos.Moneris.Core.ProcessTerminalTransaction.MonerisTerminalVoidService>();
            }

            this.Kernel.Load(new MessagePresenterBindings());

            this.Kernel.Load(new GlobalSettingsServiceBindings());

            this.Kernel.Load(new SettingsLocatorBindings());

            this.Kernel.Load(new DeviceStatusPresenterBindings());

            this.Kernel.Load(new CreditCardTransactionReceiptPresenterBindings());

            this.Kernel.Load(new LocalDorroRixSettingsServiceBindings());

            this.Kernel.Load(new SignatureServiceBindings());

            this.Kernel.Rebind<IOptionsRecordWrapper>().To<OptionsRecordWrapper>();

            // ILocalWorldpaySettingsDao is bound outside the provider branch, so it is registered
            // for Moneris as well as Worldpay.
            this.Kernel.Bind<ILocalWorldpaySettingsDao>().To<LocalWorldpaySettingsDao>();

            this.Kernel.Bind<IOrderIdGenerator>().To<OrderIdGeneratorBase>();
            this.Kernel.Bind<IPaymentAgreementPaymentDao>().To<PaymentAgreementPaymentDao>();
            // PaymentDao is written with its full namespace, so the binding does not depend on
            // which imported namespaces declare a type of that name.
            this.Kernel.Bind<IPaymentDao>().To<Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentDao>();
            this.Kernel.Bind<IAdjustmentDao>().To<AdjustmentDao>();
            this.Kernel.Bind<IPatientDao>().To<PatientDao>();
            this.Kernel.Bind<ICreditCardReceiptDao>().To<CreditCardReceiptDao>();

            this.Kernel.Bind<ISaveVoidCreditCardReceiptService>().To<VoidCreditCardReceiptService>();
            this.Kernel.Bind<IVoidController>().To<VoidController>();
            this.Kernel.Bind<ITransactionPresenter>().To<TransactionPresenter>();
            // Permissions are bound directly here rather than through PermissionsServiceBindings,
            // which this file does not load.
            this.Kernel.Bind<IPermissionsService>().To<PermissionsService>();
            this.Kernel.Bind<IPrintOptionsService>().To<PrintOptionsService>();
            this.Kernel.Load(new OptionsDaoBindings());
            this.Kernel.Bind<IResponseMessagesDao>().To<ResponseMessagesDao>();
        }
    }
}
