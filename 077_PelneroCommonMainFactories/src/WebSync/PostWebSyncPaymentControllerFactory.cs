/*
 * Binds five data access and receipt services directly for the online payment posting controller,
 * without loading any shared binding module and without a provider check.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.BridaTo.BraroTix;
using Rallato.BridaTo.BraroTix.Daos;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Brivino.Pos.Core.Refund;

namespace Pelnero.Common.Main.Factories.WebSync
{
    public class PostWebSyncPaymentControllerFactory : NinjectFactory<PostOnlinePaymentController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IGeneralSettingsDao>().To<GeneralSettingsDao>();
            Kernel.Bind<IPaymentAgreementDao>().To<PaymentAgreementForPatient>();
            // Fully qualified to choose the refund receipt service from the DorroRix data
            // access namespace.
            Kernel.Bind<ISaveRefundCreditCardReceiptService>().To<Pelnero.DorroRix.DataAccess.SaveRefundCreditCardReceiptService>();
            // Each service here has one binding in this kernel, so loading a module that also
            // binds one of them would leave Ninject with more than one match when resolving it.
            Kernel.Bind<IPaymentAgreementPaymentDao>().To<PaymentAgreementPaymentDao>();
            Kernel.Bind<IWebSyncOptionsDao>().To<WebSyncOptionsDao>();
        }
    }
}
