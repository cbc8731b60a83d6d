using System;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Core.DateRecurrance;
using Rallato.Common.Progress;
using Rallato.Controls.Core.Range;
using Rallato.Office.API.Managers;

namespace Rallato.Controls.Office.Forms
{
	/// <summary>
	/// Settings dialog of the scheduled Finance Charge and Late Charge reports (one dialog, its title
	/// after the flavor): provider and billing type ranges, the statement date (today or a number of
	/// periods back) and the sort by patient name.
	/// </summary>
	public class ChargeReportForm : Form
	{
		private readonly ChargeReportData _data;
		private ProviderOrRangeControl _selectProviderRange;
		private BillingTypesRangeControl _selectBillingTypeRange;
		private GroupBox _groupBoxStatementDate;
		private DaysOffsetControl _statementDateOffset;
		private CheckBox _checkBoxSortByPatient;
		private Button btnOK;
		private Button btnCancel;

		public ChargeReportForm(ChargeReportData data, EChargeFormFlavor flavor)
		{
			InitializeComponent();
			_data = data ?? new ChargeReportData();
			_selectProviderRange.Filter = EUserFilter.PrimaryAndSecondary;
			Text = flavor == EChargeFormFlavor.Finance ? "Finance Charge Report" : "Late Charge Report";
		}

		/// <summary>
		/// Returns the settings read from the dialog and their one-line description, or null (and an
		/// empty description) when the dialog is cancelled.
		/// </summary>
		public static ChargeReportData Launch(ChargeReportData data, EChargeFormFlavor flavor, out string lineDescription)
		{
			ChargeReportData result = null;
			lineDescription = String.Empty;

			using (ChargeReportForm dialog = new ChargeReportForm(data, flavor))
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					result = dialog.GetTaskData();
					lineDescription = result.Describe();
				}
			}

			return result;
		}

		private void ChargeReportForm_Load(object sender, EventArgs e)
		{
			_selectProviderRange.FromText = _data.ProviderFrom;
			_selectProviderRange.ToText = _data.ProviderTo;
			_selectBillingTypeRange.FromValue = _data.BillingTypeFrom;
			_selectBillingTypeRange.ToValue = _data.BillingTypeTo;
			// New settings (no offset yet) start on today's statements.
			if (_data.StatementDateOffset == ERelativeDateOffset.Undefined)
				_statementDateOffset.RelativeDateOffset = ERelativeDateOffset.Today;
			else
			{
				_statementDateOffset.UnitValue = _data.StatementDateUnits;
				_statementDateOffset.RelativeDateOffset = _data.StatementDateOffset;
			}
			_checkBoxSortByPatient.Checked = _data.SortByPatientName;
		}

		private ChargeReportData GetTaskData()
		{
			ChargeReportData result = new ChargeReportData();

			if (_selectProviderRange.ByRange)
			{
				result.ProviderFrom = _selectProviderRange.FromText;
				result.ProviderTo = _selectProviderRange.ToText;
			}
			else
			{
				// One provider is both ends of the range; none entered means all of them.
				string provider = _selectProviderRange.SpecificEnityText;
				if (String.IsNullOrWhiteSpace(provider))
					provider = "<ALL>";
				result.ProviderFrom = result.ProviderTo = provider;
			}

			result.BillingTypeFrom = _selectBillingTypeRange.FromValue;
			result.BillingTypeTo = _selectBillingTypeRange.ToValue;
			result.StatementDateOffset = _statementDateOffset.RelativeDateOffset;
			result.StatementDateUnits = _statementDateOffset.UnitValue;
			result.SortByPatientName = _checkBoxSortByPatient.Checked;

			return result;
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			_selectProviderRange = new ProviderOrRangeControl();
			_selectBillingTypeRange = new BillingTypesRangeControl();
			_groupBoxStatementDate = new GroupBox();
			_statementDateOffset = new DaysOffsetControl();
			_checkBoxSortByPatient = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			_groupBoxStatementDate.SuspendLayout();
			SuspendLayout();

			_selectProviderRange.ByRange = true;
			_selectProviderRange.EntityType = Rallato.Common.Documents.EAttachmentEntityType.Provider;
			_selectProviderRange.FromText = "<ALL>";
			_selectProviderRange.ToText = "<ALL>";
			_selectProviderRange.GroupText = "Select &Provider Range";
			_selectProviderRange.Location = new System.Drawing.Point(11, 12);
			_selectProviderRange.MaximumSize = new System.Drawing.Size(1024, 102);
			_selectProviderRange.MinimumSize = new System.Drawing.Size(180, 102);
			_selectProviderRange.Name = "_selectProviderRange";
			_selectProviderRange.Size = new System.Drawing.Size(191, 102);
			_selectProviderRange.TabIndex = 0;

			_selectBillingTypeRange.GroupBoxText = "Select &Billing Type";
			_selectBillingTypeRange.Location = new System.Drawing.Point(208, 16);
			_selectBillingTypeRange.Name = "_selectBillingTypeRange";
			_selectBillingTypeRange.ReadOnly = true;
			_selectBillingTypeRange.Size = new System.Drawing.Size(188, 76);
			_selectBillingTypeRange.TabIndex = 1;

			_statementDateOffset.Location = new System.Drawing.Point(3, 18);
			_statementDateOffset.MaxUnitValue = 100;
			_statementDateOffset.Name = "_statementDateOffset";
			_statementDateOffset.Size = new System.Drawing.Size(235, 54);
			_statementDateOffset.TabIndex = 0;

			_groupBoxStatementDate.Controls.Add(_statementDateOffset);
			_groupBoxStatementDate.Location = new System.Drawing.Point(12, 118);
			_groupBoxStatementDate.Name = "_groupBoxStatementDate";
			_groupBoxStatementDate.Size = new System.Drawing.Size(242, 81);
			_groupBoxStatementDate.TabIndex = 2;
			_groupBoxStatementDate.TabStop = false;
			_groupBoxStatementDate.Text = "Statement &Date";

			_checkBoxSortByPatient.AutoSize = true;
			_checkBoxSortByPatient.Location = new System.Drawing.Point(264, 136);
			_checkBoxSortByPatient.Name = "_checkBoxSortByPatient";
			_checkBoxSortByPatient.TabIndex = 3;
			_checkBoxSortByPatient.Text = "&Sort by Patient Name";
			_checkBoxSortByPatient.UseVisualStyleBackColor = true;

			btnOK.Location = new System.Drawing.Point(240, 212);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(75, 23);
			btnOK.TabIndex = 4;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += ButtonOK_Click;

			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(321, 212);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 5;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(408, 258);
			ControlBox = false;
			Controls.Add(_selectProviderRange);
			Controls.Add(_selectBillingTypeRange);
			Controls.Add(_groupBoxStatementDate);
			Controls.Add(_checkBoxSortByPatient);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ChargeReportForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			Load += ChargeReportForm_Load;
			_groupBoxStatementDate.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
