/*
 * Lets a user create one post-dated cheque or a series of them for a patient, or edit one existing
 * cheque, with a manager object holding the cheque data. The static launchers build the manager
 * and show the form modally. Load fills the controls, either with defaults and saved user settings
 * for a new cheque or with the stored values when editing. The count spinner and the interval
 * combo keep each other in step, and each unhooks the other's handler while it makes its change.
 * OK copies the control values into the manager and calls WritePostDatedCheques.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.AccountAPI.Payments.Business;
using Rallato.AccountAPI.Payments.DataSources;
using Rallato.AccountAPI.Payments.Presenters;
using Rallato.AccountAPI.Payments.Views;
using Rallato.Common.Controls.Core;
using Rallato.Common.Finance;
using Rallato.Controls.Core.Text;
using Rallato.SettingsEngine;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.Payments.Forms
{
	public partial class NewEditPostDatedChequeForm : Form, ISettingEngineAware
	{
		#region Constants
		/// <summary>
		/// Per-user settings file that is applied on Load for new cheques and written on close
		/// after OK, but only outside edit mode.
		/// </summary>
		private const string SETTINGS_FILE_NAME = "PostDateChequeSetup";
        /// <summary>
        /// Also serves as the edit-mode marker: FormClosed compares the window Text with this to
        /// skip saving settings.
        /// </summary>
        private const string EDIT_TITLE = "Edit Cheque";
		#endregion

		#region Private Data Members
		/// <summary>
		/// Count put back into the spinner when the interval moves from Once to a series while the
		/// count is 1. Example: count 4 Weekly, then Once stores 4 and shows 1, then Monthly shows
		/// 4 again.
		/// </summary>
		private decimal _lastCount = 2;
		/// <summary>
		/// Fallback date, and a marker: the interval handler resets the date only while the picker
		/// still equals this. Weekly gives today+7, the same value, so the date keeps following the
		/// interval. BiWeekly moves it to today+14, after which interval changes leave the date
		/// alone.
		/// </summary>
		private DateTime _initialDate = DateTime.Today.AddDays(7);
		/// <summary>
		/// Series interval reselected when the count rises above 1 while Once is selected; saved
		/// and restored under LASTINTERVAL.
		/// </summary>
		private EPaymentAgreementInterval _lastSeriesInterval;
		private IPostDatedCheckManager _manager;
		private readonly ISplitAllocationSelectionData _splitAllocationSelectionData;
		/// <summary>
		/// InjectDataIntoManager reads the allocation choice from this presenter's
		/// AllocationElement.
		/// </summary>
		private SplitAllocationSelectionPresenter _splitAllocationSelectionPresenter;
		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Reachable only through the static launchers, which supply a manager already set up for a
		/// new or an existing cheque.
		/// </summary>
		private NewEditPostDatedChequeForm(IPostDatedCheckManager man)
		{
			InitializeComponent();

			_manager = man;

			_paymentTypesListBox.DataSourceProvider = _manager.PaymentTypeProvider;

			// Zero means no payment type is set, so the default is stored before Load tries to
			// select it in the list.
			if (_manager.PaymentType == 0)
			{
				_manager.PaymentType = PostDatedCheckManager.GetPostDatedChequeDefaultPaymentTypeID();
			}

			_splitAllocationSelectionData = new SplitAllocationSelectionData(_manager);
			_splitAllocationSelectionPresenter = new SplitAllocationSelectionPresenter(_splitAllocationControl, _splitAllocationSelectionData);
		}

		#endregion Constructors and Destructors

		#region Public Members

		/// <summary>
		/// Errors while loading or showing the dialog go to a message box, and the call returns
		/// Cancel.
		/// </summary>
		public static DialogResult LaunchEditCheckDialog(int postDatedCheckId)
		{
			DialogResult result = DialogResult.Cancel;

			try
			{
				var man = PostDatedCheckManager.ConstructInstanceForExistingPostDatedCheck(postDatedCheckId);
				var frm = new NewEditPostDatedChequeForm(man);
				result = frm.ShowDialog();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("There was an error in the Edit Cheque Dialog: " + ex.Message);
			}

			return result;
		}

		/// <summary>
		/// Unlike the edit launcher, this one lets exceptions reach the caller.
		/// </summary>
		public static DialogResult LaunchNewCheckDialog(int patientId)
		{
			var man = PostDatedCheckManager.ConstructInstanceForNewCheque(patientId);
			var frm = new NewEditPostDatedChequeForm(man);

			return frm.ShowDialog();
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Dates count from today, not from the current picker value. SemiMonthly uses the same 14
		/// days as BiWeekly. Once, and any text that parses to no listed case, falls back to
		/// _initialDate.
		/// </summary>
		private void SetDefaultDate()
		{
			var dt = DateTime.Today;
            
			switch (PaymentExtensionHelper.ParseString(_seriesOccuranceComboBox.SelectedItem as string))
			{
				case EPaymentAgreementInterval.Weekly:
					_paymentDatePicker.Value = dt.AddDays(7);
					break;

				case EPaymentAgreementInterval.BiWeekly:
					_paymentDatePicker.Value = dt.AddDays(14);
					break;

				case EPaymentAgreementInterval.SemiMonthly:
					_paymentDatePicker.Value = dt.AddDays(14);
					break;

				case EPaymentAgreementInterval.Monthly:
					_paymentDatePicker.Value = dt.AddMonths(1);
					break;

				default:
					_paymentDatePicker.Value = _initialDate;
					break;
			}
		}

		/// <summary>
		/// Populate leaves the count at 1 and the interval at Once, and these locks keep them there
		/// while editing.
		/// </summary>
		private void DiableControlsForEdit()
		{
			_seriesOccuranceComboBox.Enabled = false;
			_numericUpDownCount.Enabled = false;
			_labelOccurrenceRate.Enabled = false;
			_labelCount.Enabled = false;
		}

		private void PopulateForEdit()
		{
			Populate();
			Text = EDIT_TITLE;

			// Points the fallback date and the date marker at the existing cheque's date.
			_initialDate = _manager.ChequeDate;
			_paymentDatePicker.Value = _manager.ChequeDate;

			_paymentTypesListBox.SelectedId = (byte) _manager.PaymentType;
			_paymentAmountControl.Value = _manager.Amount;
			_checkNumberEditBox.Text = _manager.ChequeNumber;
			_bankNumberEditBox.Text = _manager.BankNumber;

			DiableControlsForEdit();
		}

		/// <summary>
		/// The apply-to-agreement box is disabled when there is no payment agreement, checked by
		/// default for new cheques, and otherwise shows the stored flag.
		/// </summary>
		private void Populate()
		{
			PopulateSeriesOccuranceComboBox();
			if (!_manager.HasPaymentAgreement())
			{
				_applyToPACheckBox.Enabled = false;
			}
			else if (_manager.IsNew)
			{
				_applyToPACheckBox.Checked = true;
			}
			else
			{
				_applyToPACheckBox.Checked = _manager.ApplyToPaymentAgreement;
			}

			_numericUpDownCount.Value = 1;
		}

		/// <summary>
		/// The order matters, because the count handler treats index 0 as Once and index 1 as the
		/// fallback series interval.
		/// </summary>
		private void PopulateSeriesOccuranceComboBox()
		{
			_seriesOccuranceComboBox.Items.Add(EPaymentAgreementInterval.Once.StringValue());
			_seriesOccuranceComboBox.Items.Add(EPaymentAgreementInterval.Weekly.StringValue());
			_seriesOccuranceComboBox.Items.Add(EPaymentAgreementInterval.BiWeekly.StringValue());
			_seriesOccuranceComboBox.Items.Add(EPaymentAgreementInterval.SemiMonthly.StringValue());
			_seriesOccuranceComboBox.Items.Add(EPaymentAgreementInterval.Monthly.StringValue());
			_seriesOccuranceComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Finds the family member whose attachment key matches the manager's patient id; gives
		/// null when no member matches.
		/// </summary>
		private ITransactionPatient GetGuarantor()
		{
			var searchGuarantorId = _manager.PatientId;
			ITransactionPatient guarantor = null;
			foreach(var member in _manager.FamilyMembers)
			{
				if (member.AttachmentKey.ForiegnKey == searchGuarantorId)
				{
					guarantor = member;
					break;
				}
			}

			return guarantor;
		}

		/// <summary>
		/// Called only from OK. It copies every control into the manager so WritePostDatedCheques
		/// sees the final values.
		/// </summary>
		private void InjectDataIntoManager()
		{
			_manager.NumberOccurances = (int) _numericUpDownCount.Value;
			if (_seriesOccuranceComboBox.SelectedItem != null)
			{
				_manager.Occurance = PaymentExtensionHelper.ParseString(_seriesOccuranceComboBox.SelectedItem as string);
			}
			else
			{
				_manager.Occurance = EPaymentAgreementInterval.Once;
			}

			_manager.ChequeDate = _paymentDatePicker.Value;
			_manager.PaymentType = (byte) _paymentTypesListBox.SelectedId;

			var ele = _splitAllocationSelectionPresenter.AllocationElement;
			_manager.Amount = _paymentAmountControl.Value;

			// Family-account and family-member-insurance allocations go to the guarantor of the
			// patient's own family record; other allocations go to the patient chosen in the
			// allocation element.
			if (ele.PaymentAllocationType.IsFamilyAccountAllocation() || ele.PaymentAllocationType == EPaymentAllocationType.PatientFamilyMemberInsurance)
			{
				_manager.SetApplyToSpecificPatient(GetGuarantor().GuarantorId);
			}
			else
			{
				_manager.SetApplyToSpecificPatient(ele.ApplyToSpecificPatient);
			}

			_manager.PaymentAllocationType = ele.PaymentAllocationType;
			_manager.PaymentSplitMethod = ele.PaymentSplitMethod;
			// Split allocation types carry no single provider, so the provider id is cleared.
			_manager.ProviderId = ele.PaymentAllocationType.IsSplitType() ? string.Empty : ele.ProviderId;


			_manager.ChequeNumber = _checkNumberEditBox.Text;
			_manager.BankNumber = _bankNumberEditBox.Text;
			_manager.ApplyToPaymentAgreement = _applyToPACheckBox.Checked;
		}

		/// <summary>
		/// Sets the error icons first, then recomputes whether OK is enabled.
		/// </summary>
		private void DoValidationStuff()
		{
			ValidatePaymentAmountControl();
			ValidateCheckNumberEditControl();
			ValidateOKButton();
		}

		/// <summary>
		/// OK needs an amount above 0, a selected payment type, and a cheque number that parses as
		/// an int above 0. "0012" passes as 12. "0" fails, and so does "3000000000", which is above
		/// int range even though the box allows 19 digits.
		/// </summary>
		private void ValidateOKButton()
		{
			var checkNumbergood = false;

			if (_checkNumberEditBox.Text.Length > 0)
			{
				var dchkNum = 0;
				if(int.TryParse(_checkNumberEditBox.Text, out dchkNum))
				{
					if (dchkNum > 0)
					{
						checkNumbergood = true;
					}
				}
				
			}

			_btnOK.Enabled = (_paymentAmountControl.Value > 0 && checkNumbergood && _paymentTypesListBox.SelectedIndex >= 0);
		}

		private void ValidatePaymentAmountControl()
		{
			if (_paymentAmountControl.Value <= 0)
			{
				errorProvider2.SetError(_paymentAmountControl, "Amount must be positive");
			}
			else
			{
				// An empty message clears the error icon.
				errorProvider2.SetError(_paymentAmountControl, "");
			}
		}

		private void ValidateCheckNumberEditControl()
		{
			if (_checkNumberEditBox.Text.Length < 1)
			{
				errorProvider1.SetError(_checkNumberEditBox, "Must have Cheque Number");
			}
			else
			{
				int n = 0;
				// Uses the same parse rule as ValidateOKButton, so an error icon shows exactly
				// when the cheque number keeps OK disabled.
				if (!int.TryParse(_checkNumberEditBox.Text, out n) || n < 1)
				{
					errorProvider1.SetError(_checkNumberEditBox, "Cheque Number is Invalid");
				}
				else
				{
					errorProvider1.SetError(_checkNumberEditBox, "");
				}
						
			}
		}

		private void ValidatePaymentTypeControl()
		{
			if (_paymentTypesListBox.SelectedIndex < 0)
			{				
				errorProvider3.SetIconAlignment(_paymentTypesListBox, ErrorIconAlignment.TopLeft);
				errorProvider3.SetError(_paymentTypesListBox, "A Payment Type Must be Selected");
			}
			else
			{
				errorProvider3.SetError(_paymentTypesListBox, "");
			}
		}

		#endregion

		#region Events

        /// <summary>
        /// A count of 1 forces Once. A count above 1 while Once is shown switches to the last
        /// series interval, or to Weekly if that is not found. The interval handler is unhooked, so
        /// it neither rewrites the count nor resets the date.
        /// </summary>
        private void NumericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (_numericUpDownCount.Value == 1)
            {
                Text = "New Cheque";
                chequeNumberLabel.Text = "&Cheque #:";
                _seriesOccuranceComboBox.SelectedIndexChanged -= new EventHandler(SeriesOccuranceComboBox_SelectedIndexChanged);
                _seriesOccuranceComboBox.SelectedIndex = 0;
                _seriesOccuranceComboBox.SelectedIndexChanged += new EventHandler(SeriesOccuranceComboBox_SelectedIndexChanged);
            }
            else if (_seriesOccuranceComboBox.SelectedIndex == 0) //n.r.
            {
                Text = "New Cheque Series";
                chequeNumberLabel.Text = "First &Cheque #:";
                _seriesOccuranceComboBox.SelectedIndexChanged -= new EventHandler(SeriesOccuranceComboBox_SelectedIndexChanged);
                var i = _seriesOccuranceComboBox.FindStringExact(_lastSeriesInterval.StringValue());
                if (i != -1)
                {
                    _seriesOccuranceComboBox.SelectedIndex = i;
                }
                else
                {
                    _seriesOccuranceComboBox.SelectedIndex = 1;
                }
                _seriesOccuranceComboBox.SelectedIndexChanged += new EventHandler(SeriesOccuranceComboBox_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Once saves any count above 1 and forces the count to 1. A series interval chosen while
        /// the count is 1 restores _lastCount and remembers the interval. Switching between two
        /// series intervals leaves the count alone.
        /// </summary>
        private void SeriesOccuranceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_seriesOccuranceComboBox.Text == EPaymentAgreementInterval.Once.StringValue())
            {
                if (_numericUpDownCount.Value > 1)
                {
                    _lastCount = _numericUpDownCount.Value;
                }
                _numericUpDownCount.ValueChanged -= new EventHandler(NumericUpDown1_ValueChanged);
                _numericUpDownCount.Value = 1;
                _numericUpDownCount.ValueChanged += new EventHandler(NumericUpDown1_ValueChanged);
            }
            else if (_numericUpDownCount.Value == 1)
            {
                _numericUpDownCount.ValueChanged -= new EventHandler(NumericUpDown1_ValueChanged);
                _numericUpDownCount.Value = _lastCount;
                _numericUpDownCount.ValueChanged += new EventHandler(NumericUpDown1_ValueChanged);
                if (_seriesOccuranceComboBox.SelectedIndex > 0)
                {
                    _lastSeriesInterval = PaymentExtensionHelper.ParseString((string)_seriesOccuranceComboBox.SelectedItem);
                }
            }

            if (_paymentDatePicker.Value == _initialDate)
            {
                SetDefaultDate();
            }
        }

        /// <summary>
        /// For new cheques, settings are applied after Populate and before the default date is set.
        /// Both modes then select the manager's payment type, or the first row if that id is not in
        /// the list.
        /// </summary>
        private void PostDatedCheckSetupForm_Load(object sender, EventArgs e)
        {
            if (_manager.IsNew)
            {
                Populate();
                SettingsEngine.SettingsEngine.ApplySettingFile(this, SETTINGS_FILE_NAME, ESettingFileType.User, string.Empty);
                SetDefaultDate();
            }
            else
            {
                PopulateForEdit();
            }

            _paymentTypesListBox.SelectedId = (byte) _manager.PaymentType;
            if (_paymentTypesListBox.SelectedIndex == -1)
            {
                _paymentTypesListBox.SelectedIndex = 0;
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Set before Close so that FormClosed sees OK and saves the settings.
            DialogResult = DialogResult.OK;

            InjectDataIntoManager();
            _manager.WritePostDatedCheques();

            Close();
        }

        private void PostDatedCheckSetupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK && Text != EDIT_TITLE)
            {
                SettingsEngine.SettingsEngine.GenerateSettingFile(this, SETTINGS_FILE_NAME, ESettingFileType.User, string.Empty);
            }
        }

        private void CheckNumberEditBox_Validating(object sender, CancelEventArgs e)
        {
            ValidateCheckNumberEditControl();
        }

        private void CheckNumberEditBox_TextChanged(object sender, EventArgs e)
        {
            DoValidationStuff();
        }

        /// <summary>
        /// Blocks typed non-digits; control keys such as backspace still pass. Pasted text is not
        /// filtered here, and validation still parses it.
        /// </summary>
        private void CheckNumberEditBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void PaymentAmountControl_Validating(object sender, CancelEventArgs e)
        {
            ValidatePaymentAmountControl();
        }

        /// <summary>
        /// Acts only when the value differs from the manager's amount, and stores the new amount in
        /// the manager at once.
        /// </summary>
        private void PaymentAmountControl_OnMoneyValueChanged(object sender, MoneyEventArgs e)
        {
            if (_manager.Amount != _paymentAmountControl.Value)
            {
                _manager.Amount = _paymentAmountControl.Value;
                DoValidationStuff();
            }
        }




        public SettingsArray GetSaveSettings()
        {
            var settings = new SettingsArray();
            settings.AddFormInfo(this, true, false);

            // Index 0 is Once, so only a series interval can replace the remembered one.
            if (_seriesOccuranceComboBox.SelectedIndex > 0)
            {
                var sv = PaymentExtensionHelper.ParseString((string) _seriesOccuranceComboBox.SelectedItem);
                if (sv != EPaymentAgreementInterval.Once && sv != EPaymentAgreementInterval.Once)
                {
                    _lastSeriesInterval = sv;
                }
            }

            settings.AddItem("LASTINTERVAL", _lastSeriesInterval, false);

            return settings;

        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
            // Restores the interval that the count handler reselects when the count leaves 1.
            settings.TryGetItem<EPaymentAgreementInterval>("LASTINTERVAL", ref _lastSeriesInterval);
        }

        /// <summary>
        /// Shows or clears the payment-type error icon at the list's top-left and recomputes the OK
        /// state.
        /// </summary>
        private void paymentTypesListBox_SelectionChanged(object sender, EventArgs e)
        {
            ValidateOKButton();
            ValidatePaymentTypeControl();
        }


		#endregion



	}
}
