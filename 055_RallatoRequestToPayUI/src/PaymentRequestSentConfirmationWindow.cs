using System.Windows;
using Rallato.RequestToPay.Entities;

namespace Rallato.RequestToPay.UI {
	public partial class PaymentRequestSentConfirmationWindow :
			Window,
			IPaymentRequestSentConfirmationWindow {

		/// <summary>
		/// DataContext must be a SendPaymentRequestByTextViewModel, or the cast fails when this
		/// property is read.
		/// </summary>
		private SendPaymentRequestByTextViewModel ViewModel =>
				( SendPaymentRequestByTextViewModel )DataContext;

		public PaymentRequestSentConfirmationWindow() {
			InitializeComponent();
		}

		public void View( object vm ) {
			Bind( vm );
			ShowDialog();
		}

		private void Bind( object vm ) {
			// The cast throws for any other view model, before the window is shown.
			DataContext = ( SendPaymentRequestByTextViewModel )vm;
		}

		public void ViewModeless( object vm ) {
			Bind( vm );
			Show();
		}

		public void CloseView() {
			Close();
		}

		/// <summary>
		/// Runs method on the dispatcher thread, blocking the caller until it finishes.
		/// </summary>
		public void ExecuteOrInvoke( System.Action method ) {
			// Check if we can access UI elements from current thread.
			if ( !Dispatcher.CheckAccess() ) {
				// UI elements cannot be accessed from current thread.
				Dispatcher.Invoke( method );
				return;
			}

			method.Invoke();
		}
	}
}
