/*
 * Edits one employee's time-clock setup record at a time, covering regular pay, overtime
 * percentage and hour limits, auto punch-out time and report inclusion, plus a shared time display
 * format. Picking an employee in the list loads that record's values into the controls. Before
 * moving to another employee or closing with OK, the dialog compares the controls with the stored
 * record, validates them and writes any change back, first with Update and then with Insert.
 * TextChanged handlers strip non-digits and show inline range errors. The _isTextValidationEnabled
 * flag stops those handlers while the code itself is filling or rewriting the controls.
 */
using System;
using System.Drawing;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Controls.Core.Misc;
using Rallato.Persist.Core;
using Rallato.POAssist;
using System.Windows.Forms;
using Rallato.Common.Security;
using Rallato.TimeClock.Properties;
using Rallato.Shared.Legacy;
using Rallato.Shared.Forms;
using Rallato.PORep.Misc;
using Rallato.PORep.TimeClock;
using Rallato.Controls.Core.DataProviders;
using Rallato.Controls.Welvavel;

namespace Rallato.TimeClock
{
	public class TimeClockSetup : Form, Rallato.SettingsEngine.ISettingEngineAware
	{

		/// <summary>
		/// Inclusive bounds checked by DataValidation and by the inline error handlers, for example
		/// 101 to 1000 for the overtime percentage.
		/// </summary>
		private const short MinDayHours = 1;
		private const short MaxDayHours = 24;
		private const short MinWeekHours = 1;
		private const short MaxWeekHours = 168;
		private const short MinPercentPay = 101;
		private const short MaxPercentPay = 1000;
		private const short DefaultWeekHours = 40;
		private const short DefaultDayHours = 8;
		private const short DefaultPercentPay = 150;
		/// <summary>
		/// Upper limit for the pay amount, used on save and when the pay box loses focus.
		/// </summary>
		private static readonly decimal MaxSalary = 999999999.99M;
		/// <summary>
		/// A zero span stored as AutoPunchTimeout means that auto punch-out is off.
		/// </summary>
		private readonly TimeSpan _emptyTimeSpan;
		/// <summary>
		/// Employee whose record the controls show. It is compared, validated and saved when the
		/// selection moves or the dialog closes, and it stays null until the first selection.
		/// </summary>
		private POAssist.Provider _previouslySelectedEmployee;
		/// <summary>
		/// While false, the text handlers neither strip input nor set error icons.
		/// </summary>
		private bool _isTextValidationEnabled;
		private GroupBox groupBox2;
		private RadioButton hourlyRdBtn;
		private GroupBox groupBox3;
		private RadioButton noPunchRdBtn;
		private RadioButton autoPunchRdBtn;
		private GroupBox groupBox4;
		private RadioButton percentPayRadioButton;
		private Button okButton;
		private Button cancelButton;
		private RadioButton salaryRdBtn;
		private Label payRateLbl;
		private TextBox percentPayTextBox;
		private TextBox workWeekHoursTextBox;
		private RadioButton noOvertimeRadioButton;
		private CheckBox includeOnReportChk;
		private DateTimePicker autoPunchTimePicker;
		private ComboBox timeFormatComboBox;
		private GroupBox groupBox1;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider invalidAutopunchErrorProvider;
		private CheckBox workWeekHoursCheckBox;
		private CheckBox workDayHoursCheckBox;
		private TextBox workDayHoursTextBox;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider percentPayError;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider workHoursErrorProvider;
		private Rallato.Controls.Core.Misc.RallatoErrorProvider payRateErrorProvider;
		private Rallato.Controls.Core.Text.MoneyControl annualPayEdit;
		private Label label1;
		private System.ComponentModel.IContainer components;
		private Rallato.Controls.Core.List.ProviderListControl selectProviderList;

		public TimeClockSetup()
		{
			_emptyTimeSpan = new TimeSpan( 0, 0, 0);
			_isTextValidationEnabled = true;
			InitializeComponent();
		}

		/// <summary>
		/// Empty or non-numeric text fails TryParse and reads as 0, which then fails the 101 to
		/// 1000 range check. The setter also clears any error icon left from earlier text.
		/// </summary>
		public short PayPercent
		{
			get
			{
				short result;
				short.TryParse( percentPayTextBox.Text, out result);
				return result;
			}
			set
			{
				percentPayTextBox.Text = value.ToString();
				percentPayError.SetError( percentPayTextBox, null);
			}
		}

		public short WorkWeekHours
		{
			get
			{
				short result;
				short.TryParse( workWeekHoursTextBox.Text, out result);
				return result;
			}
			set
			{
				workWeekHoursTextBox.Text = value.ToString();
				workHoursErrorProvider.SetError(workWeekHoursTextBox, null);
			}
		}

		public short WorkDayHours
		{
			get
			{
				short result;
				short.TryParse(workDayHoursTextBox.Text, out result);
				return result;
			}
			set
			{
				workDayHoursTextBox.Text = value.ToString();
				workHoursErrorProvider.SetError(workDayHoursTextBox, null);
			}
		}

