using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Core.DateRecurrance;
using Rallato.Common.Progress;
using Rallato.Controls.Core.Range;
using Rallato.LegacyReports;
using Rallato.Office.API.Controls;
using Rallato.Office.API.Managers;
using RallatoPORep = Rallato.PORep;

namespace Rallato.Controls.Office.Forms
{
	/// <summary>
	/// Settings dialog of the scheduled Billing Statements, and the run that queues them: Launch shows
	/// the options (guarantor, provider and billing type ranges, which accounts are billed, what the
	/// statements print, the statement and balance forward dates) and returns them serialized;
	/// CreateReports queues the statements (and the mailing labels) in the report batch for the print
	/// module, with the options in the request's DODA record.
	/// </summary>
	public class BillingStatements : Form
	{
		/// <summary>The statement form that the print module fills, unless the settings name another.</summary>
		public const string DefaultStatementReport = "STMT.rtc";
		/// <summary>The mailing labels for the billed guarantors.</summary>
		public const string MailingLabelsReport = "STMTLBL.rtc";

		private const string ALL = "<ALL>";

		private readonly BillingStatementData _data;

		/// <summary>
		/// Shows the dialog on the given settings (its defaults when UseDefaultData is set); returns the
		/// settings serialized as the task stores them and their one-line description, or null (and an
		/// empty description) when it is cancelled.
		/// </summary>
		public static byte[] Launch(BillingStatementData displayedData, out string lineDescription)
		{
			byte[] result = null;
			lineDescription = String.Empty;

			using (BillingStatements form = new BillingStatements(displayedData))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					BillingStatementData data = form.GetTaskData();
					lineDescription = data.BuildLineDescription();
					result = Serialize(data);
				}
			}

