/*
 * Runs a modal dialog for editing aging report settings. Launch builds the form around an existing
 * settings object, the Load handler copies those settings into the controls, and OK closes the
 * dialog only after the guarantor range, report type and output file pass their checks. Launch
 * then builds a fresh settings object from the controls, or returns null if the dialog was
 * cancelled. The minimum balance is stored as a string of whole cents or as "<ALL>", and the
 * dialog converts between that and the dollar text the user edits.
 */
#region Using Directives 

using Rallato.Common.Progress;
using Rallato.Office.API.Managers;
using System;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Controls.Core.Range;
using Rallato.Controls.Office;
using Rallato.Office.API.Controls;
using Rallato.Shared.Legacy;

#endregion

namespace Rallato.Office.API.Forms
{
	public partial class AgingReportForm : Form
	{
		/// <summary>
		/// Holds the incoming settings only until the form loads and copies them into the controls.
		/// Closing the form sets this back to null.
		/// </summary>
		private AgingReportData _agingData;

		public AgingReportForm(AgingReportData theData)
		{
			//
			// Required for Windows Form Designer support
			//			
			InitializeComponent();
			
			_agingData = theData;
			// Limits the provider picker with the PrimaryAndSecondary user filter.
			_selectProviderRange.Filter = EUserFilter.PrimaryAndSecondary;
		}		

		/// <summary>
		/// Returns null on cancel, so the caller's own settings object stays as it was.
		/// </summary>
		public static AgingReportData Launch(AgingReportData theData)
		{
			AgingReportData result = null;
			AgingReportForm dialog = new AgingReportForm(theData);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				result = dialog.GetTaskData();
			}

			return result;
		}

		public void CleanUpData()
		{
			_agingData = null;
		}

		/// <summary>
		/// Reads from the controls into a new object rather than from _agingData, so it still works
		/// after FormClosing has cleared that field.
		/// </summary>
		public AgingReportData GetTaskData()
		{
			AgingReportData theNewData = new AgingReportData();			
			FillAgingReportDataFromDialog(ref theNewData);
			return theNewData;
		}

		private void AgingReportForm_FormClosing(
			object sender,
			FormClosingEventArgs e)
		{			
			CleanUpData();
		}

		private void FillDialogFromData(
			AgingReportData theNewData)
		{
			selectPatientRange1.PatientFromText = theNewData.GuarFrom;
			selectPatientRange1.PatientToText = theNewData.GuarTo;

			this._selectProviderRange.ToText = theNewData.ProviderTo;
			this._selectProviderRange.FromText = theNewData.ProviderFrom;
			
			this._selectBillingTypeRange.FromValue = theNewData.BillingTypeFrom;
			this._selectBillingTypeRange.ToValue = theNewData.BillingTypeTo;

			// A stored value such as "2500" is in cents and appears as "25".
			if (theNewData.MinBalToPrint == "<ALL>")
			{
				this.textBoxMinBalanceToPrint.Text = "<ALL>";
			}
			else
			{
				this.textBoxMinBalanceToPrint.Text =
					(decimal.Parse(theNewData.MinBalToPrint) / 100m).ToString();
			}

			this.spinLastPmtTimeUnits.UnitValue = theNewData.LastPaymentBeforeUnits;
			this.spinLastPmtTimeUnits.RelativeDateOffset = theNewData.LastPaymentBeforeOffset;

			// The combo index is used directly as the enum value, so the item order in the combo
			// box must match the order of EDaysPastDue.
			comboMinDaysPastDue.SelectedIndex = (int) theNewData.MinimumDaysPastDue;
			comboSortOptions.SelectedIndex =
				Utilities.GetIndexForEAgingSortOptions(theNewData.AgingSortOptions);

			checkBoxPrintGuarNote.Checked = theNewData.PrintGuarNote;

			checkBoxStandardAging.Checked = theNewData.StandardAging;
			checkBoxCreditBal.Checked = theNewData.CreditBalances;
			checkBoxProvCredits.Checked = theNewData.ProviderCredits;

			checkBoxCalcBalAsOf.Checked = theNewData.CalculateAgedBalanceAsOf;
			spinAgeBalanceTimeUnits.UnitValue = theNewData.CalculateAgedBalanceAsOfUnits;
			spinAgeBalanceTimeUnits.RelativeDateOffset = theNewData.CalculateAgedBalanceAsOfOffset;
			// Sets the enabled state here as well as in the CheckedChanged handlers, so the
			// controls are right when the form first opens.
			spinAgeBalanceTimeUnits.Enabled = this.checkBoxCalcBalAsOf.Checked;

			checkBoxPrintToFile.Checked = theNewData.PrintToFile;
			textBoxPrintToFile.Text = theNewData.FileName;
			textBoxPrintToFile.Enabled = this.checkBoxPrintToFile.Checked;
		}