		/// <summary>
		/// Reads false whenever overtime is off, even if the box stays checked, so a hidden check
		/// mark never reaches the saved record.
		/// </summary>
		public bool UseWorkDayHours
		{
			get
			{
				return percentPayRadioButton.Checked &&
				       workDayHoursCheckBox.Checked;
			}
			set
			{
				workDayHoursCheckBox.Checked = value;
			}
		}

		public bool UseWorkWeekHours
		{
			get
			{
				return UsePercentPay &&
				       workWeekHoursCheckBox.Checked;
			}
			set
			{
				workWeekHoursCheckBox.Checked = value;
			}
		}

		public bool UsePercentPay
		{
			get
			{
				return percentPayRadioButton.Checked;
			}
			set
			{
				// Sets the partner radio as well, so the two overtime choices stay exclusive.
				percentPayRadioButton.Checked = value;
				noOvertimeRadioButton.Checked = !value;
			}
		}

		public decimal AnnualPay
		{
			get
			{
				return annualPayEdit.Value;
			}
			set
			{
				annualPayEdit.Value = value;
			}
		}

		public TimeSpan AutoPunchTime
		{
			get
			{
				// Seconds and the date part are dropped, so only hour and minute are stored.
				return new TimeSpan(autoPunchTimePicker.Value.Hour, autoPunchTimePicker.Value.Minute, 0);
			}
			set
			{
				// The picker needs a full date, so the span is added to today's server date. A
				// zero span shows as midnight.
				autoPunchTimePicker.Value = ServerTime.Now.Date + value;
			}
		}
		public SettingsEngine.SettingsArray GetSaveSettings()
		{
			var returnValue = new SettingsEngine.SettingsArray();
			returnValue.AddFormInfo(this, true, false);
			return returnValue;
		}
		public void ApplySavedSettings(SettingsEngine.SettingInfo info, SettingsEngine.SettingsArray settings)
		{
			settings.ApplyFormInfo(this);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Users without the setup right get an exception instead of the dialog.
			if (!DesignMode && Password.CheckRights(EPermission.TimeClockSetup, (short) 1) == false)
			{
				throw new Exception("Invalid password rights.");
			}
			if (RallatoSysCache.Users.All.Count == 0)
			{
				MessageBox.Show( TCStrTable.NoEmployeesMsg, TCStrTable.RallatoTimeClock);
				Close();
			}
			// Layout saved under "TCSetup" is restored here and written back in OnClosed.
			SettingsEngine.SettingsEngine.ApplySettingFile(this, "TCSetup");
			BringToFront();
			SetControlBindings();
			selectProviderList.DataSourceProvider = new ProviderStaffDataProvider( EUserFilter.PrimarySecondaryStaff);
			// The handler is attached after the data source is set, so filling the list does not
			// raise a selection change before the form is ready.
			selectProviderList.SelectionChanged += OnProviderSelectionChanged;
			// The option is stored 1-based and the combo is 0-based. The default 1 selects the
			// first entry, and a stored 3 selects "Use 24 Hour Clock".
			timeFormatComboBox.SelectedIndex = OptionsRecord.GetOptionsValue("TimeClock", "TimeFormat", 1) - 1;
		}		

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (DialogResult != DialogResult.OK)
			{
				// On Cancel with unsaved edits, answering No keeps the dialog open and Yes lets it
				// close.
				if (_previouslySelectedEmployee != null && IsChangesHaveBeenMade(_previouslySelectedEmployee.TimeClockSetup))
				{
					e.Cancel = MessageBox.Show( this, TCStrTable.SaveEmployeeSetup, TCStrTable.RallatoTimeClock, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No;
				}
			}
			else
			{
				// With OK, closing is stopped while the current entries are invalid. Otherwise the
				// selected employee, if any, is saved.
				e.Cancel = !DataValidation();
				if (!e.Cancel && _previouslySelectedEmployee != null)
				{
					SyncAndSaveSetupRecord(_previouslySelectedEmployee.TimeClockSetup);
				}
			}
		}
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);
			SettingsEngine.SettingsEngine.GenerateSettingFile(this, "TCSetup");
			OptionsRecord.SetOptionsValue("TimeClock", "TimeFormat", timeFormatComboBox.SelectedIndex + 1);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose (disposing);
		}

		private void OnProviderSelectionChanged(object sender, EventArgs e)
		{
			try
			{
				_isTextValidationEnabled = false;
				// Leave is detached so that focus changes caused by validation or reselection do
				// not run the pay check midway.
				annualPayEdit.Leave -= AnnualPayEdit_Leave;
				if (_previouslySelectedEmployee != null && IsChangesHaveBeenMade(_previouslySelectedEmployee.TimeClockSetup))
				{
					// Invalid edits block the switch. The list goes back to the previous employee
					// with this handler detached, so the reselection does not re-enter it.
					if (!DataValidation())
					{
						selectProviderList.SelectionChanged -= OnProviderSelectionChanged;
						selectProviderList.SelectItemByProviderId(_previouslySelectedEmployee.ProviderId, true);
						selectProviderList.SelectionChanged += OnProviderSelectionChanged;
						return;
					}
					else
					{
						SyncAndSaveSetupRecord( _previouslySelectedEmployee.TimeClockSetup);
					}
				}
				string employeeId = selectProviderList.SelectedProviderId;
				if (employeeId != null)
				{
					_previouslySelectedEmployee = RallatoSysCache.Users.FindById(employeeId);
					// Validation and unhooked events are restored in the finally block even after
					// the early return.
					ApplyRowValuesToDialog(_previouslySelectedEmployee.TimeClockSetup);
				}
			}
			finally
			{
				_isTextValidationEnabled = true;
				annualPayEdit.Leave += AnnualPayEdit_Leave;
			}
		}

		/// <summary>
		/// Enables controls in a chain: Hourly enables the percent radio, the percent radio enables
		/// the percent box and both hour check boxes, and each check box enables its own text box.
		/// Salaried employees therefore cannot pick overtime.
		/// </summary>
		private void SetControlBindings()
		{
			autoPunchTimePicker.DataBindings.Add("Enabled", autoPunchRdBtn, "Checked");
			percentPayTextBox.DataBindings.Add("Enabled", percentPayRadioButton, "Checked");
			workWeekHoursCheckBox.DataBindings.Add("Enabled", percentPayRadioButton, "Checked");
			workDayHoursCheckBox.DataBindings.Add("Enabled", percentPayRadioButton, "Checked");
			workWeekHoursTextBox.DataBindings.Add("Enabled", workWeekHoursCheckBox, "Checked");
			workDayHoursTextBox.DataBindings.Add("Enabled", workDayHoursCheckBox, "Checked");
			percentPayRadioButton.DataBindings.Add("Enabled", hourlyRdBtn, "Checked");
		}

		private void ApplyRowValuesToDialog(TimeClockSetupRecord timeClockSetupRecord)
		{
			// An OvertimePayrate of 0 means no overtime. Setting this raises the radio's handler,
			// which writes a PayPercent that the next line replaces.
			UsePercentPay = timeClockSetupRecord.OvertimePayrate != 0;
			if (UsePercentPay == true)
			{
				PayPercent = timeClockSetupRecord.OvertimePayrate; 
				UseWorkDayHours = timeClockSetupRecord.WorkDayHours > 0;
				// An hour count of 0 means the limit is unused, so the box shows the default. For
				// example, day 0 and week 40 leave Day unchecked showing 8 and Week checked
				// showing 40.
				WorkDayHours = (UseWorkDayHours == false) ? DefaultDayHours : timeClockSetupRecord.WorkDayHours;
				UseWorkWeekHours = timeClockSetupRecord.WorkWeekHours > 0;
				WorkWeekHours =
					(UseWorkWeekHours == false) ? DefaultWeekHours : timeClockSetupRecord.WorkWeekHours;
			}
			else
			{
				UseWorkDayHours = false;
				UseWorkWeekHours = false;
				WorkWeekHours = DefaultWeekHours;
				WorkDayHours = DefaultDayHours;
			}
			// Changing these radios runs SalaryrdBtn_CheckedChanged, which zeroes the pay, so
			// AnnualPay must be set after them, as it is on the last line.
			salaryRdBtn.Checked = timeClockSetupRecord.IsSalaried;
			hourlyRdBtn.Checked = !timeClockSetupRecord.IsSalaried;
			includeOnReportChk.Checked = timeClockSetupRecord.IncludeInReports;
			noPunchRdBtn.Checked = timeClockSetupRecord.AutoPunchTimeout == _emptyTimeSpan;
			autoPunchRdBtn.Checked = !noPunchRdBtn.Checked;
			AutoPunchTime = timeClockSetupRecord.AutoPunchTimeout;
			AnnualPay = timeClockSetupRecord.Payrate;
		}
		
		private void ApplyDialogSettingsToRow(TimeClockSetupRecord record)
		{
			// Overtime fields are zeroed whenever their feature is off, matching the meaning of 0
			// used when loading. DataValidation keeps the hour counts within the byte range before
			// saving.
			record.AutoPunchTimeout = noPunchRdBtn.Checked ? _emptyTimeSpan : AutoPunchTime;
			record.IncludeInReports = includeOnReportChk.Checked;
			record.IsSalaried = salaryRdBtn.Checked;
			record.OvertimePayrate = UsePercentPay ? PayPercent : (short) 0;
			record.Payrate = AnnualPay;
			record.WorkWeekHours = (byte) (UseWorkWeekHours ? WorkWeekHours : 0);
			record.WorkDayHours = (byte)(UseWorkDayHours ? WorkDayHours : 0);
		}

		private void SyncRowToDialog(TimeClockSetupRecord setupRecord)
		{
			// Copies the controls into the record only when they differ from it.
			if (IsChangesHaveBeenMade(setupRecord))
			{
				ApplyDialogSettingsToRow(setupRecord);
			}
		}

		private bool IsChangesHaveBeenMade(TimeClockSetupRecord setupRecord)
		{
			// A blank record is filled from the controls, then compared field by field. Any
			// difference in the seven saved fields counts as a change.
			var record = new TimeClockSetupRecord();
			ApplyDialogSettingsToRow(record);
			return setupRecord.WorkWeekHours != record.WorkWeekHours
				   || setupRecord.WorkDayHours != record.WorkDayHours
				|| setupRecord.OvertimePayrate != record.OvertimePayrate
				   || setupRecord.IncludeInReports != record.IncludeInReports
				   || setupRecord.AutoPunchTimeout != record.AutoPunchTimeout
				   || setupRecord.IsSalaried != record.IsSalaried
				   || setupRecord.Payrate != record.Payrate;
		}

		private bool DataValidation()
		{
			// Checks run in order and the first failure shows a message, focuses the offending
			// control and returns false. The percent check is written as <= 100 or >= 1001, the
			// same as 101 to 1000 inclusive.
			if (UsePercentPay)
			{
				if (PayPercent <= MinPercentPay - 1 || PayPercent >= MaxPercentPay + 1)
				{
					MessageBox.Show( TCStrTable.InvalidPayRate,
									TCStrTable.RallatoTimeClock,
									MessageBoxButtons.OK,
									MessageBoxIcon.Asterisk);
					percentPayTextBox.Focus();
					return false;
				}
				else if (!UseWorkWeekHours && !UseWorkDayHours)
				{
					MessageBox.Show(TCStrTable.InvalidRadioButton,
						TCStrTable.RallatoTimeClock,
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);
					workWeekHoursCheckBox.Focus();
					return false;
				}
				else if (UseWorkWeekHours)
				{
					if (WorkWeekHours < MinWeekHours || WorkWeekHours > MaxWeekHours)
					{
						MessageBox.Show( TCStrTable.InvalidWorkWeek,
										TCStrTable.RallatoTimeClock,
										MessageBoxButtons.OK,
										MessageBoxIcon.Asterisk);
						workWeekHoursTextBox.Focus();
						return false;
					}
				}
				if (UseWorkDayHours)
				{
					if (WorkDayHours < MinDayHours || WorkDayHours > MaxDayHours)
					{
						MessageBox.Show(TCStrTable.InvalidWorkDay,
										TCStrTable.RallatoTimeClock,
										MessageBoxButtons.OK,
										MessageBoxIcon.Asterisk);
						workDayHoursTextBox.Focus();
						return false;
					}
				}
			}
			// The pay range is checked whether or not overtime is on.
			if (AnnualPay < 0M || AnnualPay > MaxSalary)
			{
				MessageBox.Show( TCStrTable.InvalidPayRate, 
						 TCStrTable.RallatoTimeClock,
						 MessageBoxButtons.OK,
						 MessageBoxIcon.Asterisk);
				annualPayEdit.Focus();
				return false;
			}
			return true;
		}

		private void PercentPayEdit_TextChanged(object sender, EventArgs e)
		{
			if (_isTextValidationEnabled)
			{
				// Typing "4a0" leaves "40" before the range check runs.
				RemoveNonDigitsFromTextBox( percentPayTextBox);
				if (PayPercent < MinPercentPay || PayPercent > MaxPercentPay)
				{
					percentPayError.SetError( percentPayTextBox, $"\"% of Pay Rate\" must be from {MinPercentPay} to {MaxPercentPay}.");
				}
				else
				{
					percentPayError.SetError( percentPayTextBox, null);
				}
			}
		}

		private void OnWorkWeekHoursTextChanged(object sender, EventArgs e)
		{
			if (_isTextValidationEnabled)
			{
				RemoveNonDigitsFromTextBox( workWeekHoursTextBox);
				if (WorkWeekHours < MinWeekHours || WorkWeekHours > MaxWeekHours)
				{
					workHoursErrorProvider.SetError( workWeekHoursTextBox, $"\"Work Week Hours\" must be from {MinWeekHours} to {MaxWeekHours}.");
				}
				else
				{
					workHoursErrorProvider.SetError( workWeekHoursTextBox, null);
				}
			}	
		}

		private void OnWorkDayHoursTextChanged(object sender, EventArgs e)
		{
			if (_isTextValidationEnabled)
			{
				RemoveNonDigitsFromTextBox(workDayHoursTextBox);
				if (WorkDayHours < MinDayHours || WorkDayHours > MaxDayHours)
				{
					workHoursErrorProvider.SetError(workDayHoursTextBox, $"\"Work Day Hours\" must be from {MinDayHours} to {MaxDayHours}.");
				}
				else
				{
					workHoursErrorProvider.SetError(workDayHoursTextBox, null);
				}
			}
		}

		private void RemoveNonDigitsFromTextBox(TextBox textBox)
		{
			// Writing Text raises TextChanged again. The flag makes that nested call do nothing,
			// which avoids recursion.
			_isTextValidationEnabled = false;
			textBox.Text = StringHelpers.RemoveNonDigits(textBox.Text);
			_isTextValidationEnabled = true;
		}

		private void AnnualPayEdit_Leave(object sender, EventArgs e)
		{
			// Only the upper limit is flagged here. Negative amounts are caught by DataValidation.
			if (annualPayEdit.Value > MaxSalary)
			{
				payRateErrorProvider.SetError( annualPayEdit, "Invalid amount.  Please enter a smaller amount.");
			}
			else
			{
				payRateErrorProvider.SetError( annualPayEdit, null);
			}
		}
			
		/// <summary>
		/// Runs for both radios' state changes, so every switch between salary and hourly resets
		/// the pay to zero. Choosing salary also turns overtime off, and the binding then disables
		/// the percent radio.
		/// </summary>
		private void SalaryrdBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (salaryRdBtn.Checked)
			{
				noOvertimeRadioButton.Checked = true;
				payRateLbl.Text = "Annual &Pay Rate";
			}
			else
			{
				payRateLbl.Text = "Hourly &Pay Rate";
			}
			AnnualPay = 0.00M;
			annualPayEdit.Text = "0.00";
		}

		/// <summary>
		/// Turning overtime on restores the employee's stored rate, or 150 when the record has
		/// none or no employee is selected. Turning it off resets the hours and clears the percent.
		/// </summary>
		private void OnPercentPayRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			if (UsePercentPay)
			{
				var provider = _previouslySelectedEmployee?.TimeClockSetup.OvertimePayrate ?? (short) 0;
				PayPercent = provider == 0 ? DefaultPercentPay : provider;
			}
			else
			{
				WorkWeekHours = DefaultWeekHours;
				WorkDayHours = DefaultDayHours;
				PayPercent = 0;
			}
			// Set directly from the combined state, because turning overtime off leaves the check
			// boxes checked while the text boxes must be disabled.
			workWeekHoursTextBox.Enabled = UseWorkWeekHours;
			workDayHoursTextBox.Enabled = UseWorkDayHours;
		}
		/// <summary>
		/// Both buttons have a DialogResult, so Close hands OnFormClosing an OK or Cancel result,
		/// which selects the save or discard path.
		/// </summary>
		private void OnOkCancelButtonClick(object sender, EventArgs e)
		{
			Close();
		}
		private void SyncAndSaveSetupRecord(TimeClockSetupRecord saveMe)
		{
			SyncRowToDialog(saveMe);
			// A record that Update cannot write is treated as new and inserted. If both calls
			// fail, the user sees the employee's ProviderId.
			if (!saveMe.Update())
			{
				if (!saveMe.Insert())
				{
					MessageBox.Show( TCStrTable.SetupSaveFailed + saveMe.ProviderId, TCStrTable.RallatoTimeClock);
				}
			}
		}

		private void AutoPunchTimePicker_ValueChanged(object sender, EventArgs e)
		{
			SetAutopuchErrorProvider();
		}

		private void SetAutopuchErrorProvider()
		{
			try
			{
				// DateTime.Today has a zero time of day, so this flags only a midnight punch time
				// while auto punch is selected.
				if (autoPunchRdBtn.Checked && autoPunchTimePicker.Value.TimeOfDay == DateTime.Today.TimeOfDay)
				{
					invalidAutopunchErrorProvider.SetError(autoPunchTimePicker, "12:00 AM is not a valid time for an autopunch."
																				+ "  When the dialog is closed 'Do not use autopunch' will be reselected");
				}
				else
				{
					invalidAutopunchErrorProvider.SetError(autoPunchTimePicker, null);
				}
			}
			catch (Exception ex)
			{
				// Failures only go to the console. The dialog keeps running without the error
				// icon.
				Console.WriteLine("Error updating autopunch error provider : " + ex.Message);
			}
		}

		private void AutoPunchRdBtn_CheckedChanged(object sender, EventArgs e)
		{
			SetAutopuchErrorProvider();
		}

		private void OnWorkHoursTextBoxEnabledChanged(object sender, EventArgs e)
		{
			var textBox = sender as TextBox;
			if (textBox == null)
				return;
			if (textBox.Enabled)
			{
				// Assigning the same text does not raise TextChanged, so the text is cleared
				// first. Setting it back then re-runs validation for the newly enabled box.
				var text = textBox.Text;
				textBox.Text = string.Empty;
				textBox.Text = text;
			}
			else
			{
				// A disabled box is ignored on save, so its error icon is removed.
				workHoursErrorProvider.SetError( textBox, null);
			}
		}

		/// <summary>
		/// Builds the controls and wires their handlers. The initial state is Salary, no overtime
		/// and no auto punch, which together with the bindings leaves the overtime inputs disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeClockSetup));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.payRateLbl = new System.Windows.Forms.Label();
			this.hourlyRdBtn = new System.Windows.Forms.RadioButton();
			this.salaryRdBtn = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.autoPunchTimePicker = new System.Windows.Forms.DateTimePicker();
			this.autoPunchRdBtn = new System.Windows.Forms.RadioButton();
			this.noPunchRdBtn = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.workDayHoursTextBox = new System.Windows.Forms.TextBox();
			this.workDayHoursCheckBox = new System.Windows.Forms.CheckBox();
			this.workWeekHoursCheckBox = new System.Windows.Forms.CheckBox();
			this.workWeekHoursTextBox = new System.Windows.Forms.TextBox();
			this.percentPayTextBox = new System.Windows.Forms.TextBox();
			this.percentPayRadioButton = new System.Windows.Forms.RadioButton();
			this.noOvertimeRadioButton = new System.Windows.Forms.RadioButton();
			this.includeOnReportChk = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.timeFormatComboBox = new System.Windows.Forms.ComboBox();
			this.selectProviderList = new Rallato.Controls.Core.List.ProviderListControl();
			this.annualPayEdit = new Rallato.Controls.Core.Text.MoneyControl();
			this.percentPayError = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			this.workHoursErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			this.payRateErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			this.invalidAutopunchErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.percentPayError)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workHoursErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.payRateErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.invalidAutopunchErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.annualPayEdit);
			this.groupBox2.Controls.Add(this.payRateLbl);
			this.groupBox2.Controls.Add(this.hourlyRdBtn);
			this.groupBox2.Controls.Add(this.salaryRdBtn);
			this.groupBox2.Location = new System.Drawing.Point(329, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 120);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Regular Pay";
			// 
			// payRateLbl
			// 
			this.payRateLbl.Location = new System.Drawing.Point(2, 70);
			this.payRateLbl.Name = "payRateLbl";
			this.payRateLbl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.payRateLbl.Size = new System.Drawing.Size(89, 23);
			this.payRateLbl.TabIndex = 3;
			this.payRateLbl.Text = "&Annual Pay Rate";
			// 
			// hourlyRdBtn
			// 
			this.hourlyRdBtn.Location = new System.Drawing.Point(8, 40);
			this.hourlyRdBtn.Name = "hourlyRdBtn";
			this.hourlyRdBtn.Size = new System.Drawing.Size(104, 24);
			this.hourlyRdBtn.TabIndex = 2;
			this.hourlyRdBtn.Text = "&Hourly";
			// 
			// salaryRdBtn
			// 
			this.salaryRdBtn.Checked = true;
			this.salaryRdBtn.Location = new System.Drawing.Point(8, 16);
			this.salaryRdBtn.Name = "salaryRdBtn";
			this.salaryRdBtn.Size = new System.Drawing.Size(104, 24);
			this.salaryRdBtn.TabIndex = 1;
			this.salaryRdBtn.TabStop = true;
			this.salaryRdBtn.Text = "&Salary (Annual)";
			this.salaryRdBtn.CheckedChanged += new System.EventHandler(this.SalaryrdBtn_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.autoPunchTimePicker);
			this.groupBox3.Controls.Add(this.autoPunchRdBtn);
			this.groupBox3.Controls.Add(this.noPunchRdBtn);
			this.groupBox3.Location = new System.Drawing.Point(8, 176);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(306, 80);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Auto Punch Out Settings";
			// 
			// autoPunchTimePicker
			// 
			this.autoPunchTimePicker.CausesValidation = false;
			this.autoPunchTimePicker.CustomFormat = "h:mm tt";
			this.autoPunchTimePicker.Enabled = false;
			this.autoPunchTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.autoPunchTimePicker.Location = new System.Drawing.Point(152, 48);
			this.autoPunchTimePicker.Name = "autoPunchTimePicker";
			this.autoPunchTimePicker.ShowUpDown = true;
			this.autoPunchTimePicker.Size = new System.Drawing.Size(80, 20);
			this.autoPunchTimePicker.TabIndex = 2;
			this.autoPunchTimePicker.ValueChanged += new System.EventHandler(this.AutoPunchTimePicker_ValueChanged);
			// 
			// autoPunchRdBtn
			// 
			this.autoPunchRdBtn.Location = new System.Drawing.Point(16, 48);
			this.autoPunchRdBtn.Name = "autoPunchRdBtn";
			this.autoPunchRdBtn.Size = new System.Drawing.Size(136, 24);
			this.autoPunchRdBtn.TabIndex = 2;
			this.autoPunchRdBtn.Text = "&Auto Punch Out Time";
			this.autoPunchRdBtn.CheckedChanged += new System.EventHandler(this.AutoPunchRdBtn_CheckedChanged);
			// 
			// noPunchRdBtn
			// 
			this.noPunchRdBtn.Checked = true;
			this.noPunchRdBtn.Location = new System.Drawing.Point(16, 24);
			this.noPunchRdBtn.Name = "noPunchRdBtn";
			this.noPunchRdBtn.Size = new System.Drawing.Size(176, 24);
			this.noPunchRdBtn.TabIndex = 1;
			this.noPunchRdBtn.TabStop = true;
			this.noPunchRdBtn.Text = "Do &Not Use Auto Punch Out";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.workDayHoursTextBox);
			this.groupBox4.Controls.Add(this.workDayHoursCheckBox);
			this.groupBox4.Controls.Add(this.workWeekHoursCheckBox);
			this.groupBox4.Controls.Add(this.workWeekHoursTextBox);
			this.groupBox4.Controls.Add(this.percentPayTextBox);
			this.groupBox4.Controls.Add(this.percentPayRadioButton);
			this.groupBox4.Controls.Add(this.noOvertimeRadioButton);
			this.groupBox4.Location = new System.Drawing.Point(328, 136);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(200, 120);
			this.groupBox4.TabIndex = 5;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Overtime Pay";
			// 
			// workDayHoursTextBox
			// 
			this.workDayHoursTextBox.CausesValidation = false;
			this.workDayHoursTextBox.Enabled = false;
			this.workDayHoursTextBox.Location = new System.Drawing.Point(152, 88);
			this.workDayHoursTextBox.MaxLength = 2;
			this.workDayHoursTextBox.Name = "workDayHoursTextBox";
			this.workDayHoursTextBox.Size = new System.Drawing.Size(32, 20);
			this.workDayHoursTextBox.TabIndex = 6;
			this.workDayHoursTextBox.Text = "8";
			this.workDayHoursTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.workDayHoursTextBox.EnabledChanged += new System.EventHandler(this.OnWorkHoursTextBoxEnabledChanged);
			this.workDayHoursTextBox.TextChanged += new System.EventHandler(this.OnWorkDayHoursTextChanged);
			// 
			// workDayHoursCheckBox
			// 
			this.workDayHoursCheckBox.Enabled = false;
			this.workDayHoursCheckBox.Location = new System.Drawing.Point(24, 91);
			this.workDayHoursCheckBox.Name = "workDayHoursCheckBox";
			this.workDayHoursCheckBox.Size = new System.Drawing.Size(120, 16);
			this.workDayHoursCheckBox.TabIndex = 5;
			this.workDayHoursCheckBox.Text = "Work &Day Hours";
			// 
			// workWeekHoursCheckBox
			// 
			this.workWeekHoursCheckBox.Enabled = false;
			this.workWeekHoursCheckBox.Location = new System.Drawing.Point(24, 67);
			this.workWeekHoursCheckBox.Name = "workWeekHoursCheckBox";
			this.workWeekHoursCheckBox.Size = new System.Drawing.Size(120, 16);
			this.workWeekHoursCheckBox.TabIndex = 3;
			this.workWeekHoursCheckBox.Text = "Work &Week Hours";
			// 
			// workWeekHoursTextBox
			// 
			this.workWeekHoursTextBox.CausesValidation = false;
			this.workWeekHoursTextBox.Enabled = false;
			this.workWeekHoursTextBox.Location = new System.Drawing.Point(152, 64);
			this.workWeekHoursTextBox.MaxLength = 3;
			this.workWeekHoursTextBox.Name = "workWeekHoursTextBox";
			this.workWeekHoursTextBox.Size = new System.Drawing.Size(32, 20);
			this.workWeekHoursTextBox.TabIndex = 4;
			this.workWeekHoursTextBox.Text = "40";
			this.workWeekHoursTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.workWeekHoursTextBox.EnabledChanged += new System.EventHandler(this.OnWorkHoursTextBoxEnabledChanged);
			this.workWeekHoursTextBox.TextChanged += new System.EventHandler(this.OnWorkWeekHoursTextChanged);
			// 
			// percentPayTextBox
			// 
			this.percentPayTextBox.CausesValidation = false;
			this.percentPayTextBox.Enabled = false;
			this.percentPayTextBox.Location = new System.Drawing.Point(152, 40);
			this.percentPayTextBox.Name = "percentPayTextBox";
			this.percentPayTextBox.Size = new System.Drawing.Size(32, 20);
			this.percentPayTextBox.TabIndex = 2;
			this.percentPayTextBox.Text = "150";
			this.percentPayTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.percentPayTextBox.TextChanged += new System.EventHandler(this.PercentPayEdit_TextChanged);
			// 
			// percentPayRadioButton
			// 
			this.percentPayRadioButton.Enabled = false;
			this.percentPayRadioButton.Location = new System.Drawing.Point(8, 40);
			this.percentPayRadioButton.Name = "percentPayRadioButton";
			this.percentPayRadioButton.Size = new System.Drawing.Size(120, 24);
			this.percentPayRadioButton.TabIndex = 1;
			this.percentPayRadioButton.Text = "% of Pay &Rate";
			this.percentPayRadioButton.CheckedChanged += new System.EventHandler(this.OnPercentPayRadioButtonCheckedChanged);
			// 
			// noOvertimeRadioButton
			// 
			this.noOvertimeRadioButton.Checked = true;
			this.noOvertimeRadioButton.Location = new System.Drawing.Point(8, 16);
			this.noOvertimeRadioButton.Name = "noOvertimeRadioButton";
			this.noOvertimeRadioButton.Size = new System.Drawing.Size(160, 24);
			this.noOvertimeRadioButton.TabIndex = 0;
			this.noOvertimeRadioButton.TabStop = true;
			this.noOvertimeRadioButton.Text = "Do Not Calculate &Overtime";
			// 
			// includeOnReportChk
			// 
			this.includeOnReportChk.Checked = true;
			this.includeOnReportChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.includeOnReportChk.Location = new System.Drawing.Point(16, 256);
			this.includeOnReportChk.Name = "includeOnReportChk";
			this.includeOnReportChk.Size = new System.Drawing.Size(280, 24);
			this.includeOnReportChk.TabIndex = 2;
			this.includeOnReportChk.Text = "Include &Employee on Time Punch/Payroll Reports";
			// 
			// okButton
			// 
			this.okButton.CausesValidation = false;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(366, 320);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.OnOkCancelButtonClick);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(454, 320);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.OnOkCancelButtonClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.timeFormatComboBox);
			this.groupBox1.Location = new System.Drawing.Point(8, 286);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(306, 57);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "General Settings";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(13, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 18);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Time:";
			// 
			// timeFormatComboBox
			// 
			this.timeFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.timeFormatComboBox.FormattingEnabled = true;
			this.timeFormatComboBox.Items.AddRange(new object[] {
            "Use 12 Hour Clock",
            "Use 12 Hour Clock[decimal Totals]",
            "Use 24 Hour Clock",
            "Use 24 Hour Clock[decimal Totals]"});
			this.timeFormatComboBox.Location = new System.Drawing.Point(52, 21);
			this.timeFormatComboBox.Name = "timeFormatComboBox";
			this.timeFormatComboBox.Size = new System.Drawing.Size(180, 21);
			this.timeFormatComboBox.TabIndex = 1;
			// 
			// selectProviderList
			// 
			this.selectProviderList.AllowGroups = true;
			this.selectProviderList.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
			this.selectProviderList.CueText = "Search";
			this.selectProviderList.DataSourceProvider = null;
			this.selectProviderList.HideTitleColumn = true;
			this.selectProviderList.Location = new System.Drawing.Point(12, 12);
			this.selectProviderList.MultiRowSelect = false;
			this.selectProviderList.Name = "selectProviderList";
			this.selectProviderList.SelectedProviderId = null;
			this.selectProviderList.ShowAll = false;
			this.selectProviderList.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.selectProviderList.Size = new System.Drawing.Size(311, 158);
			this.selectProviderList.SmallImageList = null;
			this.selectProviderList.TabIndex = 8;
			// 
			// annualPayEdit
			// 
			this.annualPayEdit.Location = new System.Drawing.Point(96, 66);
			this.annualPayEdit.LowerRange = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.annualPayEdit.Name = "annualPayEdit";
			this.annualPayEdit.Size = new System.Drawing.Size(88, 20);
			this.annualPayEdit.TabIndex = 3;
			this.annualPayEdit.UpperRange = new decimal(new int[] {
            999999999,
            0,
            0,
            131072});
			this.annualPayEdit.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.annualPayEdit.Leave += new System.EventHandler(this.AnnualPayEdit_Leave);
			// 
			// percentPayError
			// 
			this.percentPayError.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.percentPayError.ContainerControl = this;
			this.percentPayError.Icon = ((System.Drawing.Icon)(resources.GetObject("percentPayError.Icon")));
			// 
			// workHoursErrorProvider
			// 
			this.workHoursErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.workHoursErrorProvider.ContainerControl = this;
			this.workHoursErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("workHoursErrorProvider.Icon")));
			// 
			// payRateErrorProvider
			// 
			this.payRateErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.payRateErrorProvider.ContainerControl = this;
			this.payRateErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("payRateErrorProvider.Icon")));
			// 
			// invalidAutopunchErrorProvider
			// 
			this.invalidAutopunchErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.invalidAutopunchErrorProvider.ContainerControl = this;
			this.invalidAutopunchErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("invalidAutopunchErrorProvider.Icon")));
			// 
			// TimeClockSetup
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.CausesValidation = false;
			this.ClientSize = new System.Drawing.Size(541, 353);
			this.ControlBox = false;
			this.Controls.Add(this.selectProviderList);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.includeOnReportChk);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::Rallato.TimeClock.Properties.Resources.TimeClock;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimeClockSetup";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Time Clock Setup";
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.percentPayError)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workHoursErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.payRateErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.invalidAutopunchErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