			return result;
		}

		/// <summary>
		/// Queues the statements (when PrintStatements is set) and the mailing labels (when MailingLabels
		/// is set) for the given day.
		/// </summary>
		public static void CreateReports(DateTime today, BillingStatementData data)
		{
			if (data.PrintStatements)
			{
				string reportName = String.IsNullOrWhiteSpace(data.ReportName) ? DefaultStatementReport : data.ReportName;
				RptRecordBuilder statements = new RptRecordBuilder(reportName, "Billing Statements", false);
				FillReportDodaRec(today, statements, data);
				statements.SaveReportRecord();
			}

			if (data.MailingLabels)
			{
				RptRecordBuilder labels = new RptRecordBuilder(MailingLabelsReport, "Billing Statement Mailing Labels", false);
				FillReportDodaRec(today, labels, data);
				labels.SaveReportRecord();
			}
		}

		/// <summary>
		/// The DODA record of a statements request: the ranges as the other office reports carry them,
		/// the statement date as Report_Date and Date_End, the balance forward date as Date_Start, money
		/// in cents, and the options as flags (1 = on).
		/// </summary>
		private static void FillReportDodaRec(DateTime today, RptRecordBuilder theReport, BillingStatementData data)
		{
			DateTime statementDate = RecurrancePatternExtensionHelper.GetAdjustedDate(data.StatementDateOffset, data.StatementDateUnits, today);
			DateTime balanceForward = RecurrancePatternExtensionHelper.GetAdjustedOffsetToPriorDate(data.BalanceForwardOffset, data.BalanceForwardUnits, statementDate);

			theReport._dodaRec.Report_Date = RallatoPORep.RALLATODateConverter.ToRallatoDate(statementDate);
			theReport._dodaRec.Date_Start = RallatoPORep.RALLATODateConverter.ToRallatoDate(balanceForward);
			theReport._dodaRec.Date_End = RallatoPORep.RALLATODateConverter.ToRallatoDate(statementDate);

			theReport._dodaRec.SetPatient_Start(Utilities.GetSettingsString(data.GuarFrom, true, 59));
			theReport._dodaRec.SetPatient_End(Utilities.AddTrailingTildes(Utilities.GetSettingsString(data.GuarTo, false, 59)));
			theReport._dodaRec.SetPat_Idx2_Start(Utilities.GetCapitalizedLastName(data.GuarFrom, true));
			theReport._dodaRec.SetPat_Idx2_End(Utilities.GetCapitalizedLastName(data.GuarTo, false));
			theReport._dodaRec.Transactions_Start = data.GuarIdFrom;
			theReport._dodaRec.Transactions_End = data.GuarIdTo;

			theReport._dodaRec.SetProvider_Start(Utilities.GetSettingsString(data.ProviderFrom, true, 5));
			theReport._dodaRec.SetProvider_End(Utilities.GetSettingsString(data.ProviderTo, false, 5));
			theReport._dodaRec.Bill_Code_Start = Utilities.GetBillingType(data.BillingTypeFrom, true);
			theReport._dodaRec.Bill_Code_End = Utilities.GetBillingType(data.BillingTypeTo, false);

			// No minimum balance bills every balance.
			theReport._dodaRec.Balance_Due_Start = String.IsNullOrWhiteSpace(data.MinBalToBill) ? -99999999 : ToCents(data.MinBalToBill);
			theReport._dodaRec.Balance_Due_End = data.IncludeCreditBal ? 1 : 0;

			// Accounts with outstanding claims are skipped when the patient portion is under this amount,
			// unless (Min_Past_Due_Date) a claim is partially paid.
			theReport._dodaRec.Min_Past_Due_Bal = data.SkipAccountsWOIC ? ToCents(data.PatPortionLessThan) : 0;
			theReport._dodaRec.Min_Past_Due_Date = data.SkipAccountsWOIC && data.UnlessClaimPartiallyPaid ? 1 : 0;

			// Only accounts not billed since this date.
			theReport._dodaRec.Last_Visit_End = data.NotBeenBilledSince
				? RallatoPORep.RALLATODateConverter.ToRallatoDate(RecurrancePatternExtensionHelper.GetAdjustedOffsetToPriorDate(data.NotBilledSinceOffset, data.NotBilledSinceUnits, statementDate))
				: 0;

			// Only accounts aging over 30/60/90 days (1..3); 0 bills every account.
			byte aging = 0;
			if (data.OnlyBillAccountsAging && byte.TryParse(data.AccountsAging, out aging))
				aging++;
			theReport._dodaRec.Fin_Charge_Percent = data.OnlyBillAccountsAging ? aging : (byte)0;

			// Due date printed this many days after the statement date.
			theReport._dodaRec.Min_Fin_Charge = data.PrintDueDate ? data.DaysFromStatementDate : 0;
			theReport._dodaRec.CovTabStart = (short)(data.MailingLabels ? Math.Max(1, data.NumCollumns) : 0);

			theReport._dodaRec.flag1 = Flag(data.SortByPatientName);
			theReport._dodaRec.ASAP_Appointment = Flag(data.InsEstimate);
			theReport._dodaRec.Recall_Appointment = Flag(data.AgreedPayment);
			theReport._dodaRec.Referral_Start = Flag(data.PracticeInfo);
			theReport._dodaRec.Referral_End = Flag(data.AccountAging);
			theReport._dodaRec.Med_Alerts_Start = Flag(data.CreditCard);
			theReport._dodaRec.Med_Alerts_End = Flag(data.IncludeOutstandingProcs);
			theReport._dodaRec.Missed_Appointment = Flag(data.ExcludeOutstanding);
			theReport._dodaRec.AttachRpt = Flag(data.OnlyPayPlans);
		}

		private static byte Flag(bool value)
		{
			return value ? (byte)1 : (byte)0;
		}

		/// <summary>Dollars as typed ("12.50") to cents (1250); text that is no amount gives 0.</summary>
		private static int ToCents(string amount)
		{
			decimal value;
			decimal.TryParse(amount, out value);
			return (int)(value * 100m);
		}

		private static byte[] Serialize(BillingStatementData data)
		{
			byte[] serializedData = null;

			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(BillingStatementData));
				using (MemoryStream stream = new MemoryStream())
				{
					using (XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8))
					{
						serializer.Serialize(writer, data, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));
						writer.Flush();
						serializedData = stream.ToArray();
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("There was an error generating the settings XML string : " + ex.Message);
			}

			return serializedData;
		}

		#region Dialog

		private GroupBox _groupBoxGuar;
		private SelectPatientRange _selectGuarRange;
		private ProviderOrRangeControl _selectProviderRange;
		private BillingTypesRangeControl _selectBillingTypeRange;
		private GroupBox _groupBoxAccounts;
		private Label _labelMinBal;
		private TextBox _textBoxMinBal;
		private CheckBox _checkBoxCreditBal;
		private CheckBox _checkBoxSkipWOIC;
		private TextBox _textBoxPatPortion;
		private CheckBox _checkBoxUnlessPartialPaid;
		private CheckBox _checkBoxNotBilledSince;
		private RelativeDateControl _notBilledSince;
		private CheckBox _checkBoxOnlyAging;
		private ComboBox _comboAging;
		private CheckBox _checkBoxOnlyPayPlans;
		private CheckBox _checkBoxExcludeOutstanding;
		private GroupBox _groupBoxPrint;
		private CheckBox _checkBoxPrintStatements;
		private CheckBox _checkBoxInsEstimate;
		private CheckBox _checkBoxAgreedPayment;
		private CheckBox _checkBoxPracticeInfo;
		private CheckBox _checkBoxAccountAging;
		private CheckBox _checkBoxCreditCard;
		private CheckBox _checkBoxOutstandingProcs;
		private CheckBox _checkBoxSortByPatient;
		private CheckBox _checkBoxDueDate;
		private NumericUpDown _dueDays;
		private CheckBox _checkBoxLabels;
		private NumericUpDown _labelColumns;
		private GroupBox _groupBoxStatementDate;
		private DaysOffsetControl _statementDate;
		private GroupBox _groupBoxBalanceForward;
		private RelativeDateControl _balanceForward;
		private Button btnOK;
		private Button btnCancel;

		public BillingStatements(BillingStatementData data)
		{
			InitializeComponent();
			_data = data ?? new BillingStatementData { UseDefaultData = true };
			_selectProviderRange.Filter = EUserFilter.PrimaryAndSecondary;
		}

		private void BillingStatements_Load(object sender, EventArgs e)
		{
			if (_data.UseDefaultData)
				ApplyDefaults();
			else
				ApplySettings(_data);
			EnableDependents(null, EventArgs.Empty);
		}

		/// <summary>New settings: every guarantor, provider and billing type, statements dated today
		/// with a balance forward of one month.</summary>
		private void ApplyDefaults()
		{
			_selectGuarRange.PatientFromText = ALL;
			_selectGuarRange.PatientToText = ALL;
			_selectProviderRange.FromText = ALL;
			_selectProviderRange.ToText = ALL;
			_selectBillingTypeRange.FromValue = ALL;
			_selectBillingTypeRange.ToValue = ALL;
			_statementDate.RelativeDateOffset = ERelativeDateOffset.Today;
			_balanceForward.UnitValue = 1;
			_balanceForward.RelativeDateOffset = ERelativeDateOffset.Months;
			_comboAging.SelectedIndex = 0;
			_checkBoxPrintStatements.Checked = true;
			_labelColumns.Value = 3;
		}

		private void ApplySettings(BillingStatementData data)
		{
			_selectGuarRange.PatientFromText = String.IsNullOrEmpty(data.GuarFrom) ? ALL : data.GuarFrom;
			_selectGuarRange.PatientToText = String.IsNullOrEmpty(data.GuarTo) ? ALL : data.GuarTo;
			_selectProviderRange.FromText = data.ProviderFrom;
			_selectProviderRange.ToText = data.ProviderTo;
			_selectBillingTypeRange.FromValue = data.BillingTypeFrom.HasValue && data.BillingTypeFrom != 0 ? data.BillingTypeFrom.ToString() : ALL;
			_selectBillingTypeRange.ToValue = data.BillingTypeTo.HasValue && data.BillingTypeTo != 0 ? data.BillingTypeTo.ToString() : ALL;
			_textBoxMinBal.Text = data.MinBalToBill;
			_checkBoxCreditBal.Checked = data.IncludeCreditBal;
			_checkBoxSkipWOIC.Checked = data.SkipAccountsWOIC;
			_textBoxPatPortion.Text = data.PatPortionLessThan;
			_checkBoxUnlessPartialPaid.Checked = data.UnlessClaimPartiallyPaid;
			_checkBoxNotBilledSince.Checked = data.NotBeenBilledSince;
			_notBilledSince.UnitValue = data.NotBilledSinceUnits;
			_notBilledSince.RelativeDateOffset = data.NotBilledSinceOffset;
			_checkBoxOnlyAging.Checked = data.OnlyBillAccountsAging;
			int aging;
			_comboAging.SelectedIndex = int.TryParse(data.AccountsAging, out aging) && aging >= 0 && aging < _comboAging.Items.Count ? aging : 0;
			_checkBoxOnlyPayPlans.Checked = data.OnlyPayPlans;
			_checkBoxExcludeOutstanding.Checked = data.ExcludeOutstanding;
			_checkBoxPrintStatements.Checked = data.PrintStatements;
			_checkBoxInsEstimate.Checked = data.InsEstimate;
			_checkBoxAgreedPayment.Checked = data.AgreedPayment;
			_checkBoxPracticeInfo.Checked = data.PracticeInfo;
			_checkBoxAccountAging.Checked = data.AccountAging;
			_checkBoxCreditCard.Checked = data.CreditCard;
			_checkBoxOutstandingProcs.Checked = data.IncludeOutstandingProcs;
			_checkBoxSortByPatient.Checked = data.SortByPatientName;
			_checkBoxDueDate.Checked = data.PrintDueDate;
			_dueDays.Value = Math.Max(_dueDays.Minimum, Math.Min(_dueDays.Maximum, data.DaysFromStatementDate));
			_checkBoxLabels.Checked = data.MailingLabels;
			_labelColumns.Value = Math.Max(_labelColumns.Minimum, Math.Min(_labelColumns.Maximum, data.NumCollumns));
			_statementDate.UnitValue = data.StatementDateUnits;
			_statementDate.RelativeDateOffset = data.StatementDateOffset == ERelativeDateOffset.Undefined ? ERelativeDateOffset.Today : data.StatementDateOffset;
			_balanceForward.UnitValue = data.BalanceForwardUnits;
			_balanceForward.RelativeDateOffset = data.BalanceForwardOffset;
		}

		private BillingStatementData GetTaskData()
		{
			BillingStatementData data = new BillingStatementData();

			data.GuarFrom = _selectGuarRange.PatientFromText;
			data.GuarTo = _selectGuarRange.PatientToText;
			// A guarantor picked with the chevron keeps its id; a typed name or <ALL> has none.
			data.GuarIdFrom = _selectGuarRange.SelectedPatientFrom != null && _selectGuarRange.SelectedPatientFrom.Name_LFM == data.GuarFrom ? _selectGuarRange.SelectedPatientFrom.PatientId : 0;
			data.GuarIdTo = _selectGuarRange.SelectedPatientTo != null && _selectGuarRange.SelectedPatientTo.Name_LFM == data.GuarTo ? _selectGuarRange.SelectedPatientTo.PatientId : 0;

			if (_selectProviderRange.ByRange)
			{
				data.ProviderFrom = _selectProviderRange.FromText;
				data.ProviderTo = _selectProviderRange.ToText;
			}
			else
			{
				string provider = _selectProviderRange.SpecificEnityText;
				if (String.IsNullOrWhiteSpace(provider))
					provider = ALL;
				data.ProviderFrom = data.ProviderTo = provider;
			}

			data.BillingTypeFrom = _selectBillingTypeRange.GetFromBillingType();
			data.BillingTypeTo = _selectBillingTypeRange.GetToBillingType();
			data.MinBalToBill = _textBoxMinBal.Text.Trim();
			data.IncludeCreditBal = _checkBoxCreditBal.Checked;
			data.SkipAccountsWOIC = _checkBoxSkipWOIC.Checked;
			data.PatPortionLessThan = _textBoxPatPortion.Text.Trim();
			data.UnlessClaimPartiallyPaid = _checkBoxUnlessPartialPaid.Checked;
			data.NotBeenBilledSince = _checkBoxNotBilledSince.Checked;
			data.NotBilledSinceUnits = _notBilledSince.UnitValue;
			data.NotBilledSinceOffset = _notBilledSince.RelativeDateOffset;
			data.OnlyBillAccountsAging = _checkBoxOnlyAging.Checked;
			data.AccountsAging = Math.Max(0, _comboAging.SelectedIndex).ToString();
			data.OnlyPayPlans = _checkBoxOnlyPayPlans.Checked;
			data.ExcludeOutstanding = _checkBoxExcludeOutstanding.Checked;
			data.PrintStatements = _checkBoxPrintStatements.Checked;
			data.InsEstimate = _checkBoxInsEstimate.Checked;
			data.AgreedPayment = _checkBoxAgreedPayment.Checked;
			data.PracticeInfo = _checkBoxPracticeInfo.Checked;
			data.AccountAging = _checkBoxAccountAging.Checked;
			data.CreditCard = _checkBoxCreditCard.Checked;
			data.IncludeOutstandingProcs = _checkBoxOutstandingProcs.Checked;
			data.SortByPatientName = _checkBoxSortByPatient.Checked;
			data.PrintDueDate = _checkBoxDueDate.Checked;
			data.DaysFromStatementDate = (int)_dueDays.Value;
			data.MailingLabels = _checkBoxLabels.Checked;
			data.NumCollumns = (int)_labelColumns.Value;
			data.StatementDateUnits = _statementDate.UnitValue;
			data.StatementDateOffset = _statementDate.RelativeDateOffset;
			data.BalanceForwardUnits = _balanceForward.UnitValue;
			data.BalanceForwardOffset = _balanceForward.RelativeDateOffset;
			data.ReportName = String.IsNullOrWhiteSpace(_data.ReportName) ? DefaultStatementReport : _data.ReportName;
			data.UseDefaultData = false;

			return data;
		}

		/// <summary>
		/// The amounts must be blank or amounts, the guarantor range in order, and something must be
		/// printed; otherwise the dialog stays open.
		/// </summary>
		private bool VerifyValues()
		{
			decimal amount;
			if (_textBoxMinBal.Text.Trim().Length > 0 && !decimal.TryParse(_textBoxMinBal.Text, out amount))
			{
				MessageBox.Show("Invalid minimum balance.", "Billing Statements");
				_textBoxMinBal.Focus();
				return false;
			}
			if (_checkBoxSkipWOIC.Checked && !decimal.TryParse(_textBoxPatPortion.Text, out amount))
			{
				MessageBox.Show("Invalid patient portion amount.", "Billing Statements");
				_textBoxPatPortion.Focus();
				return false;
			}
			if (!_selectGuarRange.VerifyFromToTextBoxes())
			{
				_selectGuarRange.SetFocus();
				return false;
			}
			if (!_checkBoxPrintStatements.Checked && !_checkBoxLabels.Checked)
			{
				MessageBox.Show("Select statements, mailing labels or both.", "Billing Statements");
				return false;
			}
			return true;
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			if (VerifyValues())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void EnableDependents(object sender, EventArgs e)
		{
			_textBoxPatPortion.Enabled = _checkBoxSkipWOIC.Checked;
			_checkBoxUnlessPartialPaid.Enabled = _checkBoxSkipWOIC.Checked;
			_notBilledSince.Enabled = _checkBoxNotBilledSince.Checked;
			_comboAging.Enabled = _checkBoxOnlyAging.Checked;
			_dueDays.Enabled = _checkBoxDueDate.Checked;
			_labelColumns.Enabled = _checkBoxLabels.Checked;
		}

		private static CheckBox Check(string text, int x, int y, EventHandler changed = null)
		{
			CheckBox box = new CheckBox { AutoSize = true, Location = new System.Drawing.Point(x, y), Text = text, UseVisualStyleBackColor = true };
			if (changed != null)
				box.CheckedChanged += changed;
			return box;
		}

		private void InitializeComponent()
		{
			SuspendLayout();

			_groupBoxGuar = new GroupBox { Location = new System.Drawing.Point(8, 8), Size = new System.Drawing.Size(299, 80), Text = "Select &Guarantor Range", Name = "_groupBoxGuar" };
			_selectGuarRange = new SelectPatientRange { Location = new System.Drawing.Point(8, 16), Size = new System.Drawing.Size(283, 58), Name = "_selectGuarRange" };
			_groupBoxGuar.Controls.Add(_selectGuarRange);

			_selectProviderRange = new ProviderOrRangeControl();
			_selectProviderRange.ByRange = true;
			_selectProviderRange.EntityType = Rallato.Common.Documents.EAttachmentEntityType.Provider;
			_selectProviderRange.FromText = ALL;
			_selectProviderRange.ToText = ALL;
			_selectProviderRange.GroupText = "Select &Provider Range";
			_selectProviderRange.Location = new System.Drawing.Point(315, 4);
			_selectProviderRange.MaximumSize = new System.Drawing.Size(1024, 102);
			_selectProviderRange.MinimumSize = new System.Drawing.Size(180, 102);
			_selectProviderRange.Size = new System.Drawing.Size(191, 102);
			_selectProviderRange.Name = "_selectProviderRange";

			_selectBillingTypeRange = new BillingTypesRangeControl { Location = new System.Drawing.Point(512, 8), Size = new System.Drawing.Size(188, 76), ReadOnly = true, Name = "_selectBillingTypeRange" };
			_selectBillingTypeRange.GroupBoxText = "Select &Billing Type";

			_groupBoxAccounts = new GroupBox { Location = new System.Drawing.Point(8, 110), Size = new System.Drawing.Size(345, 214), Text = "Accounts to Bill", Name = "_groupBoxAccounts" };
			_labelMinBal = new Label { AutoSize = true, Location = new System.Drawing.Point(10, 22), Text = "&Minimum balance to bill:" };
			_textBoxMinBal = new TextBox { Location = new System.Drawing.Point(160, 19), Size = new System.Drawing.Size(70, 20), Name = "_textBoxMinBal" };
			_checkBoxCreditBal = Check("Include &credit balances", 10, 46);
			_checkBoxSkipWOIC = Check("&Skip accounts with outstanding claims if", 10, 70, EnableDependents);
			_textBoxPatPortion = new TextBox { Location = new System.Drawing.Point(30, 93), Size = new System.Drawing.Size(60, 20), Name = "_textBoxPatPortion" };
			Label patPortion = new Label { AutoSize = true, Location = new System.Drawing.Point(95, 96), Text = "> patient portion" };
			_checkBoxUnlessPartialPaid = Check("unless a claim is &partially paid", 200, 95);
			_checkBoxUnlessPartialPaid.AutoSize = false;
			_checkBoxUnlessPartialPaid.Size = new System.Drawing.Size(140, 30);
			_checkBoxNotBilledSince = Check("&Not billed in the last", 10, 124, EnableDependents);
			_notBilledSince = new RelativeDateControl { Location = new System.Drawing.Point(160, 122), Name = "_notBilledSince" };
			_checkBoxOnlyAging = Check("Only accounts &aging", 10, 150, EnableDependents);
			_comboAging = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(160, 148), Size = new System.Drawing.Size(100, 21), Name = "_comboAging" };
			_comboAging.Items.AddRange(new object[] { "Over 30 days", "Over 60 days", "Over 90 days" });
			_checkBoxOnlyPayPlans = Check("Only accounts with pa&yment plans", 10, 176);
			_checkBoxExcludeOutstanding = Check("E&xclude outstanding insurance from balance", 10, 196);
			_groupBoxAccounts.Controls.AddRange(new Control[] { _labelMinBal, _textBoxMinBal, _checkBoxCreditBal, _checkBoxSkipWOIC, _textBoxPatPortion, patPortion,
				_checkBoxUnlessPartialPaid, _checkBoxNotBilledSince, _notBilledSince, _checkBoxOnlyAging, _comboAging, _checkBoxOnlyPayPlans, _checkBoxExcludeOutstanding });

			_groupBoxPrint = new GroupBox { Location = new System.Drawing.Point(361, 110), Size = new System.Drawing.Size(339, 214), Text = "Print", Name = "_groupBoxPrint" };
			_checkBoxPrintStatements = Check("Print &statements", 10, 20);
			_checkBoxInsEstimate = Check("Insurance &estimate", 10, 42);
			_checkBoxAgreedPayment = Check("A&greed payment", 10, 64);
			_checkBoxPracticeInfo = Check("Practice &information", 10, 86);
			_checkBoxAccountAging = Check("Account ag&ing", 170, 42);
			_checkBoxCreditCard = Check("Credit car&d information", 170, 64);
			_checkBoxOutstandingProcs = Check("Include outstanding &procedures", 170, 86);
			_checkBoxSortByPatient = Check("Sort by guarantor &name", 10, 112);
			_checkBoxDueDate = Check("Print &due date, days after statement:", 10, 138, EnableDependents);
			_dueDays = new NumericUpDown { Location = new System.Drawing.Point(230, 136), Size = new System.Drawing.Size(50, 20), Minimum = 0, Maximum = 365, Name = "_dueDays" };
			_checkBoxLabels = Check("Mailing &labels, columns:", 10, 166, EnableDependents);
			_labelColumns = new NumericUpDown { Location = new System.Drawing.Point(230, 164), Size = new System.Drawing.Size(50, 20), Minimum = 1, Maximum = 4, Name = "_labelColumns" };
			_groupBoxPrint.Controls.AddRange(new Control[] { _checkBoxPrintStatements, _checkBoxInsEstimate, _checkBoxAgreedPayment, _checkBoxPracticeInfo, _checkBoxAccountAging,
				_checkBoxCreditCard, _checkBoxOutstandingProcs, _checkBoxSortByPatient, _checkBoxDueDate, _dueDays, _checkBoxLabels, _labelColumns });

			_groupBoxStatementDate = new GroupBox { Location = new System.Drawing.Point(8, 330), Size = new System.Drawing.Size(242, 81), Text = "Statement Da&te", Name = "_groupBoxStatementDate" };
			_statementDate = new DaysOffsetControl { Location = new System.Drawing.Point(3, 18), Size = new System.Drawing.Size(235, 54), MaxUnitValue = 100, Name = "_statementDate" };
			_groupBoxStatementDate.Controls.Add(_statementDate);

			_groupBoxBalanceForward = new GroupBox { Location = new System.Drawing.Point(258, 330), Size = new System.Drawing.Size(260, 81), Text = "Balance &Forward (before statement date)", Name = "_groupBoxBalanceForward" };
			_balanceForward = new RelativeDateControl { Location = new System.Drawing.Point(10, 30), Name = "_balanceForward" };
			_groupBoxBalanceForward.Controls.Add(_balanceForward);

			btnOK = new Button { Location = new System.Drawing.Point(544, 388), Size = new System.Drawing.Size(75, 23), Text = "OK", Name = "btnOK", UseVisualStyleBackColor = true };
			btnOK.Click += ButtonOK_Click;
			btnCancel = new Button { Location = new System.Drawing.Point(625, 388), Size = new System.Drawing.Size(75, 23), Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel, UseVisualStyleBackColor = true };

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(710, 445);
			ControlBox = false;
			Controls.AddRange(new Control[] { _groupBoxGuar, _selectProviderRange, _selectBillingTypeRange, _groupBoxAccounts, _groupBoxPrint,
				_groupBoxStatementDate, _groupBoxBalanceForward, btnOK, btnCancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "BillingStatements";
			ShowIcon = false;
			ShowInTaskbar = false;
			Text = "Billing Statements";
			Load += BillingStatements_Load;
			ResumeLayout(false);
		}

		#endregion
	}
}
