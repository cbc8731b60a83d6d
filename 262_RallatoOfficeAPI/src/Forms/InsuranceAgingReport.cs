using System;
using System.Windows.Forms;
using Rallato.Common.Progress;
using Rallato.Controls.Core.Range;
using Rallato.Controls.Office;
using Rallato.Office.API.Controls;
using Rallato.Office.API.Managers;

namespace Rallato.Office.API.Forms
{
	/// <summary>
	/// Settings dialog of the scheduled Insurance Claim Aging report: dental or medical claims, the
	/// patient, provider and insurance carrier ranges ("&lt;ALL&gt;" for no limit; a carrier is typed as
	/// "Company, Group"), the minimum days past due, whether partially paid claims are left out, the
	/// status notes, and an optional text file to print to.
	/// </summary>
	public class InsuranceAgingReport : Form
	{
		private readonly InsuranceAgingData _data;
		private GroupBox _groupBoxType;
		private RadioButton _radioDental;
		private RadioButton _radioMedical;
		private GroupBox _groupBoxPatient;
		private SelectPatientRange _selectPatientRange;
		private ProviderOrRangeControl _selectProviderRange;
		private SimpleRangeBaseControl _selectInsCarrierRange;
		private Label _labelDaysPastDue;
		private ComboBox _comboMinDaysPastDue;
		private CheckBox _checkBoxExcludePartialPaid;
		private CheckBox _checkBoxPrintStatusNotes;
		private CheckBox _checkBoxPrintToFile;
		private TextBox _textBoxPrintToFile;
		private Button btnOk;
		private Button btnCancel;

		public InsuranceAgingReport(InsuranceAgingData data)
		{
			InitializeComponent();
			_data = data ?? new InsuranceAgingData();
			_selectProviderRange.Filter = EUserFilter.PrimaryAndSecondary;
		}

		/// <summary>
		/// Returns the settings read from the dialog, or null when it is cancelled.
		/// </summary>
		public static InsuranceAgingData Launch(InsuranceAgingData data)
		{
			InsuranceAgingData result = null;
			using (InsuranceAgingReport dialog = new InsuranceAgingReport(data))
			{
				if (dialog.ShowDialog() == DialogResult.OK)
					result = dialog.GetTaskData();
			}
			return result;
		}

		private void InsuranceAgingReport_Load(object sender, EventArgs e)
		{
			_radioMedical.Checked = _data.ReportType == EReportType.MedicalReport;
			_radioDental.Checked = !_radioMedical.Checked;
			_selectPatientRange.PatientFromText = _data.PatientFrom;
			_selectPatientRange.PatientToText = _data.PatientTo;
			_selectProviderRange.FromText = _data.ProviderFrom;
			_selectProviderRange.ToText = _data.ProviderTo;
			_selectInsCarrierRange.FromValue = _data.InsCarrierFrom;
			_selectInsCarrierRange.ToValue = _data.InsCarrierTo;
			// The item order follows EDaysPastDue (Over0 .. Over90).
			_comboMinDaysPastDue.SelectedIndex = (int)_data.MinimumDaysPastDue;
			_checkBoxExcludePartialPaid.Checked = _data.ExcludePartialPaidClaims;
			_checkBoxPrintStatusNotes.Checked = _data.PrintStatusNotes;
			_checkBoxPrintToFile.Checked = _data.PrintToFile;
			_textBoxPrintToFile.Text = _data.FileName;
			_textBoxPrintToFile.Enabled = _checkBoxPrintToFile.Checked;
		}

		private InsuranceAgingData GetTaskData()
		{
			InsuranceAgingData result = new InsuranceAgingData();

			result.ReportType = _radioMedical.Checked ? EReportType.MedicalReport : EReportType.DentalReport;
			result.PatientFrom = _selectPatientRange.PatientFromText;
			result.PatientTo = _selectPatientRange.PatientToText;

			if (_selectProviderRange.ByRange)
			{
				result.ProviderFrom = _selectProviderRange.FromText;
				result.ProviderTo = _selectProviderRange.ToText;
			}
			else
			{
				string provider = _selectProviderRange.SpecificEnityText;
				if (String.IsNullOrWhiteSpace(provider))
					provider = "<ALL>";
				result.ProviderFrom = result.ProviderTo = provider;
			}

			result.InsCarrierFrom = _selectInsCarrierRange.FromValue;
			result.InsCarrierTo = _selectInsCarrierRange.ToValue;
			result.MinimumDaysPastDue = (EDaysPastDue)Math.Max(0, _comboMinDaysPastDue.SelectedIndex);
			result.ExcludePartialPaidClaims = _checkBoxExcludePartialPaid.Checked;
			result.PrintStatusNotes = _checkBoxPrintStatusNotes.Checked;
			result.PrintToFile = _checkBoxPrintToFile.Checked;
			result.FileName = _checkBoxPrintToFile.Checked ? _textBoxPrintToFile.Text : String.Empty;

			return result;
		}

