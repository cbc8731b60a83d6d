/*
 * Builds and shows the modeless notification about due payment agreements. Show turns the count
 * into a view model and hands that view model to the view's ViewModeless call.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class NotificationOfDuePaymentAgreementsPresenter : INotificationOfDuePaymentAgreementsPresenter {

        private readonly INotificationOfDuePaymentAgreementsView notificationView;
        private readonly IShowPaymentAgreementNotificationDao notificationDao;

        public NotificationOfDuePaymentAgreementsPresenter(INotificationOfDuePaymentAgreementsView view, IShowPaymentAgreementNotificationDao notificationDao) {
            this.notificationView = view;
            this.notificationDao = notificationDao;
        }

        public void Show(int numberOfDuePaymentAgreements) {
            var viewModel = CreateNotificationViewModel(numberOfDuePaymentAgreements);
            notificationView.ViewModeless(viewModel);
        }

        private NotificationOfDuePaymentAgreementsViewModel CreateNotificationViewModel(int numberOfDuePaymentAgreements) {
            var viewModel = new NotificationOfDuePaymentAgreementsViewModel(notificationView, notificationDao);
            viewModel.Title = "Payment Agreement Manager";
            // The plural s is dropped only for a count of 1. A count of 1 gives "You have (1)
            // Payment Agreement due", 3 gives "You have (3) Payment Agreements due", and 0 also
            // gets the s.
            viewModel.Notification = "You have (" + numberOfDuePaymentAgreements + ") Payment Agreement" + (numberOfDuePaymentAgreements == 1 ? "" : "s") + " due";
            // The view model's setter writes ShowNotificationToday = true to the dao. Building the
            // view model therefore re-enables today's notification.
            viewModel.DoNotShowAgainToday = false;
            return viewModel;
        }
    }
}
