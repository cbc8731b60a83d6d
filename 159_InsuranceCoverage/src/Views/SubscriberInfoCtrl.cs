/*
 * Shows the subscriber and patient benefit details of one dental insurance view model. Bind stores
 * the view model, sets the mnemonics, patient name and orphan visibility directly from it, then
 * clears and rebuilds every data binding, so calling Bind again swaps view models instead of
 * stacking bindings. The handlers push the pickers' checkbox state back to the view model, move a
 * date at or before the oldest date to today when a picker opens, and forward button clicks to
 * view-model commands. The click and ValueChanged handlers read _viewModel, so Bind must run
 * before the user works with the control.
 */
using System;
using System.Windows.Forms;

using Brivino.Gui.Mvvm;
using Brivino.Gui.Mvvm.WinForms;

using InsuranceCoverage.Interfaces;
using InsuranceCoverage.ViewModels;

using DateTime = System.DateTime;

namespace InsuranceCoverage.Views
{
	/// <summary>
	/// User Control to display Subscriber info in patient benefits.
	/// </summary>
	public partial class SubscriberInfoCtrl : UserControl
	{
		/// <summary>
		/// Set by each Bind call and read by the click and ValueChanged handlers.
		/// </summary>
		private IDentalInsuranceBenefitViewModel _viewModel;
		/// <summary>
		/// Equals the MinValue both pickers get in InitializeComponent, so the DropDown handlers
		/// treat a value at that minimum as unset.
		/// </summary>
		private DateTime _oldestDate = new DateTime( 1753, 1, 1 );
		/// <summary>
		/// Keeps the view model's DateFormat from being applied more than once; a later Bind with a
		/// different view model keeps the first format.
		/// </summary>
		private bool dateFormatApplied;

		/// <summary>
		/// Constructor
		/// </summary>
		public SubscriberInfoCtrl( )
		{
			InitializeComponent( );
			toolTip1.SetToolTip( SubscriberBenefitBeginDateDTP, "Benefit Begin Date for the Subscriber" );
			toolTip1.SetToolTip( PatientBenefitBeginDateDTP, "Benefit Begin Date for the Patient" );
		}

		private void InitSusbscriberInfoIsEditable( bool isSubscriberInfoEditable )
		{
			if( isSubscriberInfoEditable )
			{
				label_SubscriberId.Text = "Subscriber &ID:";
				SignatureOnFileLabel.Text = "Signature on &File:";
				return;
			}

			label_SubscriberId.Text = "Subscriber ID:";
			SignatureOnFileLabel.Text = "Signature on File:";
		}

