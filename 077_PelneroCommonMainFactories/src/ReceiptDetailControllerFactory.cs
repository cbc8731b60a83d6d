/*
 * Builds the dependency-injection kernel from which a receipt-detail controller is resolved.
 * Configure registers the concrete class to create for each interface the controller graph asks
 * for. The void/refund validator is chosen by the configured POS provider before anything else is
 * bound. Shared message and permission bindings come from reusable modules. The remaining bindings
 * cover the controller itself, its presenter and WinForms view, and the data-access objects for
 * card receipts, payments and adjustments.
 */
namespace Pelnero.Common.Main.Factories
{
    using Pelnero.Common.DataAccess;
    using Pelnero.Common.Main.Factories.Bindings;
    using Pelnero.DorroRix.DataAccess;
    using Pelnero.DorroRix.Gui.WinForms;
    using Brivino.Core;
    using Brivino.Gui.Mvvm;
    using Brivino.Pos.Core.CreditCardTransactionReceipt;
    using Brivino.Pos.Core.FeatureFlipper;
    using Brivino.Pos.Core.Purchase;
    using Brivino.Pos.Core.ReceiptDetail;
    using Brivino.Pos.Entities;
    using Brivino.Pos.Moneris.Core.Validate;
    using Brivino.Pos.Worldpay.Core.Validate;
    using Ninject;

    public class ReceiptDetailControllerFactory : NinjectFactory<IReceiptDetailController>, IFactory<IReceiptDetailController>
    {
        protected override void Configure()
        {
            // Only one validator is bound per call: any provider other than Worldpay, Moneris
            // included, falls to the else branch and gets the Moneris validator.
            if (FeatureFlipperService.Factory.Make().PosProviderIs(PosProvider.Worldpay))
            {
                this.Kernel.Bind<IValidateVoidRefundService>().To<WorldpayValidateVoidRefundService>();
            }
            else
            {
                this.Kernel.Bind<IValidateVoidRefundService>().To<MonerisValidateVoidRefundService>();
            }

            this.Kernel.Load(new MessagePresenterBindings());

            this.Kernel.Load(new PermissionsServiceBindings());
            
            this.Kernel.Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();

            // IReceiptDetailController related
            this.Kernel.Bind<IReceiptDetailController>().To<ReceiptDetailController>();
            this.Kernel.Bind<ICreditCardReceiptDao>().To<CreditCardReceiptDao>();

            this.Kernel.Bind<IPaymentDao>().To<Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentDao>();
            this.Kernel.Bind<IAdjustmentDao>().To<AdjustmentDao>();

            this.Kernel.Bind<IReceiptDetailPresenter>().To<ReceiptDetailPresenter>();
            this.Kernel.Bind<IReceiptDetailView>().To<ReceiptDetailView>();
        }
    }
}
