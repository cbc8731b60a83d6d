using System;
using System.Linq;
using System.Windows.Forms;

using Rallato.Controls.Welvavel;

using Brivino.Gui.Mvvm;

using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Views
{
	/// <summary>
	/// Dialog form to select an insurance carrier.
	/// </summary>
	public partial class SelectInsuranceCarrierForm : Form, IView<ISelectInsuranceCarrierViewModel>
	{
		/// <summary>
		/// Only View sets this. Load and the event handlers read it, so the form must be opened
		/// through View and never shown directly.
		/// </summary>
		private ISelectInsuranceCarrierViewModel ViewModel;

		/// <summary>
		/// Constructor
		/// </summary>
		public SelectInsuranceCarrierForm()
		{
			this.InitializeComponent();
		}

		private void OkBtn_Click( object sender, EventArgs e )
		{
			this.ProcessOk();
		}

		private void ProcessOk()
		{
			// The OK result is stored on the view model, not on the form, so callers read it there
			// once ShowDialog returns. Cancel closes without setting it.
			ViewModel.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Tell whatever is implementing this interface to run method.
		/// Making it cross thread.
		/// </summary>
		/// <param name="method">Method to run</param>
		public void ExecuteOrInvoke( Action method )
		{
			// Invoke blocks the calling thread until the method has run on the UI thread.
			if( InvokeRequired )
			{
				this.Invoke( method );
			}
			else
			{
				method.Invoke( );
			}
		}

		/// <summary>
		/// Shows Modal Dialog box.
		/// </summary>
		/// <param name="vm">View model</param>
		public void View( ISelectInsuranceCarrierViewModel vm )
		{
			ViewModel = vm;

			// CenterParent only takes effect because the form is shown with ShowDialog.
			StartPosition = FormStartPosition.CenterParent;
			this.ShowDialog( );
		}

		/// <summary>
		/// Not supported for this Form.
		/// </summary>
		/// <param name="vm"></param>
		/// <exception cref="System.NotSupportedException"></exception>
		public void ViewModeless( ISelectInsuranceCarrierViewModel vm )
		{
			throw new System.NotSupportedException( );
		}

		/// <summary>
		/// Not supported for this Form.
		/// </summary>
		/// <exception cref="System.NotSupportedException"></exception>
		public void CloseView( )
		{
			throw new NotSupportedException( );
		}

		private void SelectInsuranceCarrierForm_Load( object sender, EventArgs e )
		{
			// This runs on Load, which comes after View has stored the view model, so the view
			// model is available here.
			insuranceCarrierControl.MultiRowSelect = ViewModel.IsMultiSelectEnabled;
			insuranceCarrierControl.SetObjects( ViewModel.Carriers );
		}

		private void CancelBtn_Click( object sender, EventArgs e )
		{
			this.Close( );
		}

		private void InsuranceCarrierControl_SelectionChanged( object sender, EventArgs e )
		{
			// If SelectedObjects is null, Selected becomes null rather than an empty list.
			ViewModel.Selected = insuranceCarrierControl.SelectedObjects?.Cast<InsuranceCarrier>( )?.ToList( );
		}

		/// <summary>
		/// The designer sets cell editing to start on double-click, so double-clicking a row
		/// accepts the dialog just like OK.
		/// </summary>
		private void insuranceCarrierControl_CellEditStarting( object sender, CellEditEventArgs e )
		{
			this.ProcessOk( );
		}
	}
}
