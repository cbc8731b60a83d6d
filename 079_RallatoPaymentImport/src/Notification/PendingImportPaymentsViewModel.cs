/*
 * View model behind the pending-payments notification. DoNotShowAgainToday has no field of its
 * own: it reads and writes the service's ShowNotificationToday, so toggling it persists through
 * the service. Close and Process commands are created once from the command factory, and each
 * receives the closable view. Process closes the view and then asks the service to open the import
 * payment dialog.
 */
using Rallato.PaymentImport.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using System.Windows.Input;

namespace Rallato.PaymentImport.Notification
{
	public class PendingImportPaymentsViewModel : BaseViewModel
	{
		private readonly IShowPendingImportPaymentsNotificationService notificationService;
		private ICommand closeCommand;
		private ICommand processCommand;

		public PendingImportPaymentsViewModel(IInvoker invoker, IShowPendingImportPaymentsNotificationService notificationService, ICommandFactory commandFactory) : base(invoker)
		{
			this.notificationService = notificationService;
			CommandFactory = commandFactory;
		}

		/// <summary>
		/// With no service, DoNotShowAgainToday reads as false.
		/// </summary>
		public PendingImportPaymentsViewModel() : base(null) { }

		public string Title { get; set; }

		public string Notification { get; set; }

		public bool DoNotShowAgainToday
		{
			get => notificationService != null && !notificationService.ShowNotificationToday;
			set
			{
				notificationService.ShowNotificationToday = !value;
				NotifyPropertyChanged(nameof(DoNotShowAgainToday));
			}
		}
		public double FromValue { get; set; }
		public double ToValue { get; set; }

		public ICommand CloseCommand => closeCommand ?? (closeCommand = CommandFactory.Make<IClosable>(Close));

		private void Close(IClosable view)
		{
			view.CloseView();
		}

		public ICommand ProcessCommand => processCommand ?? (processCommand = CommandFactory.Make<IClosable>(Process));

		private void Process(IClosable view)
		{
			view.CloseView();
			notificationService.LaunchImportPaymentDialog();
		}
	}
}
