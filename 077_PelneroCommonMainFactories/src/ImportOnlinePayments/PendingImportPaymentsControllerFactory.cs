/*
 * Registers in Configure the bindings the pending-import-payments controller needs: the
 * post-imported-payments use case, a pending notification service, online payment data access, a
 * notification-style view and the WPF command factory.
 */
using Rallato.Common.Mvvm;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.Notification;
using Rallato.PaymentImport.PostPayment;
using Rallato.PaymentImport.UI;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Ninject;

namespace Pelnero.Common.Main.Factories.ImportOnlinePayments
{
    public class PendingImportPaymentsControllerFactory : NinjectFactory<PendingImportPaymentsController>,
        IFactory<PendingImportPaymentsController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IPostImportedPaymentsUseCase>().To<PostImportedPaymentsUseCase>();
            Kernel.Bind<IShowPendingImportPaymentsNotificationService>()
                .To<ShowPendingImportPaymentsNotificationService>();
            Kernel.Bind<IOnlinePaymentDao>().To<OnlinePaymentDao>();
            // The view is bound to its notification form, so every controller built from this
            // kernel shows pending imports through that view.
            Kernel.Bind<IPendingImportPaymentsView>().To<NotificationPendingImportPaymentsView>();
            Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
        }
    }
}
