using System.Windows;

namespace Rallato.RequestToPay.UI {
	public partial class RequestToPayEnrollmentWidow : Window, IRequestToPayEnrollmentWindow {

		#region Properties
		/// <summary>
		/// DataContext must be a RequestToPayEnrollmentViewModel, or the cast fails when this
		/// property is read.
		/// </summary>
		private RequestToPayEnrollmentViewModel ViewModel =>
				( RequestToPayEnrollmentViewModel )DataContext;
		#endregion

		public RequestToPayEnrollmentWidow() {
			InitializeComponent();
		}
		private void Bind( RequestToPayEnrollmentViewModel vm ) {
			DataContext = vm;
		}

		public void View( RequestToPayEnrollmentViewModel vm ) {
			Bind( vm );
			// Modal: blocks the caller until the window closes.
			ShowDialog();
		}
		public void ViewModeless( RequestToPayEnrollmentViewModel vm ) {
			Bind( vm );
			Show();
		}

		public void CloseView() {
			Close();
		}

		/// <summary>
		/// Marshals method onto the window's dispatcher and waits for it when called from another
		/// thread.
		/// </summary>
		public void ExecuteOrInvoke( System.Action method ) {
			// Check if we can access UI elements from current thread.
			if ( !Dispatcher.CheckAccess() ) {
				// UI elements cannot be accessed from current thread.
				// We ned to "Invoke" the specified method to use UI thread.
				Dispatcher.Invoke( method );
				return;
			}

			// Execute the method withit current thread.
			method.Invoke();
		}
	}
}
