/*
 * Presents the print-options dialog for a treatment case report and exposes every choice through
 * read-only properties that the report code reads after the dialog closes. Check boxes, combo
 * boxes and text fields are copied to and from an XMLTxCasePrintOptions object, which the theme
 * base class saves, lists and reapplies as named option sets. On load the dialog installs a
 * default option set and then, if one was restored from saved settings, the last used set, and it
 * loads the web and e-mail text from the config file. The visit-number box is filtered on every
 * keystroke and parsed into a list of visit numbers on validation. While that text is invalid the
 * OK button stays disabled and the form refuses an OK close. Column visibility comes from column
 * metadata and is recomputed only when a dirty flag is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

using Rallato.Controls;
using Rallato.Common;
using Rallato.Common.Interfaces;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Reports.TxPlanner;

using Rallato.ReportBase;

using Rallato.Shared.Forms.SelectFeeSchedule;
using Rallato.Shared.Nondb;
using Rallato.Shared.Settings.Chart;

using Rallato.POAssist;

using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Themes;

using Rallato.PORep;

using Rallato.XMLEngine;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace RptTreatmentCase
{
	public class TreatmentCaseDlg :
		ThemeFormBase,
		ITxCaseDialog,
		ISettingEngineAware
	{
		/// <summary>
		/// Visit numbers parsed from the visit box; replaced with a new list on each validation,
		/// left empty when the box holds &lt;ALL&gt;, and null until the box has been validated
		/// once.
		/// </summary>
		private ArrayList							m_visitArray;
		private SelectFeeScheduleForm				m_feeScheduleDlg;
		/// <summary>
		/// Taken from the caller at construction; ShowSnapshots reports true only while this is
		/// set.
		/// </summary>
		private bool								m_showSnapshotCheckbox;
		/// <summary>
		/// Last fee schedule picked through the selection dialog, used by FeeScheduleName when the
		/// dialog has no current selection.
		/// </summary>
		private string								m_feeScheduleName;
		private SelectColumnsDlg					m_selectColumnsDlg;
		/// <summary>
		/// Column layout that the column-visibility properties read; replaced from the column
		/// dialog or from an applied option set.
		/// </summary>
		private DUGMetaData							m_columnMetaData;
		/// <summary>
		/// Set whenever m_columnMetaData changes, so UpdateShowColumns recomputes the ShowColumn
		/// fields on the next property read and then clears it.
		/// </summary>
		private bool								m_showColumnDirty;
		/// <summary>
		/// Visit numbers belonging to the case, taken from the caller; a visit entry is accepted
		/// only if at least one of its numbers is in this list.
		/// </summary>
		private List<int>							_caseVisitNumArray;
		
		/// <summary>
		/// Cached visibility of each report column, filled by UpdateShowColumns; a column with no
		/// matching metadata entry keeps its previous value, false at the start.
		/// </summary>
		private bool								m_showColumnDate;
		private bool								m_showColumnVisit;
		private bool								m_showColumnTooth;
		private bool								m_showColumnSurface;
		private bool								m_showColumnProcedureCode;
		private bool								m_showColumnProvider;
		private bool								m_showColumnDescription;
		private bool								m_showColumnApptDate;
		private bool								m_showColumnProcAmount;
		private bool								m_showColumnPatientPortion;
		private bool								m_showColumnPrimInsPortion;
		private bool								m_showColumnSecInsPortion;

		private	SaveOptionsCollection				m_printOptionsCollection	=	new SaveOptionsCollection();
		/// <summary>
		/// Option set restored from saved settings, installed as the current theme on load after
		/// the default set.
		/// </summary>
		private XMLTxCasePrintOptions				m_previousSettingsClass;

		private UltraCheckEditor					checkBoxSnapshots;
		private UltraCheckEditor					checkBoxSignedConsent;
		private UltraCheckEditor					checkBoxPatEducation;
		private UltraCheckEditor					checkBoxTxCaseNote;
		private UltraCheckEditor					checkBoxFamilyBalance;
		private UltraCheckEditor					checkBoxPatBalance;
		private UltraCheckEditor					checkBoxFinanceStatus;
		private UltraGroupBox						ultraGroupBox2;
		private UltraCheckEditor					checkBoxHideInsEstimates;
		private UltraCheckEditor					checkBoxHideInsBenefits;
		private UltraCheckEditor					CheckBoxMaximums;
		private UltraCheckEditor					checkBoxHideFamBenefits;
		private UltraGroupBox						ultraGroupBox3;
		private UltraCheckEditor					checkBoxHideSSN;
		private UltraCheckEditor					checkBoxHideChartNum;
		private UltraCheckEditor					checkBoxHideBirthday;
		private UltraGroupBox						ultraGroupBox4;
		private UltraCheckEditor					checkBoxIncludeProcNotes;
		private UltraCheckEditor					checkBoxExcludeCompletedProcs;
		private UltraCheckEditor					checkBoxFriendlyDescription;
		private UltraCheckEditor					checkBoxSubtotals;
		private UltraButton							buttonSelectColumns;
		private UltraTextEditor						editFeeSchedule;
		private UltraButton							buttonSelectFeeSchedule;
		private UltraCheckEditor					checkBoxCompareToFee;
		private UltraCheckEditor					checkBoxPrintPreview;
        private UltraLabel ultraLabelToothStyle;
		private ComboBox							comboTeethStyle;
		private UltraCheckEditor					checkBoxUseCoverPage;
		private Label label7;
		private Label label8;
		private UltraTextEditor editWebAddress;
		private UltraTextEditor editEmailAddress;
		private Label label9;
		private Label label11;
		private Label label10;
		private UltraTextEditor editVisitNumbers;
		private Label label12;
        private ComboBox comboReportStyle;
		private UltraGroupBox ultraGroupBox1;
		private UltraCheckEditor checkBoxGraphicChart;
		private UltraGroupBox ultraGroupBox5;
		private UltraCheckEditor CheckBoxTxPlanTotal;
		private UltraCheckEditor CheckBoxFeeExDate;
		private ErrorProvider rallatoErrorProvider1;
		private System.ComponentModel.IContainer components;
		private Label label1;
		private ComboBox comboHeaderStyle;

		#region Unserialized Fields
		/// <summary>
		/// Splits a range token such as "5-7" into its two ends.
		/// </summary>
		private char [] rangeDelimiter = {'-'};
		/// <summary>
		/// Separators between visit entries once ParseToothText has removed the extra spaces.
		/// </summary>
		private char [] delimiters = {' ', ','};
		private string [] doubleDelimiters = {",,", ",-", "-,", "--"};
		/// <summary>
		/// Space-before-separator pairs; for each match ParseToothText deletes the leading space.
		/// </summary>
		private string [] space_Delimiter = {" ,", " -", "  "};
		/// <summary>
		/// Separator-then-space pairs; for each match ParseToothText deletes the trailing space.
		/// </summary>
		private string [] delimiter_Space = {", ", "- "};
		/// <summary>
		/// Set while editVisitNumbers_TextChanged rewrites the text, so the TextChanged event
		/// raised by that rewrite returns without filtering again.
		/// </summary>
		private bool TextChanging = false;
		#endregion

		/// <summary>
		/// Builds the form, relabels the privacy box for the practice's region, and takes the
		/// snapshot and visit data from the caller. It also creates the fee-schedule and column
		/// dialogs and fills the three style lists.
		/// </summary>
		public TreatmentCaseDlg(
			IForTxCaseDlg	iDataForDialog,
			TxCasePrintOptionsManager TCPOMan)
			:
			base("TxCaseRptPrintOptions", typeof(XMLTxCasePrintOptions), TCPOMan, EThemeManagerFlavor.ModuleColorScheme)
		{
			InitializeComponent();

			// For the regional checks.  It is ok to put this here, it doesn't affect the themes.
			switch (RallatoSysCache.Practice.BusinessRegion)
			{
				case EBusinessRuleRegion.Canada:
					checkBoxHideSSN.Text = "&Hide Patient Vet";
					break;
				case EBusinessRuleRegion.Korea:
					checkBoxHideSSN.Text = "&Hide Patient SIN";
					break;
				case EBusinessRuleRegion.USA:
				default:
					// checkBoxHideSSN.Text is correct in the Designer.
					break;
			}

			// The box is shown only when the caller asks for it and enabled independently, so it
			// can be visible but greyed out.
			m_showSnapshotCheckbox = iDataForDialog.ShowSnapshotCheckbox;
			if (m_showSnapshotCheckbox)
			{
				checkBoxSnapshots.Show();
			}
			else
			{
				checkBoxSnapshots.Hide();
			}

			checkBoxSnapshots.Enabled = iDataForDialog.EnableSnapshotCheckbox;

			_caseVisitNumArray = iDataForDialog.GetCaseVisitNumArray();

			m_feeScheduleDlg = new SelectFeeScheduleForm();
			m_selectColumnsDlg = new SelectColumnsDlg(false, true);
			// Column metadata starts as the column dialog's own; the dirty flag forces the first
			// column-property read to compute visibility from it.
			m_columnMetaData = m_selectColumnsDlg.MetaData;
			m_showColumnDirty = true;

			// Each list holds the localized names of its enum in declaration order; the matching
			// properties turn the selected text back into an enum value by comparing it with those
			// same localized strings.
			foreach (string styleName in Enum.GetNames(typeof(EToothSets)))
				comboTeethStyle.Items.Add(StringManager.GetString(styleName));

			foreach (string reportStyleName in Enum.GetNames(typeof(ETxReportStyle)))
				comboReportStyle.Items.Add(StringManager.GetString(reportStyleName));

			foreach (string headerStyleName in Enum.GetNames(typeof(ETxHeaderStyle)))
				comboHeaderStyle.Items.Add(StringManager.GetString(headerStyleName));

			// This needs to be here because editVisitNumbers.Text is only populated
			// when the checkbox is modified; setting it earlier did not work.
			editVisitNumbers.Text = StringManager.GetString("<ALL>");
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.editVisitNumbers = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label9 = new System.Windows.Forms.Label();
			this.buttonSelectColumns = new Infragistics.Win.Misc.UltraButton();
			this.editFeeSchedule = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.buttonSelectFeeSchedule = new Infragistics.Win.Misc.UltraButton();
			this.checkBoxCompareToFee = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxIncludeProcNotes = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxExcludeCompletedProcs = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxFriendlyDescription = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxSubtotals = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
			this.checkBoxHideBirthday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxHideChartNum = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxHideSSN = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.checkBoxHideInsEstimates = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxHideInsBenefits = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.CheckBoxMaximums = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxHideFamBenefits = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxSnapshots = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxSignedConsent = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxPatEducation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxTxCaseNote = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxFamilyBalance = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxPatBalance = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxFinanceStatus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.comboReportStyle = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.editEmailAddress = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.editWebAddress = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.checkBoxUseCoverPage = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabelToothStyle = new Infragistics.Win.Misc.UltraLabel();
			this.comboTeethStyle = new System.Windows.Forms.ComboBox();
			this.checkBoxPrintPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.CheckBoxFeeExDate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.CheckBoxTxPlanTotal = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxGraphicChart = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboHeaderStyle = new System.Windows.Forms.ComboBox();
			this.rallatoErrorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
			this.ultraGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editVisitNumbers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editFeeSchedule)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
			this.ultraGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editEmailAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editWebAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
			this.ultraGroupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// saveReserveButton
			// 
			this.saveReserveButton.Location = new System.Drawing.Point(492, 12);
			// 
			// manageReserveButton
			// 
			this.manageReserveButton.Location = new System.Drawing.Point(540, 12);
			// 
			// saveThemeButton
			// 
			this.saveThemeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.saveThemeButton.Enabled = true;
			this.saveThemeButton.Location = new System.Drawing.Point(8, 452);
			this.saveThemeButton.Size = new System.Drawing.Size(96, 23);
			this.saveThemeButton.TabIndex = 7;
			this.saveThemeButton.Text = "Save &Options...";
			// 
			// manageThemeButton
			// 
			this.manageThemeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.manageThemeButton.Location = new System.Drawing.Point(120, 452);
			this.manageThemeButton.Size = new System.Drawing.Size(109, 23);
			this.manageThemeButton.TabIndex = 8;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(502, 452);
			this.cancelButton.Size = new System.Drawing.Size(80, 23);
			this.cancelButton.TabIndex = 10;
			this.cancelButton.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// themeComboBox
			// 
			this.themeComboBox.Size = new System.Drawing.Size(224, 21);
			this.themeComboBox.TabIndex = 1;
			// 
			// themesLabel
			// 
			this.themesLabel.Size = new System.Drawing.Size(114, 13);
			this.themesLabel.TabIndex = 0;
			this.themesLabel.Text = "&Select Report Options:";
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(419, 452);
			// 
			// ultraGroupBox4
			// 
			this.ultraGroupBox4.Controls.Add(this.label11);
			this.ultraGroupBox4.Controls.Add(this.label10);
			this.ultraGroupBox4.Controls.Add(this.editVisitNumbers);
			this.ultraGroupBox4.Controls.Add(this.label9);
			this.ultraGroupBox4.Controls.Add(this.buttonSelectColumns);
			this.ultraGroupBox4.Controls.Add(this.editFeeSchedule);
			this.ultraGroupBox4.Controls.Add(this.buttonSelectFeeSchedule);
			this.ultraGroupBox4.Controls.Add(this.checkBoxCompareToFee);
			this.ultraGroupBox4.Controls.Add(this.checkBoxIncludeProcNotes);
			this.ultraGroupBox4.Controls.Add(this.checkBoxExcludeCompletedProcs);
			this.ultraGroupBox4.Controls.Add(this.checkBoxFriendlyDescription);
			this.ultraGroupBox4.Controls.Add(this.checkBoxSubtotals);
			this.ultraGroupBox4.Location = new System.Drawing.Point(374, 51);
			this.ultraGroupBox4.Name = "ultraGroupBox4";
			this.ultraGroupBox4.Size = new System.Drawing.Size(208, 391);
			this.ultraGroupBox4.TabIndex = 6;
			this.ultraGroupBox4.Text = "Case Procedure Options";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(9, 73);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(127, 13);
			this.label11.TabIndex = 20;
			this.label11.Text = "ranges. Example: 1,3, 5-7";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(9, 59);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(152, 13);
			this.label10.TabIndex = 19;
			this.label10.Text = "Enter visit numbers and/or visit";
			// 
			// editVisitNumbers
			// 
			this.editVisitNumbers.Location = new System.Drawing.Point(9, 34);
			this.editVisitNumbers.MaxLength = 50;
			this.editVisitNumbers.Name = "editVisitNumbers";
			this.editVisitNumbers.Size = new System.Drawing.Size(166, 21);
			this.editVisitNumbers.TabIndex = 18;
			this.editVisitNumbers.Text = "1,3,4";
			this.editVisitNumbers.TextChanged += new System.EventHandler(this.editVisitNumbers_TextChanged);
			this.editVisitNumbers.Validating += new System.ComponentModel.CancelEventHandler(this.editVisitNumbers_Validating);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(9, 19);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(67, 13);
			this.label9.TabIndex = 17;
			this.label9.Text = "Select Visits:";
			// 
			// buttonSelectColumns
			// 
			this.buttonSelectColumns.Location = new System.Drawing.Point(9, 251);
			this.buttonSelectColumns.Name = "buttonSelectColumns";
			this.buttonSelectColumns.Size = new System.Drawing.Size(120, 23);
			this.buttonSelectColumns.TabIndex = 16;
			this.buttonSelectColumns.Text = "Se&lect Columns...";
			this.buttonSelectColumns.Click += new System.EventHandler(this.buttonSelectColumns_Click);
			// 
			// editFeeSchedule
			// 
			this.editFeeSchedule.Location = new System.Drawing.Point(25, 219);
			this.editFeeSchedule.Name = "editFeeSchedule";
			this.editFeeSchedule.ReadOnly = true;
			this.editFeeSchedule.Size = new System.Drawing.Size(72, 21);
			this.editFeeSchedule.TabIndex = 14;
			this.editFeeSchedule.Text = "1:FEE1";
			this.editFeeSchedule.ValueChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// buttonSelectFeeSchedule
			// 
			this.buttonSelectFeeSchedule.Location = new System.Drawing.Point(105, 219);
			this.buttonSelectFeeSchedule.Name = "buttonSelectFeeSchedule";
			this.buttonSelectFeeSchedule.Size = new System.Drawing.Size(32, 23);
			this.buttonSelectFeeSchedule.TabIndex = 15;
			this.buttonSelectFeeSchedule.Text = ">...";
			this.buttonSelectFeeSchedule.Click += new System.EventHandler(this.buttonSelectFeeSchedule_Click);
			// 
			// checkBoxCompareToFee
			// 
			this.checkBoxCompareToFee.Location = new System.Drawing.Point(9, 195);
			this.checkBoxCompareToFee.Name = "checkBoxCompareToFee";
			this.checkBoxCompareToFee.Size = new System.Drawing.Size(168, 20);
			this.checkBoxCompareToFee.TabIndex = 13;
			this.checkBoxCompareToFee.Text = "Co&mpare to Fee schedule:";
			this.checkBoxCompareToFee.UseMnemonics = true;
			this.checkBoxCompareToFee.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxIncludeProcNotes
			// 
			this.checkBoxIncludeProcNotes.Location = new System.Drawing.Point(9, 147);
			this.checkBoxIncludeProcNotes.Name = "checkBoxIncludeProcNotes";
			this.checkBoxIncludeProcNotes.Size = new System.Drawing.Size(176, 20);
			this.checkBoxIncludeProcNotes.TabIndex = 12;
			this.checkBoxIncludeProcNotes.Text = "Include Procedure Notes";
			this.checkBoxIncludeProcNotes.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxExcludeCompletedProcs
			// 
			this.checkBoxExcludeCompletedProcs.Location = new System.Drawing.Point(9, 171);
			this.checkBoxExcludeCompletedProcs.Name = "checkBoxExcludeCompletedProcs";
			this.checkBoxExcludeCompletedProcs.Size = new System.Drawing.Size(192, 20);
			this.checkBoxExcludeCompletedProcs.TabIndex = 11;
			this.checkBoxExcludeCompletedProcs.Text = "E&xclude Completed Procedures";
			this.checkBoxExcludeCompletedProcs.UseMnemonics = true;
			this.checkBoxExcludeCompletedProcs.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxFriendlyDescription
			// 
			this.checkBoxFriendlyDescription.Location = new System.Drawing.Point(9, 123);
			this.checkBoxFriendlyDescription.Name = "checkBoxFriendlyDescription";
			this.checkBoxFriendlyDescription.Size = new System.Drawing.Size(192, 20);
			this.checkBoxFriendlyDescription.TabIndex = 10;
			this.checkBoxFriendlyDescription.Text = "&Use Patient Friendly Descriptions";
			this.checkBoxFriendlyDescription.UseMnemonics = true;
			this.checkBoxFriendlyDescription.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxSubtotals
			// 
			this.checkBoxSubtotals.Location = new System.Drawing.Point(9, 99);
			this.checkBoxSubtotals.Name = "checkBoxSubtotals";
			this.checkBoxSubtotals.Size = new System.Drawing.Size(144, 20);
			this.checkBoxSubtotals.TabIndex = 9;
			this.checkBoxSubtotals.Text = "Print Subtotals by &Visit";
			this.checkBoxSubtotals.UseMnemonics = true;
			this.checkBoxSubtotals.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// ultraGroupBox3
			// 
			this.ultraGroupBox3.Controls.Add(this.checkBoxHideBirthday);
			this.ultraGroupBox3.Controls.Add(this.checkBoxHideChartNum);
			this.ultraGroupBox3.Controls.Add(this.checkBoxHideSSN);
			this.ultraGroupBox3.Location = new System.Drawing.Point(168, 182);
			this.ultraGroupBox3.Name = "ultraGroupBox3";
			this.ultraGroupBox3.Size = new System.Drawing.Size(200, 131);
			this.ultraGroupBox3.TabIndex = 5;
			this.ultraGroupBox3.Text = "Patient Privacy";
			// 
			// checkBoxHideBirthday
			// 
			this.checkBoxHideBirthday.Location = new System.Drawing.Point(8, 64);
			this.checkBoxHideBirthday.Name = "checkBoxHideBirthday";
			this.checkBoxHideBirthday.Size = new System.Drawing.Size(144, 20);
			this.checkBoxHideBirthday.TabIndex = 3;
			this.checkBoxHideBirthday.Text = "Hide Patient &Birthday";
			this.checkBoxHideBirthday.UseMnemonics = true;
			this.checkBoxHideBirthday.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxHideChartNum
			// 
			this.checkBoxHideChartNum.Location = new System.Drawing.Point(8, 40);
			this.checkBoxHideChartNum.Name = "checkBoxHideChartNum";
			this.checkBoxHideChartNum.Size = new System.Drawing.Size(160, 20);
			this.checkBoxHideChartNum.TabIndex = 2;
			this.checkBoxHideChartNum.Text = "Hide Patient Chart &Number";
			this.checkBoxHideChartNum.UseMnemonics = true;
			this.checkBoxHideChartNum.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxHideSSN
			// 
			this.checkBoxHideSSN.Location = new System.Drawing.Point(8, 16);
			this.checkBoxHideSSN.Name = "checkBoxHideSSN";
			this.checkBoxHideSSN.Size = new System.Drawing.Size(120, 20);
			this.checkBoxHideSSN.TabIndex = 1;
			this.checkBoxHideSSN.Text = "&Hide Patient SSN";
			this.checkBoxHideSSN.UseMnemonics = true;
			this.checkBoxHideSSN.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Controls.Add(this.checkBoxHideInsEstimates);
			this.ultraGroupBox2.Controls.Add(this.checkBoxHideInsBenefits);
			this.ultraGroupBox2.Controls.Add(this.CheckBoxMaximums);
			this.ultraGroupBox2.Controls.Add(this.checkBoxHideFamBenefits);
			this.ultraGroupBox2.Location = new System.Drawing.Point(168, 51);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(200, 128);
			this.ultraGroupBox2.TabIndex = 4;
			this.ultraGroupBox2.Text = "Insurance";
			// 
			// checkBoxHideInsEstimates
			// 
			this.checkBoxHideInsEstimates.Location = new System.Drawing.Point(8, 41);
			this.checkBoxHideInsEstimates.Name = "checkBoxHideInsEstimates";
			this.checkBoxHideInsEstimates.Size = new System.Drawing.Size(184, 20);
			this.checkBoxHideInsEstimates.TabIndex = 17;
			this.checkBoxHideInsEstimates.Text = "Hide Insurance Estimates";
			this.checkBoxHideInsEstimates.CheckedChanged += new System.EventHandler(this.FinanceSummaryLinkChange);
			// 
			// checkBoxHideInsBenefits
			// 
			this.checkBoxHideInsBenefits.Location = new System.Drawing.Point(8, 16);
			this.checkBoxHideInsBenefits.Name = "checkBoxHideInsBenefits";
			this.checkBoxHideInsBenefits.Size = new System.Drawing.Size(184, 20);
			this.checkBoxHideInsBenefits.TabIndex = 16;
			this.checkBoxHideInsBenefits.Text = "Hide Dental Insurance Benefits";
			this.checkBoxHideInsBenefits.CheckedChanged += new System.EventHandler(this.checkBoxHideInsBenefits_CheckedChanged);
			// 
			// CheckBoxMaximums
			// 
			this.CheckBoxMaximums.Location = new System.Drawing.Point(8, 89);
			this.CheckBoxMaximums.Name = "CheckBoxMaximums";
			this.CheckBoxMaximums.Size = new System.Drawing.Size(168, 32);
			this.CheckBoxMaximums.TabIndex = 14;
			this.CheckBoxMaximums.Text = "Use &Dental Plan Maximums and Deductibles";
			this.CheckBoxMaximums.UseMnemonics = true;
			this.CheckBoxMaximums.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxHideFamBenefits
			// 
			this.checkBoxHideFamBenefits.Location = new System.Drawing.Point(8, 67);
			this.checkBoxHideFamBenefits.Name = "checkBoxHideFamBenefits";
			this.checkBoxHideFamBenefits.Size = new System.Drawing.Size(184, 20);
			this.checkBoxHideFamBenefits.TabIndex = 15;
			this.checkBoxHideFamBenefits.Text = "Hide Famil&y Insurance Benefits";
			this.checkBoxHideFamBenefits.UseMnemonics = true;
			this.checkBoxHideFamBenefits.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxSnapshots
			// 
			this.checkBoxSnapshots.Checked = true;
			this.checkBoxSnapshots.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSnapshots.Location = new System.Drawing.Point(6, 232);
			this.checkBoxSnapshots.Name = "checkBoxSnapshots";
			this.checkBoxSnapshots.Size = new System.Drawing.Size(144, 20);
			this.checkBoxSnapshots.TabIndex = 16;
			this.checkBoxSnapshots.Text = "Presenter Snapshots";
			this.checkBoxSnapshots.UseMnemonics = true;
			this.checkBoxSnapshots.Visible = false;
			this.checkBoxSnapshots.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxSignedConsent
			// 
			this.checkBoxSignedConsent.Location = new System.Drawing.Point(6, 208);
			this.checkBoxSignedConsent.Name = "checkBoxSignedConsent";
			this.checkBoxSignedConsent.Size = new System.Drawing.Size(144, 20);
			this.checkBoxSignedConsent.TabIndex = 15;
			this.checkBoxSignedConsent.Text = "Signed Consent Forms";
			this.checkBoxSignedConsent.UseMnemonics = true;
			this.checkBoxSignedConsent.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxPatEducation
			// 
			this.checkBoxPatEducation.Location = new System.Drawing.Point(6, 184);
			this.checkBoxPatEducation.Name = "checkBoxPatEducation";
			this.checkBoxPatEducation.Size = new System.Drawing.Size(120, 20);
			this.checkBoxPatEducation.TabIndex = 14;
			this.checkBoxPatEducation.Text = "Patient Education";
			this.checkBoxPatEducation.UseMnemonics = true;
			this.checkBoxPatEducation.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxTxCaseNote
			// 
			this.checkBoxTxCaseNote.Location = new System.Drawing.Point(6, 136);
			this.checkBoxTxCaseNote.Name = "checkBoxTxCaseNote";
			this.checkBoxTxCaseNote.Size = new System.Drawing.Size(144, 20);
			this.checkBoxTxCaseNote.TabIndex = 13;
			this.checkBoxTxCaseNote.Text = "Treatment Case Note";
			this.checkBoxTxCaseNote.UseMnemonics = true;
			this.checkBoxTxCaseNote.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxFamilyBalance
			// 
			this.checkBoxFamilyBalance.Location = new System.Drawing.Point(6, 88);
			this.checkBoxFamilyBalance.Name = "checkBoxFamilyBalance";
			this.checkBoxFamilyBalance.Size = new System.Drawing.Size(120, 20);
			this.checkBoxFamilyBalance.TabIndex = 12;
			this.checkBoxFamilyBalance.Text = "F&amily Balance";
			this.checkBoxFamilyBalance.UseMnemonics = true;
			this.checkBoxFamilyBalance.CheckedChanged += new System.EventHandler(this.FinanceSummaryLinkChange);
			// 
			// checkBoxPatBalance
			// 
			this.checkBoxPatBalance.Location = new System.Drawing.Point(6, 64);
			this.checkBoxPatBalance.Name = "checkBoxPatBalance";
			this.checkBoxPatBalance.Size = new System.Drawing.Size(120, 20);
			this.checkBoxPatBalance.TabIndex = 11;
			this.checkBoxPatBalance.Text = "&Patient Balance";
			this.checkBoxPatBalance.UseMnemonics = true;
			this.checkBoxPatBalance.CheckedChanged += new System.EventHandler(this.FinanceSummaryLinkChange);
			// 
			// checkBoxFinanceStatus
			// 
			this.checkBoxFinanceStatus.Location = new System.Drawing.Point(6, 40);
			this.checkBoxFinanceStatus.Name = "checkBoxFinanceStatus";
			this.checkBoxFinanceStatus.Size = new System.Drawing.Size(120, 20);
			this.checkBoxFinanceStatus.TabIndex = 10;
			this.checkBoxFinanceStatus.Text = "&Finance Status";
			this.checkBoxFinanceStatus.UseMnemonics = true;
			this.checkBoxFinanceStatus.CheckedChanged += new System.EventHandler(this.FinanceSummaryLinkChange);
			// 
			// comboReportStyle
			// 
			this.comboReportStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboReportStyle.FormattingEnabled = true;
			this.comboReportStyle.Location = new System.Drawing.Point(79, 45);
			this.comboReportStyle.Name = "comboReportStyle";
			this.comboReportStyle.Size = new System.Drawing.Size(98, 21);
			this.comboReportStyle.TabIndex = 47;
			this.comboReportStyle.SelectedIndexChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(6, 48);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(68, 13);
			this.label12.TabIndex = 46;
			this.label12.Text = "&Report Style:";
			// 
			// editEmailAddress
			// 
			this.editEmailAddress.Location = new System.Drawing.Point(194, 79);
			this.editEmailAddress.MaxLength = 26;
			this.editEmailAddress.Name = "editEmailAddress";
			this.editEmailAddress.Size = new System.Drawing.Size(152, 21);
			this.editEmailAddress.TabIndex = 45;
			this.editEmailAddress.Text = "E-mail";
			// 
			// editWebAddress
			// 
			this.editWebAddress.Location = new System.Drawing.Point(194, 36);
			this.editWebAddress.MaxLength = 40;
			this.editWebAddress.Name = "editWebAddress";
			this.editWebAddress.Size = new System.Drawing.Size(152, 21);
			this.editWebAddress.TabIndex = 44;
			this.editWebAddress.Text = "web";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(191, 63);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 16);
			this.label8.TabIndex = 43;
			this.label8.Text = "&E-mail Address:";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(194, 20);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(138, 16);
			this.label7.TabIndex = 42;
			this.label7.Text = "&Website Address:";
			// 
			// checkBoxUseCoverPage
			// 
			this.checkBoxUseCoverPage.Location = new System.Drawing.Point(9, 101);
			this.checkBoxUseCoverPage.Name = "checkBoxUseCoverPage";
			this.checkBoxUseCoverPage.Size = new System.Drawing.Size(120, 20);
			this.checkBoxUseCoverPage.TabIndex = 38;
			this.checkBoxUseCoverPage.Text = "Use &Cover Page";
			this.checkBoxUseCoverPage.UseMnemonics = true;
			this.checkBoxUseCoverPage.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// ultraLabelToothStyle
			// 
			this.ultraLabelToothStyle.Location = new System.Drawing.Point(6, 21);
			this.ultraLabelToothStyle.Name = "ultraLabelToothStyle";
			this.ultraLabelToothStyle.Size = new System.Drawing.Size(76, 16);
			this.ultraLabelToothStyle.TabIndex = 22;
			this.ultraLabelToothStyle.Text = "&Tooth Style:";
			// 
			// comboTeethStyle
			// 
			this.comboTeethStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTeethStyle.Location = new System.Drawing.Point(79, 19);
			this.comboTeethStyle.Name = "comboTeethStyle";
			this.comboTeethStyle.Size = new System.Drawing.Size(98, 21);
			this.comboTeethStyle.TabIndex = 23;
			this.comboTeethStyle.SelectedIndexChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// checkBoxPrintPreview
			// 
			this.checkBoxPrintPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkBoxPrintPreview.Location = new System.Drawing.Point(249, 452);
			this.checkBoxPrintPreview.Name = "checkBoxPrintPreview";
			this.checkBoxPrintPreview.Size = new System.Drawing.Size(120, 20);
			this.checkBoxPrintPreview.TabIndex = 9;
			this.checkBoxPrintPreview.Text = "Pr&int Preview";
			this.checkBoxPrintPreview.UseMnemonics = true;
			this.checkBoxPrintPreview.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.CheckBoxFeeExDate);
			this.ultraGroupBox1.Controls.Add(this.CheckBoxTxPlanTotal);
			this.ultraGroupBox1.Controls.Add(this.checkBoxGraphicChart);
			this.ultraGroupBox1.Controls.Add(this.checkBoxFinanceStatus);
			this.ultraGroupBox1.Controls.Add(this.checkBoxPatBalance);
			this.ultraGroupBox1.Controls.Add(this.checkBoxFamilyBalance);
			this.ultraGroupBox1.Controls.Add(this.checkBoxTxCaseNote);
			this.ultraGroupBox1.Controls.Add(this.checkBoxPatEducation);
			this.ultraGroupBox1.Controls.Add(this.checkBoxSignedConsent);
			this.ultraGroupBox1.Controls.Add(this.checkBoxSnapshots);
			this.ultraGroupBox1.Location = new System.Drawing.Point(8, 51);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(154, 262);
			this.ultraGroupBox1.TabIndex = 2;
			this.ultraGroupBox1.Text = "Print";
			// 
			// CheckBoxFeeExDate
			// 
			this.CheckBoxFeeExDate.Location = new System.Drawing.Point(6, 112);
			this.CheckBoxFeeExDate.Name = "CheckBoxFeeExDate";
			this.CheckBoxFeeExDate.Size = new System.Drawing.Size(142, 20);
			this.CheckBoxFeeExDate.TabIndex = 19;
			this.CheckBoxFeeExDate.Text = "Fee Expiration Date";
			this.CheckBoxFeeExDate.UseMnemonics = true;
			this.CheckBoxFeeExDate.CheckedChanged += new System.EventHandler(this.FinanceSummaryLinkChange);
			// 
			// CheckBoxTxPlanTotal
			// 
			this.CheckBoxTxPlanTotal.Location = new System.Drawing.Point(6, 16);
			this.CheckBoxTxPlanTotal.Name = "CheckBoxTxPlanTotal";
			this.CheckBoxTxPlanTotal.Size = new System.Drawing.Size(142, 20);
			this.CheckBoxTxPlanTotal.TabIndex = 18;
			this.CheckBoxTxPlanTotal.Text = "Treatment Plan Total";
			this.CheckBoxTxPlanTotal.UseMnemonics = true;
			this.CheckBoxTxPlanTotal.CheckedChanged += new System.EventHandler(this.FinanceSummaryLinkChange);
			// 
			// checkBoxGraphicChart
			// 
			this.checkBoxGraphicChart.Location = new System.Drawing.Point(6, 160);
			this.checkBoxGraphicChart.Name = "checkBoxGraphicChart";
			this.checkBoxGraphicChart.Size = new System.Drawing.Size(142, 20);
			this.checkBoxGraphicChart.TabIndex = 17;
			this.checkBoxGraphicChart.Text = "&Graphic Chart";
			this.checkBoxGraphicChart.UseMnemonics = true;
			this.checkBoxGraphicChart.CheckedChanged += new System.EventHandler(this.checkBoxGraphicChart_CheckedChanged);
			// 
			// ultraGroupBox5
			// 
			this.ultraGroupBox5.Controls.Add(this.label1);
			this.ultraGroupBox5.Controls.Add(this.comboHeaderStyle);
			this.ultraGroupBox5.Controls.Add(this.comboTeethStyle);
			this.ultraGroupBox5.Controls.Add(this.ultraLabelToothStyle);
			this.ultraGroupBox5.Controls.Add(this.label12);
			this.ultraGroupBox5.Controls.Add(this.comboReportStyle);
			this.ultraGroupBox5.Controls.Add(this.editWebAddress);
			this.ultraGroupBox5.Controls.Add(this.label7);
			this.ultraGroupBox5.Controls.Add(this.label8);
			this.ultraGroupBox5.Controls.Add(this.editEmailAddress);
			this.ultraGroupBox5.Controls.Add(this.checkBoxUseCoverPage);
			this.ultraGroupBox5.Location = new System.Drawing.Point(8, 315);
			this.ultraGroupBox5.Name = "ultraGroupBox5";
			this.ultraGroupBox5.Size = new System.Drawing.Size(360, 127);
			this.ultraGroupBox5.TabIndex = 3;
			this.ultraGroupBox5.Text = "Appearance Options";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 74);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 13);
			this.label1.TabIndex = 49;
			this.label1.Text = "Header Style:";
			// 
			// comboHeaderStyle
			// 
			this.comboHeaderStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboHeaderStyle.FormattingEnabled = true;
			this.comboHeaderStyle.Location = new System.Drawing.Point(79, 71);
			this.comboHeaderStyle.Name = "comboHeaderStyle";
			this.comboHeaderStyle.Size = new System.Drawing.Size(98, 21);
			this.comboHeaderStyle.TabIndex = 48;
			this.comboHeaderStyle.SelectedIndexChanged += new System.EventHandler(this.EventSomethingChanged);
			// 
			// rallatoErrorProvider1
			// 
			this.rallatoErrorProvider1.ContainerControl = this;
			// 
			// TreatmentCaseDlg
			// 
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(593, 482);
			this.Controls.Add(this.checkBoxPrintPreview);
			this.Controls.Add(this.ultraGroupBox2);
			this.Controls.Add(this.ultraGroupBox4);
			this.Controls.Add(this.ultraGroupBox3);
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.ultraGroupBox5);
			this.Name = "TreatmentCaseDlg";
			this.Text = "Print Treatment Case";
			this.Closed += new System.EventHandler(this.TreatmentCase_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TreatmentCaseDlg_FormClosing);
			this.Load += new System.EventHandler(this.TreatmentCase_Load);
			this.Controls.SetChildIndex(this.saveReserveButton, 0);
			this.Controls.SetChildIndex(this.manageReserveButton, 0);
			this.Controls.SetChildIndex(this.OKButton, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox5, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox3, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox4, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox2, 0);
			this.Controls.SetChildIndex(this.checkBoxPrintPreview, 0);
			this.Controls.SetChildIndex(this.themesLabel, 0);
			this.Controls.SetChildIndex(this.themeComboBox, 0);
			this.Controls.SetChildIndex(this.saveThemeButton, 0);
			this.Controls.SetChildIndex(this.manageThemeButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
			this.ultraGroupBox4.ResumeLayout(false);
			this.ultraGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editVisitNumbers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editFeeSchedule)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
			this.ultraGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.editEmailAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editWebAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
			this.ultraGroupBox5.ResumeLayout(false);
			this.ultraGroupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region ThemeFormBase overrides

		//-------------------------------------------------------------
		protected override void GetThemeFromDialog(ref ITheme theme)
		{
			// The base class calls this when it needs the dialog's current state as a theme, such
			// as when saving an option set.
			theme = GetPrintOptionsFromForm();
		}

		//-------------------------------------------------------------
		protected override void ApplyThemeToDialog(ITheme theme)
		{
			// The base class calls this with a stored theme; it must be an XMLTxCasePrintOptions,
			// since the cast would throw for any other type.
			ApplyPrintOptions((XMLTxCasePrintOptions) theme);
		}

		#endregion

		#region Event Handlers

		//-------------------------------------------------------------
		private void buttonSelectFeeSchedule_Click(object sender, EventArgs e)
		{
			// The selection dialog's index is one past what FindStringInList returns, so the
			// result is incremented before use; a name that is not found gives -1, which becomes
			// 0.
			int index = m_feeScheduleDlg.FindStringInList(editFeeSchedule.Text, 0);
			index++;
			m_feeScheduleDlg.SelectedItemIndex = index;
			m_feeScheduleDlg.ShowDialog();

			if (m_feeScheduleDlg.DialogResult == DialogResult.OK)
			{
				// The name and the display string are kept separately: the name feeds
				// FeeScheduleName and the display string goes into the read-only text box.
				m_feeScheduleName = m_feeScheduleDlg.SelectedItem;
				editFeeSchedule.Text = m_feeScheduleDlg.SelectedItemString;
			}
		}

		//-------------------------------------------------------------
		private void buttonSelectColumns_Click(object sender, EventArgs e)
		{
			// The dialog is given the current metadata each time, so it opens with the choices
			// currently in effect.
			m_selectColumnsDlg.MetaData = m_columnMetaData;
			m_selectColumnsDlg.ShowDialog();
			if (m_selectColumnsDlg.DialogResult == DialogResult.OK)
			{
				m_columnMetaData = m_selectColumnsDlg.MetaData;
				// Marks the option set as modified and sets the dirty flag, so the ShowColumn
				// properties pick up the new layout on their next read.
				EventSomethingChanged( sender, e );
				m_showColumnDirty = true;
			}
		}

		/// <summary>
		/// Shared handler for most controls; any edit flags the current option set as modified in
		/// the theme base class.
		/// </summary>
		private void EventSomethingChanged(object sender, EventArgs e)
		{
			SetThemeModifiedBit();
		}

		#endregion

		#region ITxCaseDialog Members

		//-------------------------------------------------------------
		public Color HeaderColor1
		{
			get
			{
				// The header, sub-header and font colours are fixed values returned the same way
				// on every call; they do not depend on any control on the form.
				return Color.FromArgb(25, 66, 96);
			}
		}

		//-------------------------------------------------------------
		public bool IncludeProcNotes
		{
			get
			{
				return checkBoxIncludeProcNotes.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool HideFamBenefits
		{
			get
			{
				return checkBoxHideFamBenefits.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool CompareToFee
		{
			get
			{
				return checkBoxCompareToFee.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool ShowBirthday
		{
			get
			{
				// The privacy boxes are phrased as hide, so the matching Show properties return
				// the negation of their check state.
				return !checkBoxHideBirthday.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool ShowFamilyBalance
		{
			get
			{
				return checkBoxFamilyBalance.Checked;
			}
		}

		//-------------------------------------------------------------
		public string LogoImageFilename
		{
			get
			{
				return string.Empty;
			}
		}

		//-------------------------------------------------------------
		public Color SubHeaderColor
		{
			get
			{
				return Color.FromArgb(41, 188, 232);
			}
		}

		//-------------------------------------------------------------
		public bool ShowGraphicChart
		{
			get
			{
				return checkBoxGraphicChart.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool ShowPatEducation
		{
			get
			{
				return checkBoxPatEducation.Checked;
			}
		}

		public bool ShowTxPlanTotal
		{
			get
			{
				return CheckBoxTxPlanTotal.Checked;
			}
		}

		public bool ShowFeeExpirationDate
		{
			get
			{
				return CheckBoxFeeExDate.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool ShowFinanceStatus
		{
			get
			{
				return checkBoxFinanceStatus.Checked;
			}
		}

		//-------------------------------------------------------------
		public Color HeaderColor2
		{
			get
			{
				return Color.FromArgb(153, 153, 153);
			}
		}

		//-------------------------------------------------------------
		public double BottomMargin
		{
			get
			{
				return 0; // Not used.
			}
		}

		//-------------------------------------------------------------
		public bool ShowChartNum
		{
			get
			{
				return !checkBoxHideChartNum.Checked;
			}
		}

		//-------------------------------------------------------------
		public string FeeScheduleName
		{
			get
			{
				// The dialog's current selection takes precedence and is cached; the cached name
				// covers the case where the dialog reports no selection.
				if (m_feeScheduleDlg.SelectedItem != null)
					m_feeScheduleName = m_feeScheduleDlg.SelectedItem;
				return m_feeScheduleName;
			}
		}

		//-------------------------------------------------------------
		public int FeeScheduleNum
		{
			get
			{
				return this.m_feeScheduleDlg.SelectedFeeID;
			}
		}

		//-------------------------------------------------------------
		public string EmailAddress
		{
			get
			{
				return editEmailAddress.Text;
			}
		}

		//-------------------------------------------------------------
		public bool ShowTxCaseNote
		{
			get
			{
				return checkBoxTxCaseNote.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool HideInsBenefits
		{
			get
			{
				return checkBoxHideInsBenefits.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool ShowPatBalance
		{
			get
			{
				return checkBoxPatBalance.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool PrintSubtotals
		{
			get
			{
				return checkBoxSubtotals.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool PrintPreview
		{
			get
			{
				return checkBoxPrintPreview.Checked;
			}
		}

		//-------------------------------------------------------------
		public EToothSets TeethStyle
		{
			get
			{
				// Converts the localized combo text back to an enum value. Text that matches none
				// of the four names, including an empty selection, falls through to LightShaded,
				// so the initial Shaded value is returned only when Shaded itself is selected.
				EToothSets style = EToothSets.Shaded;

				if (String.Compare(comboTeethStyle.Text, StringManager.GetString("Shaded")) == 0)
				{
					style = EToothSets.Shaded;
				}
				else if (String.Compare(comboTeethStyle.Text, StringManager.GetString("LightShaded")) == 0)
				{
					style = EToothSets.LightShaded;
				}
				else if (String.Compare(comboTeethStyle.Text, StringManager.GetString("ColoredOutline")) == 0)
				{
					style = EToothSets.ColoredOutline;
				}
				else if (String.Compare(comboTeethStyle.Text, StringManager.GetString("Outline")) == 0)
				{
					style = EToothSets.Outline;
				}
				else
				{
					style = EToothSets.LightShaded;
				}

				return style;
			}
		}

        //-------------------------------------------------------------
        public ETxReportStyle ReportStyle
        {
            get
            {
                // Same text-to-enum lookup as TeethStyle; any unmatched text yields Simple.
                ETxReportStyle style = ETxReportStyle.Simple;

                if (String.Compare(comboReportStyle.Text, StringManager.GetString("Classic")) == 0)
                {
                    style = ETxReportStyle.Classic;
                }
                else if (String.Compare(comboReportStyle.Text, StringManager.GetString("Contemporary")) == 0)
                {
                    style = ETxReportStyle.Contemporary;
                }
                else if (String.Compare(comboReportStyle.Text, StringManager.GetString("Elegant")) == 0)
                {
                    style = ETxReportStyle.Elegant;
                }
                else if (String.Compare(comboReportStyle.Text, StringManager.GetString("Modern")) == 0)
                {
                    style = ETxReportStyle.Modern;
                }
                else if (String.Compare(comboReportStyle.Text, StringManager.GetString("Retro")) == 0)
                {
                    style = ETxReportStyle.Retro;
                }
                else
                {
                    style = ETxReportStyle.Simple;
                }

                return style;
            }
        }

		//-------------------------------------------------------------
		public ETxHeaderStyle HeaderStyle
		{
			get
			{
				// Text that matches no name leaves the initial PracticeName, so an empty selection
				// prints the practice name header.
				ETxHeaderStyle style = ETxHeaderStyle.PracticeName;

				if (String.Compare(comboHeaderStyle.Text, StringManager.GetString("ProviderName")) == 0)
				{
					style = ETxHeaderStyle.ProviderName;
				}
				else if (String.Compare(comboHeaderStyle.Text, StringManager.GetString("PracticeName")) == 0)
				{
					style = ETxHeaderStyle.PracticeName;
				}
				else if (String.Compare(comboHeaderStyle.Text, StringManager.GetString("PatientName")) == 0)
				{
					style = ETxHeaderStyle.PatientName;
				}

				return style;
			}
		}

		//-------------------------------------------------------------
		public bool ShowSignedConsent
		{
			get
			{
				return checkBoxSignedConsent.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool UseAlternateDescriptions
		{
			get
			{
				return checkBoxFriendlyDescription.Checked;
			}
		}

		//-------------------------------------------------------------
		public Rallato.PORep.DUGMetaData ColumnMetaData
		{
			get
			{
				return null; // Not used.
			}
		}

		//-------------------------------------------------------------
		public bool ExcludeCompletedProcs
		{
			get
			{
				return checkBoxExcludeCompletedProcs.Checked;
			}
		}

		//-------------------------------------------------------------
		public Color HeaderFontColor
		{
			get
			{
				return Color.FromArgb(255, 255, 255);
			}
		}

		//-------------------------------------------------------------
		public double TopMargin
		{
			get
			{
				return 0; // Not used.
			}
		}

		//-------------------------------------------------------------
		public bool ShowSnapshots
		{
			get
			{
				bool result = false;
				// Snapshots print only if the box is offered, checked and enabled, so a checked
				// box that the caller disabled is ignored.
				if (m_showSnapshotCheckbox && checkBoxSnapshots.Checked && checkBoxSnapshots.Enabled)
					result = true;
				return result;
			}
		}

		//-------------------------------------------------------------
		public bool UseCoverPage
		{
			get
			{
				return checkBoxUseCoverPage.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool HideInsEstimates
		{
			get
			{
				return checkBoxHideInsEstimates.Checked;
			}
		}

		//-------------------------------------------------------------
		public string WebAddress
		{
			get
			{
				return editWebAddress.Text;
			}
		}

		//-------------------------------------------------------------
		public bool ShowSSN
		{
			get
			{
				return !checkBoxHideSSN.Checked;
			}
		}

		//-------------------------------------------------------------
		public Color FontColor
		{
			get
			{
				return Color.FromArgb(29, 29, 29);
			}
		}

		//-------------------------------------------------------------
		public bool UseDentalPlanMaximums
		{
			get
			{
				return CheckBoxMaximums.Checked;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnDate
		{
			get
			{
				// Each column property refreshes the cache first, which costs nothing when the
				// metadata has not changed since the last read.
				UpdateShowColumns();
				return m_showColumnDate;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnVisit
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnVisit;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnTooth
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnTooth;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnSurface
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnSurface;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnProcedureCode
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnProcedureCode;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnProvider
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnProvider;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnDescription
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnDescription;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnApptDate
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnApptDate;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnProcAmount
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnProcAmount;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnPatientPortion
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnPatientPortion;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnPrimInsPortion
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnPrimInsPortion;
			}
		}

		//-------------------------------------------------------------
		public bool ShowColumnSecInsPortion
		{
			get
			{
				UpdateShowColumns();
				return m_showColumnSecInsPortion;
			}
		}

		//-------------------------------------------------------------
		public ArrayList VisitNumberArray
		{
			get
			{
				return m_visitArray;
			}
		}

		//-------------------------------------------------------------
		private void UpdateShowColumns()
		{
			// Recomputes every column flag from the metadata. A column counts as shown when its
			// ColumnState is Undefined and hidden for any other state; for example, Fee with state
			// Undefined sets m_showColumnProcAmount to true. Description is set to true whatever
			// its state, and names outside the listed cases are ignored.
			if (m_showColumnDirty)
			{
				foreach(DUGMetaDataElement item in m_columnMetaData)

				{
					bool state = false;
					if (item.ColumnState == EDefaultColumnState.Undefined)
					{
						state = true;
					}

					switch (item.DataColumnName)
					{
						case "Date":
							m_showColumnDate = state;
							break;
						case "Visit":
							m_showColumnVisit = state;
							break;
						case "ToothString":
							m_showColumnTooth = state;
							break;
						case "Surface":
							m_showColumnSurface = state;
							break;
						case "ProcCode":
							m_showColumnProcedureCode = state;
							break;
						case "ProviderId":
							m_showColumnProvider = state;
							break;
						case "Description":
							m_showColumnDescription = true;
							break;
						case "ApptDate":
							m_showColumnApptDate = state;
							break;
						case "Fee":
							m_showColumnProcAmount = state;
							break;
						case "PatPortion":
							m_showColumnPatientPortion = state;
							break;
						case "PrimInsPortion":
							m_showColumnPrimInsPortion = state;
							break;
						case "SecInsPortion":
							m_showColumnSecInsPortion = state;
							break;
						default:
							break;
					}
				}
				m_showColumnDirty = false;
			}
		}
		#endregion
        #region ISettingsEngineAware Members
        /// <summary>
        /// Saves the form's window information plus the current option set serialized to XML under
        /// the "Last Guy" key, which ApplySavedSettings reads back.
        /// </summary>
        public SettingsArray GetSaveSettings()
		{
			SettingsArray settings = new SettingsArray();
			settings.AddFormInfo( this, true, false );

			if (_settingsManager.CurrentTheme != null)
			{
				XLMGenerator xg = new XLMGenerator();
				settings.AddItem("Last Guy", xg.ToXML(_settingsManager.CurrentTheme), false);
			}

			return settings;
		}

		//-------------------------------------------------------------
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			// A missing key leaves m_previousSettingsClass null, and the load handler then keeps
			// the default option set.
			string savedWindowProperty = settings.GetItem<string>("Last Guy");
			if (savedWindowProperty != null)
			{
				XLMGenerator xg = new XLMGenerator();
				m_previousSettingsClass = (XMLTxCasePrintOptions)xg.ToClass(typeof(XMLTxCasePrintOptions), savedWindowProperty);
			}

			settings.ApplyFormInfo(this);
		}

        #endregion
		#region Dialog Setup

		//-------------------------------------------------------------
		private void TreatmentCase_Load(object sender, EventArgs e)
		{
			// First we apply the dialog's window setting
			// (which was saved with the name Themes)
			SettingsEngine.ApplySettingFile(this,
											"TxCasePres", ESettingFileType.User, "");

			// Config file pieces.
			editWebAddress.Text = RegFuncs.GetInfString(
					"GENERAL",
					"webAddress",
					"");

			// The web and e-mail boxes are filled from the GENERAL section of the config file with
			// an empty default, and are written back there only when the dialog closes with OK.
			editEmailAddress.Text = RegFuncs.GetInfString(
					"GENERAL",
					"email",
					"");

			// Then we replace the current theme with a default theme.
			// Then we apply the last print settings, and we are in business.
			_themeManager.ReplaceTheme(true, XMLTxCasePrintOptions.GetDefaultSettings());
			// The default set is installed first so that, with no saved set, the dialog still
			// starts from known values; a restored set then replaces it.
			if (m_previousSettingsClass != null)
				_settingsManager.CurrentTheme = m_previousSettingsClass;

			DoExtraContructionStuff();
		}

		//-------------------------------------------------------------
		private void TreatmentCase_Closed(object sender, EventArgs e)
		{
			// Save the window settings if user hit OK
			if (this.DialogResult == DialogResult.OK)
			{
				// Window settings and the web and e-mail text are stored only on an OK close;
				// cancelling discards those edits.
				SettingsEngine.GenerateSettingFile(this,
												"TxCasePres", ESettingFileType.User, "");

				// Config file pieces.
				RegFuncs.WriteInfString(
					"GENERAL",
					"webAddress",
					WebAddress);

				RegFuncs.WriteInfString(
					"GENERAL",
					"email",
					EmailAddress);
			}
		}

		//-------------------------------------------------------------
		private void ApplyPrintOptions(XMLTxCasePrintOptions applyMe)
		{
			//
			// Finance Summary
			//
			CheckBoxTxPlanTotal.Checked			=	applyMe.TxPlanTotal;
			// Each assignment fires the control's change handler, so applying a set also runs the
			// finance-summary and hide-benefit linking and flags the theme as modified.
			CheckBoxFeeExDate.Checked			=	applyMe.FeeExpirationDate;
			checkBoxFinanceStatus.Checked		=	applyMe.FinanceStatus;
			checkBoxPatBalance.Checked			=	applyMe.PatBalance;
			checkBoxFamilyBalance.Checked		=	applyMe.FamilyBalance;
			checkBoxTxCaseNote.Checked			=	applyMe.TxCaseNote;
			checkBoxGraphicChart.Checked		=	applyMe.GraphicChart;
			// The tooth-style controls are enabled from the graphic-chart box directly, because
			// setting Checked to its current value raises no change event.
			comboTeethStyle.Enabled				=	checkBoxGraphicChart.Checked;
			ultraLabelToothStyle.Enabled	=	checkBoxGraphicChart.Checked;
			checkBoxPatEducation.Checked		=	applyMe.PatEducation;
			checkBoxSignedConsent.Checked		=	applyMe.SignedConsent;
			checkBoxSnapshots.Checked			=	applyMe.Snapshots;
			//
			// Patient Privacy
			//
			checkBoxHideSSN.Checked				=	applyMe.HideSSN;
			checkBoxHideChartNum.Checked		=	applyMe.HideChartNum;
			checkBoxHideBirthday.Checked		=	applyMe.HideBirthday;
			//
			// Case Procedure Options
			//
			checkBoxSubtotals.Checked			=	applyMe.Subtotals;
			checkBoxFriendlyDescription.Checked	=	applyMe.FriendlyDescription;
			checkBoxExcludeCompletedProcs.Checked	=	applyMe.ExcludeCompletedProcs;
			CheckBoxMaximums.Checked			=	applyMe.UseDentalPlanMaximums;
			checkBoxCompareToFee.Checked		=	applyMe.CompareToFee;
			string feeSchedString				=	applyMe.FeeSched;

			// A stored fee schedule that is not in the list is replaced by the entry at selection
			// index 1, and the text box shows that entry's string instead of the stored one.
			if (m_feeScheduleDlg != null)
			{
				int index = -1;
				index = m_feeScheduleDlg.FindStringInList(feeSchedString, 0);
				if (index >= 0)
				{
					m_feeScheduleDlg.SelectedItemIndex = index + 1;
				}
				else
				{
					m_feeScheduleDlg.SelectedItemIndex = 1; //Default fee schedule
					feeSchedString = m_feeScheduleDlg.SelectedItemString;
				}
			}

			editFeeSchedule.Text				=	feeSchedString;

			//
			// Appearance
			//
			comboTeethStyle.SelectedItem		=	applyMe.TeethStyle;
			// Styles are stored as the localized display text, so SelectedItem matches only if the
			// stored string equals an item of the list built in the constructor.
			comboReportStyle.SelectedItem		=	applyMe.ReportStyle;
			comboHeaderStyle.SelectedItem		=	applyMe.HeaderStyle;
			checkBoxUseCoverPage.Checked		=	applyMe.UseCoverPage;
			checkBoxHideFamBenefits.Checked		=	applyMe.HideFamBenefits;
			checkBoxIncludeProcNotes.Checked	=	applyMe.IncludeProcNotes;
			checkBoxHideInsEstimates.Checked	=	applyMe.HideInsEstimates;
			checkBoxHideInsBenefits.Checked		=	applyMe.HideInsBenefits;
			checkBoxPrintPreview.Checked		=	applyMe.PrintPreview;
			//
			// Columns
			//
			if (applyMe.columnMetaData != null)
			{
				// The metadata is cloned so later column edits in the dialog do not change the
				// stored option set.
				m_columnMetaData					=	applyMe.columnMetaData.DeepClone();
				m_showColumnDirty					=	true;
			}
		}

		//-------------------------------------------------------------
		private XMLTxCasePrintOptions GetPrintOptionsFromForm()
		{
			// Builds a new option set from the current state of every control; the properties that
			// mirror single controls read them directly, so this object is only needed for saving
			// and comparing option sets.
			XMLTxCasePrintOptions printOptions	=	new XMLTxCasePrintOptions();

			printOptions.ThemeName				=	themeComboBox.Text;
			//
			// Finance Summary
			//
			printOptions.TxPlanTotal			=	CheckBoxTxPlanTotal.Checked;
			printOptions.FeeExpirationDate		=	CheckBoxFeeExDate.Checked;
			printOptions.FinanceStatus			=	checkBoxFinanceStatus.Checked;
			printOptions.PatBalance				=	checkBoxPatBalance.Checked;
			printOptions.FamilyBalance			=	checkBoxFamilyBalance.Checked;
			printOptions.TxCaseNote				=	checkBoxTxCaseNote.Checked;
			printOptions.PatEducation			=	checkBoxPatEducation.Checked;
			printOptions.GraphicChart			=	checkBoxGraphicChart.Checked;
			printOptions.SignedConsent			=	checkBoxSignedConsent.Checked;
			printOptions.Snapshots				=	checkBoxSnapshots.Checked;
			//
			// Patient Privacy
			//
			printOptions.HideSSN				=	checkBoxHideSSN.Checked;
			printOptions.HideChartNum			=	checkBoxHideChartNum.Checked;
			printOptions.HideBirthday			=	checkBoxHideBirthday.Checked;
			//
			// Case Procedure Options
			//
			printOptions.Subtotals				=	checkBoxSubtotals.Checked;
			printOptions.FriendlyDescription	=	checkBoxFriendlyDescription.Checked;
			printOptions.ExcludeCompletedProcs  =   checkBoxExcludeCompletedProcs.Checked;
			printOptions.UseDentalPlanMaximums	=	CheckBoxMaximums.Checked;
			printOptions.CompareToFee			=	checkBoxCompareToFee.Checked;
			printOptions.FeeSched				=	editFeeSchedule.Text;
			//
			// Appearance Options
			//
			if (comboTeethStyle.SelectedItem == null)
			{
				printOptions.TeethStyle = string.Empty;
			}
			else
			{
				printOptions.TeethStyle = comboTeethStyle.SelectedItem.ToString();
			}
            if (comboReportStyle.SelectedItem == null)
            {
                printOptions.ReportStyle = string.Empty;
            }
            else
            {
                printOptions.ReportStyle = comboReportStyle.SelectedItem.ToString();
            }
			if (comboHeaderStyle.SelectedItem == null)
			{
				printOptions.HeaderStyle = string.Empty;
			}
			else
			{
				printOptions.HeaderStyle = comboHeaderStyle.SelectedItem.ToString();
			}
			printOptions.PrintPreview			=	checkBoxPrintPreview.Checked;
			// Cloned for the same reason as in ApplyPrintOptions, so the returned set does not
			// share metadata with the dialog.
			printOptions.columnMetaData			=	m_columnMetaData.DeepClone();
			printOptions.UseCoverPage			=	checkBoxUseCoverPage.Checked;
			printOptions.IncludeProcNotes		=	checkBoxIncludeProcNotes.Checked;
			printOptions.HideFamBenefits		=	checkBoxHideFamBenefits.Checked;
			printOptions.HideInsEstimates		=	checkBoxHideInsEstimates.Checked;
			printOptions.HideInsBenefits		=	checkBoxHideInsBenefits.Checked;

			return printOptions;
		}

		#endregion

		//-------------------------------------------------------------
		private bool validateNumbers(ref string [] tokens)
		{
			// Adds each entry's visit numbers to m_visitArray and returns false on the first entry
			// that is not all digits or not a valid range. Empty tokens, as left by "1,,3" or a
			// trailing comma, are skipped. If every token is valid, the list must also share a
			// number with the case.
			string str;
			int splitIndex = 0;
			bool error = false;
			for (int i = 0; i < tokens.Length && !error; i++)
			{
				str = tokens[i];

				if (!str.Equals(""))
				{
					// A token with a dash is handled as a range, so "5-7" goes to parseRangeString
					// and adds 5, 6 and 7.
					splitIndex = str.IndexOf('-', 0);
					if (splitIndex > -1)
					{
						error = !parseRangeString(splitIndex, str);
					}
					else
					{
						for (int j = 0; j < str.Length; j++)
						{
							if (!(char.IsNumber(str, j)))
							{
								error = true;
							}
						}

						if (!error)
							m_visitArray.Add(int.Parse(str));
					}
				}
			}

			//Verify that visit numbers entered are attached to the case.
			if (!error)
			{
				// Even with correct syntax, the input is rejected when none of the entered visits
				// belong to the case; an input that produced no numbers at all also fails here.
				error = !AreTxCaseProceduresAttachedToVisit();
			}

			return !error;
		}

		//-------------------------------------------------------------
		private bool AreTxCaseProceduresAttachedToVisit()
		{
			// Returns true as soon as any entered visit is in the case's visit list; the other
			// entries are not checked. For example, with case visits {1, 2}, the input "2,9"
			// passes because 2 matches. The break leaves only the inner loop, but isFound stays
			// true once set.
			bool isFound = false;

			foreach(int txCaseVisitNum in _caseVisitNumArray)
			{
				foreach(int selectedVisit in m_visitArray)
				{
					if (selectedVisit == txCaseVisitNum)
					{
						isFound = true;
						break;
					}
				}
			}

			return isFound;
		}

		//-------------------------------------------------------------
		private bool parseRangeString(int index, string token)
		{
			// Expands a range token into every number from its low end to its high end. index is
			// the position of the first dash in token.
			string [] tokens;
			int minimum = 0;
			int maximum = 0;
			bool error = false; 

			// A dash at the start or end, as in "-5" or "5-", has a missing end and is rejected.
			if (index == 0 || index == token.Length - 1)
			{
				error = true;
			}
			else
			{
				tokens = token.Split(rangeDelimiter);
				// More than one dash, as in "5--7" or "1-3-5", splits into more than two parts and
				// is rejected.
				if (tokens.Length < 2 || (tokens.Length > 2))
				{
					error = true;
				}
				else
				{
					for (int i = 0; i < tokens.Length; i++)
					{
						for (int j = 0; j < tokens[i].Length; j++)
						{
							if (!(char.IsNumber(tokens[i], j)))
							{
								error = true;
							}
						}

						if (!error)
						{
							if (i == 0)
								minimum = int.Parse(tokens[i]);
							else if (i == 1)
								maximum = int.Parse(tokens[i]);
						}
					}

					//swap them if they got out of order
					if (minimum > maximum)
					{
						// Reversed ends are accepted, so "9-7" adds 7, 8 and 9.
						int temp = minimum;
						minimum = maximum;
						maximum = temp;
					}
					for (int i = minimum; i <= maximum; i++)
					{
						m_visitArray.Add(i);
					}
				}
			}

			return !error;
		}

		//-------------------------------------------------------------
		private void ParseToothText(ref string [] tokens)
		{
			// Normalizes the visit text in the box itself and splits it into tokens. For example,
			// "1 ,3, 5 - 7" becomes "1,3,5-7" and then {"1", "3", "5-7"}. Each rewrite of the box
			// runs the TextChanged filter again. When the text is empty after trimming, the
			// caller's tokens are left untouched.
			int index = 0;
			int i = 0;

			//remove any characters before the first non space character
			editVisitNumbers.Text = editVisitNumbers.Text.TrimStart(new char[]{' '});

			if (editVisitNumbers.Text.Length != 0)
			{
				//replace all delimiters that include a space with just the delimiter
				for (i = 0; i < space_Delimiter.Length; i++)
				{
					// Removes the space that comes before a separator or before another space,
					// repeating until none is left, so runs of spaces shrink to one.
					while ((index = editVisitNumbers.Text.IndexOf(
								space_Delimiter[i])) != -1)
					{
						editVisitNumbers.Text = editVisitNumbers.Text.Remove(
									index, 1);
					}
				}
				for (i = 0; i < delimiter_Space.Length; i++)
				{
					while ((index = editVisitNumbers.Text.IndexOf(
								delimiter_Space[i])) != -1)
					{
						// Removes the space after a comma or dash, so ", " becomes "," and "- "
						// becomes "-".
						editVisitNumbers.Text = editVisitNumbers.Text.Remove(
									index + 1, 1);
					}
				}

				tokens = editVisitNumbers.Text.Split(delimiters);
				if ((tokens.Length == 2) &&
					(tokens[0].Equals("")) &&
					(tokens[1].Equals("")))
				{
					// A lone "," splits into two empty tokens and is reduced to a single empty
					// token, which validateNumbers skips, giving no visit numbers.
					tokens = new string[1];
					tokens[0] = string.Empty;
				}
			}
		}

		private void editVisitNumbers_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Starts each validation with an empty list, so numbers from an earlier, different
			// entry never remain.
			m_visitArray		=	new ArrayList();
			int i;
			string [] teeth		=	new string[100];	
			teeth[0]					=	string.Empty;
			teeth[1]				=	string.Empty;
			
			// Blank input is reset to <ALL>, which clears the error and enables OK; the following
			// comparison then skips parsing, leaving m_visitArray empty.
			if (editVisitNumbers.Text.Trim().Length == 0)
			{
				editVisitNumbers.Text = StringManager.GetString("<ALL>");
				rallatoErrorProvider1.SetError(this.editVisitNumbers, ""); 
				OKButton.Enabled = true;
			}

			if (String.Compare(editVisitNumbers.Text, StringManager.GetString("<ALL>")) != 0)
			{  
				ParseToothText(ref teeth);
				string outString = string.Empty;
				for (i = 0; i < teeth.Length; i++)
				{
					outString += " ";
					outString += teeth[i];
				}
				// On failure the field keeps focus and OK is disabled, which the FormClosing
				// handler relies on to refuse an OK close until the text is valid.
				if (!validateNumbers(ref teeth))
				{
					string chapStr	=	"Invalid visit number(s).";
					rallatoErrorProvider1.SetError(this.editVisitNumbers, chapStr); 
					editVisitNumbers.Focus();
					OKButton.Enabled	=	false;
				}
				else
				{
					rallatoErrorProvider1.SetError(this.editVisitNumbers, ""); 
					OKButton.Enabled	=	true;
				}
			}
		}

		private void checkBoxHideInsBenefits_CheckedChanged(object sender,
			EventArgs e)
		{
			SetThemeModifiedBit();
			// Hiding dental benefits forces family benefits hidden too and locks that box;
			// clearing it unchecks family benefits and unlocks the box.
			checkBoxHideFamBenefits.Enabled = !checkBoxHideInsBenefits.Checked;
			checkBoxHideFamBenefits.Checked = checkBoxHideInsBenefits.Checked;
		}

		private void CloseBtn_Click(object sender, EventArgs e)
		{
		}

		private void editVisitNumbers_TextChanged(object sender, EventArgs e)
		{
			// Keeps only digits, commas, spaces and dashes, so typing "1a,3" leaves "1,3". The
			// <ALL> text is left alone, and the flag stops the nested TextChanged event raised by
			// the rewrite from running the filter again.
			if (System.String.Compare(editVisitNumbers.Text, StringManager.GetString("<ALL>")) != 0 && !TextChanging)
			{
				TextChanging = true;
				string tempText = editVisitNumbers.Text;
				string formattedTempText = string.Empty;
				for (int i = 0; i < tempText.Length; i++)
				{
					if (tempText[i] == '0' || tempText[i] == '1' ||
						tempText[i] == '2' || tempText[i] == '3' ||
						tempText[i] == '4' || tempText[i] == '5' ||
						tempText[i] == '6' || tempText[i] == '7' ||
						tempText[i] == '8' || tempText[i] == '9' ||
						tempText[i] == ',' || tempText[i] == ' ' || 
						tempText[i] == '-')
							formattedTempText += tempText[i].ToString();

				}
				editVisitNumbers.Text = formattedTempText;
				TextChanging = false;
			}
		}

		private void checkBoxGraphicChart_CheckedChanged(object sender, EventArgs e)
		{
			SetThemeModifiedBit();
			// The tooth style only matters with the graphic chart, so its combo and label are
			// enabled only while the chart is checked.
			comboTeethStyle.Enabled				=	checkBoxGraphicChart.Checked;
            ultraLabelToothStyle.Enabled = checkBoxGraphicChart.Checked;
		}

		//-------------------------------------------------------------
		private void FinanceSummaryLinkChange(object sender, EventArgs e)
		{
			SetThemeModifiedBit();

            // With every finance summary item off and insurance estimates hidden, benefits are
            // forced hidden and their box locked; its own handler then also forces family benefits
            // hidden. Any other combination only unlocks the box and leaves its check state as it
            // was.
            if (!CheckBoxTxPlanTotal.Checked && !checkBoxFinanceStatus.Checked && !checkBoxPatBalance.Checked
                && !checkBoxFamilyBalance.Checked && !CheckBoxFeeExDate.Checked && checkBoxHideInsEstimates.Checked)
                {
                    checkBoxHideInsBenefits.Checked = true;
                    checkBoxHideInsBenefits.Enabled = false;
                }
                else
                    checkBoxHideInsBenefits.Enabled = true;
        }

		private void TreatmentCaseDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Refuses an OK close while OK is disabled by an invalid visit entry, such as when
			// validation ran as focus moved to the OK button; other closes go through.
			if (!OKButton.Enabled && DialogResult == DialogResult.OK)
				e.Cancel = true;
		}
	}
}
