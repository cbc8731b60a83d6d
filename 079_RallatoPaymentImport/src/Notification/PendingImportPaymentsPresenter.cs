/*
 * Builds the pending-payments notification view model from a payment count and hands it to the
 * view to display. The view, notification service and command factory given here are passed
 * straight into the view model, so the shown notification's commands and its "do not show again"
 * toggle act on that same service.
 */
using Rallato.PaymentImport.Entities;
using Brivino.Gui.Mvvm;
namespace Rallato.PaymentImport.Notification
{
	public class PendingImportPaymentsPresenter : IPendingImportPaymentsPresenter
	{
		private readonly IPendingImportPaymentsView notificationView;
		private readonly IShowPendingImportPaymentsNotificationService notificationService;
		private readonly ICommandFactory commandFactory;

		public PendingImportPaymentsPresenter(IPendingImportPaymentsView view, IShowPendingImportPaymentsNotificationService notificationService, ICommandFactory commandFactory)
		{
			notificationView = view;
			this.notificationService = notificationService;
			this.commandFactory = commandFactory;
		}

		public void Show(int numberOfQueuedImportPayments)
		{
			PendingImportPaymentsViewModel viewModel = CreateNotificationViewModel(numberOfQueuedImportPayments);
			notificationView.ViewModeless(viewModel);
		}

		private PendingImportPaymentsViewModel CreateNotificationViewModel(int queuedImportPayments)
		{
			// The view doubles as the view model's invoker. Notification pluralizes on the count:
			// 1 gives "You have received (1) Online Payment " and 3 gives "(3) Online Payments ".
			// Assigning DoNotShowAgainToday = false writes ShowNotificationToday = true through
			// the service.
			return new PendingImportPaymentsViewModel(notificationView, notificationService, commandFactory)
			{
				Title = ProductNames.OnlinePayment,
				Notification = $"You have received ({queuedImportPayments}) Online Payment" + (queuedImportPayments != 1 ? "s" : "") + " ",
				DoNotShowAgainToday = false
			};
		}
	}
}