		private void AgingReportForm_Load(
			object sender,
			EventArgs e)
		{
			FillDialogFromData(_agingData);
		}

		private void Ok_Clicked(
			object sender,
			EventArgs e)
		{
			if (VerifyValues())
			{				
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// Text that does not parse leaves the value at 0, which also covers "&lt;ALL&gt;". The
		/// amount is cut to whole cents, not rounded: "12.345" becomes 1234.
		/// </summary>
		private static int GetMoneyFromString(
			string strValue)
		{
			decimal dValue;
			decimal.TryParse(strValue, out dValue);
			dValue *= 100;
			return (int)dValue;
		}

		private void FillAgingReportDataFromDialog(
			ref AgingReportData theNewData)
		{					
			theNewData.GuarFrom = this.selectPatientRange1.PatientFromText;
			theNewData.GuarTo = this.selectPatientRange1.PatientToText;

			// In range mode the from and to values are copied as they are. In single mode the same
			// provider goes into both ends, and an empty choice becomes "<ALL>".
			if (this._selectProviderRange.ByRange)
			{
				theNewData.ProviderFrom = this._selectProviderRange.FromText;
				theNewData.ProviderTo = this._selectProviderRange.ToText;
			}
			else
			{
				if (string.IsNullOrWhiteSpace(this._selectProviderRange.SpecificEnityText))
				{
					this._selectProviderRange.SpecificEnityText = "<ALL>";
				}
				theNewData.ProviderTo =
					theNewData.ProviderFrom = this._selectProviderRange.SpecificEnityText;
			}

			theNewData.BillingTypeFrom = this._selectBillingTypeRange.FromValue;
			theNewData.BillingTypeTo = this._selectBillingTypeRange.ToValue;

			int moneyValue = GetMoneyFromString(this.textBoxMinBalanceToPrint.Text.Trim());

			// A zero or unparsed amount is saved as "<ALL>". Otherwise the amount is saved in
			// cents, so "25.50" becomes "2550".
			if ((moneyValue == 0) || (string.IsNullOrWhiteSpace(theNewData.MinBalToPrint)))
			{
				moneyValue = -99999999;
				theNewData.MinBalToPrint = "<ALL>";
			}
			else
			{
				theNewData.MinBalToPrint = moneyValue.ToString();
			}

			theNewData.LastPaymentBeforeUnits = this.spinLastPmtTimeUnits.UnitValue;
			theNewData.LastPaymentBeforeOffset = this.spinLastPmtTimeUnits.RelativeDateOffset;

			theNewData.MinimumDaysPastDue =
				(EDaysPastDue)this.comboMinDaysPastDue.SelectedIndex;
			theNewData.AgingSortOptions =
				Utilities.GetEAgingSortOptionsForIndex(this.comboSortOptions.SelectedIndex);
			theNewData.PrintGuarNote = this.checkBoxPrintGuarNote.Checked;

			theNewData.StandardAging = this.checkBoxStandardAging.Checked;
			theNewData.CreditBalances = this.checkBoxCreditBal.Checked;
			theNewData.ProviderCredits = this.checkBoxProvCredits.Checked;

			theNewData.CalculateAgedBalanceAsOf = this.checkBoxCalcBalAsOf.Checked;
			theNewData.CalculateAgedBalanceAsOfUnits = this.spinAgeBalanceTimeUnits.UnitValue;
			theNewData.CalculateAgedBalanceAsOfOffset =
				this.spinAgeBalanceTimeUnits.RelativeDateOffset;

			theNewData.PrintToFile = this.checkBoxPrintToFile.Checked;
			theNewData.FileName = this.textBoxPrintToFile.Text;
		}

		
		/// <summary>
		/// Runs the checks in order and stops at the first one that fails, so at most one message
		/// is shown. Focus moves to the patient range whatever that check returns.
		/// </summary>
		private bool VerifyValues()
		{
			bool bResult = true;

			if (bResult)
			{
				bResult = selectPatientRange1.VerifyFromToTextBoxes();
				selectPatientRange1.SetFocus();
			}

			if (bResult)
			{
				bResult = VerifyReportTypeCheckBoxes();
			}

			if (bResult)
			{
				bResult = VerifyPrintToFile();
			}

			return bResult;
		}

		private bool VerifyReportTypeCheckBoxes()
		{
			bool bResult = true;

			if ((!checkBoxStandardAging.Checked) &&
				(!checkBoxCreditBal.Checked) &&
				(!checkBoxProvCredits.Checked))
			{
				bResult = false;
				MessageBox.Show("A Report Type Must be Selected");
				checkBoxStandardAging.Select();
				checkBoxStandardAging.Focus();
				// Queues Shift+Tab and then Tab after the message box has been shown.
				SendKeys.Send("+{TAB}");
				SendKeys.Send("{TAB}");
			}

			return bResult;
		}
		
		private bool VerifyPrintToFile()
		{
			bool bResult = true;
			
			// The file name is only checked when printing to a file is turned on. The out flag
			// from IsValidFileName decides which message is shown.
			if (checkBoxPrintToFile.Checked)
			{
				bool bCanBeEmpty = true;
				bResult = Utilities.IsValidFileName(textBoxPrintToFile.Text, out bCanBeEmpty);
				if (!bResult)
				{
					if (!bCanBeEmpty)
					{
						MessageBox.Show("File name must end with the extension *.txt");
					}
					else
					{
						MessageBox.Show("Please enter a valid file name", "Pelnero Reports");
					}

					textBoxPrintToFile.SelectAll();
					textBoxPrintToFile.Focus();
				}
			}

			return bResult;
		}

		private void CheckBoxPrintToFile_CheckedChanged(
			object sender,
			EventArgs e)
		{
			this.textBoxPrintToFile.Enabled = this.checkBoxPrintToFile.Checked;
		}

		private void CheckBoxCalcBalAsOf_CheckedChanged(
			object sender,
			EventArgs e)
		{
			spinAgeBalanceTimeUnits.Enabled = checkBoxCalcBalAsOf.Checked;
		}

		/// <summary>
		/// Only text that is not blank and does not parse as a decimal counts as invalid.
		/// "&lt;ALL&gt;" in any case, blank text and any number all clear the error icon. The
		/// result is shown only through the error provider.
		/// </summary>
		private bool VerifyMinBalance(
			TextBox theTextBox,
			Rallato.Controls.Core.Misc.RallatoErrorProvider theErrorProvider)
		{
			bool bResult = true;

			if (string.Compare(theTextBox.Text.Trim(), "<ALL>", true) == 0)
			{
				bResult = true;
			}
			else
			{
				decimal value;
				if (decimal.TryParse(theTextBox.Text, out value))
				{
					if (value == 0)
					{
						bResult = true;
					}
				}
				else
				{
					if (!string.IsNullOrWhiteSpace(theTextBox.Text))
					{
						bResult = false;
						theErrorProvider.SetError(theTextBox, "Invalid amount string.");
					}
				}
			}

			if (bResult)
			{
				theErrorProvider.SetError(theTextBox, "");
			}

			return bResult;
		}

		private void TextBoxMinBalanceToPrint_Leave(
			object sender, 
			EventArgs e)
		{			
			VerifyMinBalance(
				this.textBoxMinBalanceToPrint, 
				this.errorProviderMinBalanceToPrint);
		}

		/// <summary>
		/// Validates on every keystroke and again when the box loses focus, so the error icon
		/// follows the text as it is typed.
		/// </summary>
		private void TextBoxMinBalanceToPrint_TextChanged(
			object sender,
			EventArgs e)
		{			
			VerifyMinBalance(
				this.textBoxMinBalanceToPrint, 
				this.errorProviderMinBalanceToPrint);
		}
	}
} // Rallato.Office.API.Forms