		private void Ok_Clicked(object sender, EventArgs e)
		{
			// The dialog stays open on a reversed patient range or a bad file name.
			if (!_selectPatientRange.VerifyFromToTextBoxes())
			{
				_selectPatientRange.SetFocus();
				return;
			}

			if (_checkBoxPrintToFile.Checked)
			{
				bool endsWithTxt;
				if (!Utilities.IsValidFileName(_textBoxPrintToFile.Text, out endsWithTxt))
				{
					if (!endsWithTxt)
						MessageBox.Show("File name must end with the extension *.txt");
					else
						MessageBox.Show("Please enter a valid file name", "Pelnero Reports");
					_textBoxPrintToFile.SelectAll();
					_textBoxPrintToFile.Focus();
					return;
				}
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void CheckBoxPrintToFile_CheckedChanged(object sender, EventArgs e)
		{
			_textBoxPrintToFile.Enabled = _checkBoxPrintToFile.Checked;
		}

		private void InitializeComponent()
		{
			_groupBoxType = new GroupBox();
			_radioDental = new RadioButton();
			_radioMedical = new RadioButton();
			_groupBoxPatient = new GroupBox();
			_selectPatientRange = new SelectPatientRange();
			_selectProviderRange = new ProviderOrRangeControl();
			_selectInsCarrierRange = new SimpleRangeBaseControl();
			_labelDaysPastDue = new Label();
			_comboMinDaysPastDue = new ComboBox();
			_checkBoxExcludePartialPaid = new CheckBox();
			_checkBoxPrintStatusNotes = new CheckBox();
			_checkBoxPrintToFile = new CheckBox();
			_textBoxPrintToFile = new TextBox();
			btnOk = new Button();
			btnCancel = new Button();
			_groupBoxType.SuspendLayout();
			_groupBoxPatient.SuspendLayout();
			SuspendLayout();

			_radioDental.AutoSize = true;
			_radioDental.Checked = true;
			_radioDental.Location = new System.Drawing.Point(12, 19);
			_radioDental.Name = "_radioDental";
			_radioDental.Text = "&Dental";
			_radioMedical.AutoSize = true;
			_radioMedical.Location = new System.Drawing.Point(130, 19);
			_radioMedical.Name = "_radioMedical";
			_radioMedical.Text = "&Medical";
			_groupBoxType.Controls.Add(_radioDental);
			_groupBoxType.Controls.Add(_radioMedical);
			_groupBoxType.Location = new System.Drawing.Point(8, 8);
			_groupBoxType.Name = "_groupBoxType";
			_groupBoxType.Size = new System.Drawing.Size(299, 46);
			_groupBoxType.TabIndex = 0;
			_groupBoxType.TabStop = false;
			_groupBoxType.Text = "Claim Type";

			_selectPatientRange.Location = new System.Drawing.Point(8, 13);
			_selectPatientRange.Name = "_selectPatientRange";
			_selectPatientRange.Size = new System.Drawing.Size(283, 58);
			_groupBoxPatient.Controls.Add(_selectPatientRange);
			_groupBoxPatient.Location = new System.Drawing.Point(8, 60);
			_groupBoxPatient.Name = "_groupBoxPatient";
			_groupBoxPatient.Size = new System.Drawing.Size(299, 76);
			_groupBoxPatient.TabIndex = 1;
			_groupBoxPatient.TabStop = false;
			_groupBoxPatient.Text = "Select Pa&tient Range";

			_selectProviderRange.ByRange = true;
			_selectProviderRange.EntityType = Rallato.Common.Documents.EAttachmentEntityType.Provider;
			_selectProviderRange.FromText = "<ALL>";
			_selectProviderRange.ToText = "<ALL>";
			_selectProviderRange.GroupText = "Select &Provider Range";
			_selectProviderRange.Location = new System.Drawing.Point(315, 8);
			_selectProviderRange.MaximumSize = new System.Drawing.Size(1024, 102);
			_selectProviderRange.MinimumSize = new System.Drawing.Size(180, 102);
			_selectProviderRange.Name = "_selectProviderRange";
			_selectProviderRange.Size = new System.Drawing.Size(191, 102);
			_selectProviderRange.TabIndex = 2;

			_selectInsCarrierRange.GroupBoxText = "Select &Insurance Carrier Range";
			_selectInsCarrierRange.MaxLength = 90;
			_selectInsCarrierRange.Location = new System.Drawing.Point(8, 142);
			_selectInsCarrierRange.Name = "_selectInsCarrierRange";
			_selectInsCarrierRange.Size = new System.Drawing.Size(299, 76);
			_selectInsCarrierRange.TabIndex = 3;

			_labelDaysPastDue.AutoSize = true;
			_labelDaysPastDue.Location = new System.Drawing.Point(315, 122);
			_labelDaysPastDue.Name = "_labelDaysPastDue";
			_labelDaysPastDue.Text = "Minimum Days Past Due:";
			_comboMinDaysPastDue.DropDownStyle = ComboBoxStyle.DropDownList;
			_comboMinDaysPastDue.Items.AddRange(new object[] { "Over 0", "Over 30", "Over 60", "Over 90" });
			_comboMinDaysPastDue.Location = new System.Drawing.Point(315, 140);
			_comboMinDaysPastDue.Name = "_comboMinDaysPastDue";
			_comboMinDaysPastDue.Size = new System.Drawing.Size(90, 21);
			_comboMinDaysPastDue.TabIndex = 4;

			_checkBoxExcludePartialPaid.AutoSize = true;
			_checkBoxExcludePartialPaid.Location = new System.Drawing.Point(315, 170);
			_checkBoxExcludePartialPaid.Name = "_checkBoxExcludePartialPaid";
			_checkBoxExcludePartialPaid.TabIndex = 5;
			_checkBoxExcludePartialPaid.Text = "E&xclude Partially Paid Claims";
			_checkBoxPrintStatusNotes.AutoSize = true;
			_checkBoxPrintStatusNotes.Location = new System.Drawing.Point(315, 193);
			_checkBoxPrintStatusNotes.Name = "_checkBoxPrintStatusNotes";
			_checkBoxPrintStatusNotes.TabIndex = 6;
			_checkBoxPrintStatusNotes.Text = "Print Claim Status &Notes";

			_checkBoxPrintToFile.AutoSize = true;
			_checkBoxPrintToFile.Location = new System.Drawing.Point(12, 230);
			_checkBoxPrintToFile.Name = "_checkBoxPrintToFile";
			_checkBoxPrintToFile.TabIndex = 7;
			_checkBoxPrintToFile.Text = "Print to &File";
			_checkBoxPrintToFile.CheckedChanged += CheckBoxPrintToFile_CheckedChanged;
			_textBoxPrintToFile.Location = new System.Drawing.Point(110, 228);
			_textBoxPrintToFile.MaxLength = 59;
			_textBoxPrintToFile.Name = "_textBoxPrintToFile";
			_textBoxPrintToFile.Size = new System.Drawing.Size(197, 20);
			_textBoxPrintToFile.TabIndex = 8;

			btnOk.Location = new System.Drawing.Point(350, 260);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(75, 23);
			btnOk.TabIndex = 9;
			btnOk.Text = "OK";
			btnOk.Click += Ok_Clicked;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(431, 260);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 10;
			btnCancel.Text = "Cancel";

			AcceptButton = btnOk;
			CancelButton = btnCancel;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(518, 295);
			Controls.Add(_groupBoxType);
			Controls.Add(_groupBoxPatient);
			Controls.Add(_selectProviderRange);
			Controls.Add(_selectInsCarrierRange);
			Controls.Add(_labelDaysPastDue);
			Controls.Add(_comboMinDaysPastDue);
			Controls.Add(_checkBoxExcludePartialPaid);
			Controls.Add(_checkBoxPrintStatusNotes);
			Controls.Add(_checkBoxPrintToFile);
			Controls.Add(_textBoxPrintToFile);
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "InsuranceAgingReport";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Insurance Claim Aging Report";
			Load += InsuranceAgingReport_Load;
			_groupBoxType.ResumeLayout(false);
			_groupBoxType.PerformLayout();
			_groupBoxPatient.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
