/*
 * A payment-import window that hands its view model to WPF binding, shown either modally or
 * modelessly, and forwards button clicks to that view model's commands. Grid selection is pushed
 * into the view model on each change, and a search box filters the grid by matching the search
 * text against several payment fields. ExecuteOrInvoke lets callers on other threads run work on
 * the window's dispatcher thread. View or ViewModeless must set the DataContext before any handler
 * that reads ViewModel runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Rallato.Common;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.ImportOnlinePayments;
using Brivino.Gui.Mvvm;

namespace Rallato.PaymentImport.UI
{
	/// <summary>
	/// Interaction logic for ImportOnlinePaymentsView.xaml
	/// </summary>
	public partial class ImportOnlinePaymentsView : Window, IImportOnlinePaymentsView
	{
		#region Implementation

		/// <summary>
		/// Returns null while DataContext is unset, so handlers would then throw; a DataContext of
		/// another type throws on the cast.
		/// </summary>
		private ImportOnlinePaymentsViewModel ViewModel => (ImportOnlinePaymentsViewModel)DataContext;

		#endregion Implementation

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ImportOnlinePaymentsView"/> class.
		/// </summary>
		public ImportOnlinePaymentsView()
		{
			InitializeComponent();
		}

		#endregion Constructors

		#region IImportOnlinePaymentsView Members

		/// <summary>
		/// Views the specified build view model.
		/// </summary>
		/// <param name="buildViewModel">The build view model.</param>
		public void View(ImportOnlinePaymentsViewModel buildViewModel)
		{
			DataContext = buildViewModel;
			// Blocks the caller until the window closes.
			ShowDialog();
		}

		/// <summary>
		/// Views the specified view model modelessly.
		/// </summary>
		/// <param name="vm">The ViewModel</param>
		public void ViewModeless(ImportOnlinePaymentsViewModel vm)
		{
			DataContext = vm;
			// Returns at once, unlike View.
			Show();
		}

		#endregion IImportOnlinePaymentsView Members

		#region Event Handlers

		private void Settings_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.SettingsCommand.Execute(this);
		}

		private void PostSelected_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.PostCommand.Execute(this);
		}

		private void RemoveSelected_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.RemoveCommand.Execute(this);
		}

		private void ButtonCollapseInfoView_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.IsPatientInfoColumnVisible = !ViewModel.IsPatientInfoColumnVisible;
		}

		private void ButtonSelectAll_Click(object sender, RoutedEventArgs e)
		{
			// If everything is selected, unselect all
			if (dataGridPayments.SelectedItems.Count == dataGridPayments.Items.Count) {
				dataGridPayments.UnselectAll();
			} else {
				dataGridPayments.SelectAll();
			}
			// Gives keyboard focus back to the grid after the button took it.
			dataGridPayments.Focus();
		}

		private void dataGridPayments_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Runs on every selection change, so Post and Remove see the grid's current selection.
			ViewModel.SelectedPayments = dataGridPayments.SelectedItems;
		}

		private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Makes the default view re-apply its filtering so the grid follows the new search
			// text.
			CollectionViewSource.GetDefaultView(dataGridPayments.ItemsSource).Refresh();
		}

		private void CVSImportOnlinePayments_OnFilter(object sender, FilterEventArgs e)
		{
			// Items that are not payment wrappers, and an empty search, are always shown.
			if (!(e.Item is OnlinePaymentWithPatientDataWrapper onlinePayment) || string.IsNullOrEmpty(ViewModel.SearchText)) {
				e.Accepted = true;
				return;
			}

			// Both sides are lowercased, so matching ignores case.
			string searchString = ViewModel.SearchText.ToLower();

			// One matching field is enough. The amount is formatted as currency: in en-US, 12.5
			// becomes "$12.50", which a search for "12.5" matches.
			if (onlinePayment.PatientName.ToLower().Contains(searchString) ||
				onlinePayment.TransactionAmount.ToString("C").Contains(searchString) ||
				onlinePayment.PaymentType.ToLower().Contains(searchString) ||
				onlinePayment.SourceField.ToString().ToLower().Contains(searchString) ||
				onlinePayment.TransactionDate.ToString(RegionSpecificStringGetter.GetDateFormat()).ToLower().Contains(searchString)) {
				e.Accepted = true;
				return;
			}

			e.Accepted = false;
		}

		#endregion Event Handlers

		#region ICloseable Members

		public void CloseView()
		{
			Close();
		}

		private void Close_Click(object sender, RoutedEventArgs e)
		{
			CloseView();
		}

		#endregion ICloseable Members

		#region IInvoker Members

		public void ExecuteOrInvoke(Action method)
		{
			if (!Dispatcher.CheckAccess()) {
				// Invoke runs the action synchronously on the dispatcher thread and blocks the
				// calling thread until it finishes.
				Dispatcher.Invoke(method);
			} else {
				//executes the ExecuteOrInvoke() method on this particular thread
				method();
			}
		}

		#endregion IInvoker Members

		private void Ledger_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.LaunchLedgerCommand.Execute(this);
		}
	}
}