		/// <summary>
		/// Binds the view model.
		/// </summary>
		/// <param name="vm"></param>
		public void Bind( IDentalInsuranceBenefitViewModel vm )
		{
			_viewModel = vm;

			// Runs on the first Bind only, because the flag is never reset.
			if( !dateFormatApplied )
			{
				SubscriberBenefitBeginDateDTP.CustomFormat = _viewModel.DateFormat;
				PatientBenefitBeginDateDTP.CustomFormat = _viewModel.DateFormat;
				dateFormatApplied = true;
			}

			// Mnemonics are set once per Bind from the flag's current value; unlike the Enabled
			// bindings below, they do not follow later changes to it.
			this.InitSusbscriberInfoIsEditable( _viewModel.IsSubscriberInfoEditable );

			// Set once here, not bound, so later changes to PatientName show only after another
			// Bind.
			patientNameTextLabel.Text = _viewModel.PatientName;

			// An orphaned plan hides the date labels and pickers and shows the warning, which sits
			// at the same spot as the patient date label.
			label_BenefitBeginDate.Visible = !_viewModel.IsOrphaned;
			PatientBenefitBeginDateLbl.Visible = !_viewModel.IsOrphaned;
			SubscriberBenefitBeginDateDTP.Visible = !_viewModel.IsOrphaned;
			PatientBenefitBeginDateDTP.Visible = !_viewModel.IsOrphaned;
			labelOrphanedInsWarning.Visible = _viewModel.IsOrphaned;
			// '\0' turns masking off; '#' hides every character of the ID.
			SubscriberIdTB.PasswordChar = _viewModel.SubscriberIdUnmasked ? '\0' : '#';
			// Called by hand because changing PasswordChar leaves Text unchanged, and the tooltip
			// must follow the new masking.
			SubscriberIdTB_TextChanged( this, EventArgs.Empty );
			// Clearing every bound control first means no binding to an earlier view model
			// survives a repeated Bind.
			SubscriberBenefitBeginDateDTP.DataBindings.Clear( );
			PatientBenefitBeginDateDTP.DataBindings.Clear( );
			switchInsuranceButton.DataBindings.Clear( );
			label_SubscriberId.DataBindings.Clear( );
			SubscriberIdTB.DataBindings.Clear( );
			AssignmentBenefitsCheckBox.DataBindings.Clear( );
			SignatureOnFileLabel.DataBindings.Clear( );
			ReleaseInformationCheckBox.DataBindings.Clear( );
			SubscriberNameLbl.DataBindings.Clear( );
			// Each call passes the control property, the view model, its property name, true and
			// OnPropertyChanged; all the calls below use the same pattern.
			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				SubscriberBenefitBeginDateDTP.DataBindings,
				"Enabled",
				_viewModel,
				"BenefitBeginDateEnabled",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				SubscriberBenefitBeginDateDTP.DataBindings,
				"Value",
				_viewModel,
				"SubscriberBenefitBeginDate",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				SubscriberBenefitBeginDateDTP.DataBindings,
				"Checked",
				_viewModel,
				"SubscriberBenefitBeginDateIsChecked",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			// Both pickers share BenefitBeginDateEnabled, so they are always enabled or disabled
			// together.
			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				PatientBenefitBeginDateDTP.DataBindings,
				"Enabled",
				_viewModel,
				"BenefitBeginDateEnabled",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				PatientBenefitBeginDateDTP.DataBindings,
				"Value",
				_viewModel,
				"PatientBenefitBeginDate",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				PatientBenefitBeginDateDTP.DataBindings,
				"Checked",
				_viewModel,
				"PatientBenefitBeginDateIsChecked",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				switchInsuranceButton.DataBindings,
				"Text",
				_viewModel,
				"SwitchInsuranceButtonText",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			BindingHelper.CreateBinding(
				switchInsuranceButton.DataBindings,
				"Visible",
				_viewModel,
				"ShowInsuranceSwitchButton",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			// One flag, IsSubscriberInfoEditable, drives Enabled on the ID label, ID box, both
			// checkboxes and the signature label.
			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				label_SubscriberId.DataBindings,
				"Enabled",
				_viewModel,
				"IsSubscriberInfoEditable",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				SubscriberIdTB.DataBindings,
				"Enabled",
				_viewModel,
				"IsSubscriberInfoEditable",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				SubscriberIdTB.DataBindings,
				"Text",
				_viewModel,
				"SubscriberIdNum",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				AssignmentBenefitsCheckBox.DataBindings,
				"Enabled",
				_viewModel,
				"IsSubscriberInfoEditable",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				AssignmentBenefitsCheckBox.DataBindings,
				"Checked",
				_viewModel,
				"AssignmentOfBenefitsChecked",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				SignatureOnFileLabel.DataBindings,
				"Enabled",
				_viewModel,
				"IsSubscriberInfoEditable",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				ReleaseInformationCheckBox.DataBindings,
				"Enabled",
				_viewModel,
				"IsSubscriberInfoEditable",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				ReleaseInformationCheckBox.DataBindings,
				"Checked",
				_viewModel,
				"ReleaseOfInformationChecked",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );

			Brivino.Gui.Mvvm.WinForms.BindingHelper.CreateBinding(
				SubscriberNameLbl.DataBindings,
				"Text",
				_viewModel,
				"SubscriberName",
				true,
				System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged );
		}

		private void ContinuingCareBtn_Click( object sender, EventArgs e )
		{
			// Passes the control's window handle as the command parameter.
			_viewModel.LaunchContinuingCreditCommand.Execute( this.Handle );
		}

		private void SubscriberBenefitBeginDateDTP_ValueChanged( object sender, EventArgs e )
		{
			// Toggling the picker's checkbox also raises ValueChanged, so the view model sees an
			// unchecked date right away.
			_viewModel.SubscriberBenefitBeginDateIsChecked = SubscriberBenefitBeginDateDTP.Checked;
		}

		private void PatientBenefitBeginDateDTP_ValueChanged( object sender, EventArgs e )
		{
			_viewModel.PatientBenefitBeginDateIsChecked = PatientBenefitBeginDateDTP.Checked;
		}

		private void SubscriberBenefitBeginDateDTP_DropDown( object sender, EventArgs e )
		{
			// For example, a value of 1/1/1753 is moved to today, so the calendar opens on the
			// current month rather than the minimum.
			if( SubscriberBenefitBeginDateDTP.Value <= _oldestDate )
			{
				SubscriberBenefitBeginDateDTP.Value = DateTime.Today;
			}
		}

		private void PatientBenefitBeginDateDTP_DropDown( object sender, EventArgs e )
		{
			if( PatientBenefitBeginDateDTP.Value <= _oldestDate )
			{
				PatientBenefitBeginDateDTP.Value = DateTime.Today;
			}
		}

		private void SubscriberIdTB_TextChanged( object sender, EventArgs e )
		{
			// The tooltip shows the full current text of the ID box only when the ID is not masked.
			toolTip1.SetToolTip( this.SubscriberIdTB, this.SubscriberIdTB.PasswordChar == '\0' ? this.SubscriberIdTB.Text : string.Empty );
		}

		private void SwitchInsuranceButton_Click( object sender, EventArgs e )
		{
			// The command is given no parameter.
			_viewModel.SwitchInsuranceCommand.Execute( null );
		}
	}
}
