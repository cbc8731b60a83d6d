using Rallato.PaymentImport.Notification;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using System;
using System.Windows;

namespace Rallato.PaymentImport.UI
{
	/// <summary>
	/// Interaction logic for NotificationPendingImportPaymentsView.xaml
	/// </summary>
	public partial class NotificationPendingImportPaymentsView : Window, IPendingImportPaymentsView
	{
		#region Members

		private readonly ILog log = Logging.MakeLogger (typeof (NotificationPendingImportPaymentsView));

		private Rect desktopWorkingArea;

		#endregion Members

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public NotificationPendingImportPaymentsView()
		{
			// The work area is read once, so a later taskbar or resolution change is not picked up
			// by this window.
			desktopWorkingArea = SystemParameters.WorkArea;
			InitializeComponent();
		}

		#endregion Constructors

		#region IView<PendingImportPaymentsViewModel>

		/// <summary>
		/// Modal display is not supported.
		/// </summary>
		/// <param name="vm">The vm.</param>
		public void View(PendingImportPaymentsViewModel vm)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Views the specified view model modelessly.
		/// </summary>
		/// <param name="viewModel">The view model</param>
		public void ViewModeless(PendingImportPaymentsViewModel viewModel)
		{
			try {
				// Calls from other threads re-enter this method on the UI thread and return, so
				// the code below always runs on the UI thread.
				if (!Dispatcher.CheckAccess()) {
					Dispatcher.Invoke(() => {
						ViewModeless(viewModel);
					});
					return;
				}
				// The slide starts one window width past the right edge (off screen) and ends
				// flush with it. For example, with Right=1920 and Width=350 it moves from 2270 to
				// 1570.
				viewModel.FromValue = desktopWorkingArea.Right + Width;
				viewModel.ToValue = desktopWorkingArea.Right - Width;
				DataContext = viewModel;
				Show();
			} catch (Exception e) {
				// Failures are logged rather than thrown, so a notification that cannot be shown
				// never stops the caller.
				log.Error(e.Message);
			}
		}

		#endregion IView<PendingImportPaymentsViewModel>

		#region IClosable

		/// <summary>
		/// Closes the view.
		/// </summary>
		public void CloseView()
		{
			Close();
		}

		#endregion IClosable

		#region Event Handlers

		private void MainWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// Places the window in the bottom-right corner of the work area, above the taskbar.
			Left = desktopWorkingArea.Right - Width;
			Top = desktopWorkingArea.Bottom - Height;
		}

		#endregion Event Handlers

		#region IInvoker

		/// <summary>
		/// Custom implementation of Execute or Invoke
		/// </summary>
		/// <param name="method">The method.</param>
		public void ExecuteOrInvoke(Action method)
		{
			// If this method is called from another thread other than creator One,
			if (!Dispatcher.CheckAccess()) {
				Dispatcher.Invoke(method);
			} else {
				//executes the ExecuteOrInvoke() method on this particular thread
				method();
			}
		}

		#endregion IInvoker
	}
}
