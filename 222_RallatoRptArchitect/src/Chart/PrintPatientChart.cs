/*
 * Windows Forms options dialog that gathers how a patient chart prints: the report type (progress
 * notes, today's work, treatment plan or both), the progress-note scope, the top margin, the
 * graphic chart, legend and tooth style, the estimate flag and the privacy flags, plus per-column
 * details held in two sub-dialogs. Read-only properties expose these choices. The whole option set
 * round-trips through XMLPatientChartOptions: GetPrintOptionsFromForm captures the controls into
 * one, and ApplyPrintOptions pushes one back onto the controls. The base form reaches both through
 * GetThemeFromDialog and ApplyThemeToDialog. The last-used options are kept as XML under the "Last
 * Guy" setting, applied on Load and reapplied when the dialog is cancelled, while _inConstructor
 * stops the code's own control changes from setting the theme-modified bit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Rallato.Common;
using Rallato.Shared;
using Rallato.Shared.Settings.Chart;
using Rallato.XMLEngine;
using Rallato.SettingsEngine;
using Rallato.SettingsEngine.Themes;
using Rallato.Common.Interfaces.Settings;
using Rallato.Shared.Nondb;
using Rallato.PORep;
using Rallato.POAssist;

namespace Rallato.RptArchitect.Chart
{
	/// <summary>
	/// Themed options form whose state reaches the settings engine through GetSaveSettings and
	/// ApplySavedSettings.
	/// </summary>
	public class PrintPatientChart : ThemeFormBase, ISettingEngineAware
	{
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit numericTopMargin;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private System.Windows.Forms.RadioButton radioProgressNotes;
		private System.Windows.Forms.RadioButton radioBothWorkAndTx;
		private System.Windows.Forms.RadioButton radioTreatmentPlan;
		private System.Windows.Forms.RadioButton radioTodaysWork;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet radioSetProgNotes;	// all prog notes or subset of date range
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateTimeFrom;		// used by subset option in radioSetProgNotes
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateTimeTo;		// used by subset option in radioSetProgNotes
		private Infragistics.Win.Misc.UltraLabel ultraLabelDash;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxGraphicChart;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxIncludeLegend;
		internal Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxPrintPreview;
		private System.ComponentModel.Container components=null;
		/// <summary>
		/// AppendModified checks this flag only before SetThemeModifiedBit, and it is raised again
		/// around the load-time ApplyPrintOptions; the save buttons are enabled on every call
		/// either way.
		/// </summary>
		private bool _inConstructor = true;  // only want save dlg enabled for changes after Constructor completes

		private SaveOptionsCollection _printOptionsCollection = new SaveOptionsCollection();
		/// <summary>
		/// Last-used options: ApplySavedSettings replaces it with deserialized XML,
		/// PrintPatientChart_Load applies it, and the Closed handler reapplies it on Cancel.
		/// </summary>
		private XMLPatientChartOptions _previousSettingsClass = new XMLPatientChartOptions();
		private Infragistics.Win.Misc.UltraButton buttonSelectDetails;     // selects options to chart for treatment plan or completed work
		private System.Windows.Forms.ComboBox comboTeethStyle;    // tooth chart style to use when printing
		private System.Windows.Forms.Label labelToothStyle;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxExcludeEstimate;	// excludes primary/secondary ins & pat portion
		private SelectColumnsDlg _selColumnsDlg; // options for Print Tx Plan report (tooth,sfc,ins...)
		/// <summary>
		/// Progress-notes detail dialog that holds the seven status filters and the column metadata
		/// edited through Select Details.
		/// </summary>
		private SelectProgNotesOptionsDlg _selectProgNotesDetailsDlg;
		private Infragistics.Win.Misc.UltraGroupBox GroupBox2;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxHidePatSSN;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxHidePatChartNum;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor CheckBoxHidePatBirthdate;

		/// <summary>
		/// Committed progress-notes column layout; buttonSelectDetails_Click replaces it only after
		/// an accepted change, and ApplyPrintOptions replaces it when options are applied.
		/// </summary>
		private DUGMetaData _progNotesMetaData;
		/// <summary>
		/// Fallback layout that ApplyPrintOptions uses when saved options carry no metadata string.
		/// </summary>
		private DUGMetaData _defaultProgNotesMetaData;

		/// <summary>
		/// Order matters here: the controls exist only after InitializeComponent, the defaults are
		/// set next, and _inConstructor is cleared last so that every change event raised while
		/// setting defaults skips the modified bit.
		/// </summary>
		public PrintPatientChart(PatientPrintOptionsManager ppom)
			: base("PatientChartOptions", typeof(XMLPatientChartOptions), ppom, EThemeManagerFlavor.ModuleColorScheme)
		{
			InitializeComponent();
			InitializeVoice ();

			// In Canada the identifier checkbox is relabelled SIN; the USA and any other region
			// keep the designer text.
			switch (RallatoSysCache.Practice.BusinessRegion)
			{
				case EBusinessRuleRegion.USA:
					break;
				case EBusinessRuleRegion.Canada:
					CheckBoxHidePatSSN.Text = "Hide Patient SIN";
					break;
			}

			// Checking Progress Notes fires radioProgressNotes_CheckedChanged, which disables the
			// margin and estimate controls and enables the notes scope; scope index 0 (all notes)
			// leaves the date editors disabled.
			radioProgressNotes.Checked = true;
			radioSetProgNotes.CheckedIndex = 0;
			_selColumnsDlg = new SelectColumnsDlg();
			numericTopMargin.Value = 0.0d;
			numericTopMargin.Update();

			_progNotesMetaData = new DUGMetaData();
			// Eight default columns, each keyed by its data column name and captioned through
			// StringManager; CompareSelectProgNotesOptionsDlg later looks columns up by that name.
			_progNotesMetaData.Add(new DUGMetaDataElement("Date", StringManager.GetString("Date"), EDefaultColumnState.Undefined, 0, 90));
			_progNotesMetaData.Add(new DUGMetaDataElement("ToothString", StringManager.GetString("Tooth"), EDefaultColumnState.Undefined, 1, 90));
			_progNotesMetaData.Add(new DUGMetaDataElement("Surface", StringManager.GetString("Surface"), EDefaultColumnState.Undefined, 2, 12));
			_progNotesMetaData.Add(new DUGMetaDataElement("ProcCode", StringManager.GetString("Procedure Code"), EDefaultColumnState.Undefined, 3, 12));
			_progNotesMetaData.Add(new DUGMetaDataElement("ProviderId", StringManager.GetString("Provider"), EDefaultColumnState.Undefined, 4, 90));
			_progNotesMetaData.Add(new DUGMetaDataElement("Description", StringManager.GetString("Description"), EDefaultColumnState.Undefined, 5, 80));
			_progNotesMetaData.Add(new DUGMetaDataElement("StatusString", StringManager.GetString("Status"), EDefaultColumnState.Undefined, 6, 40));
			_progNotesMetaData.Add(new DUGMetaDataElement("Amount", StringManager.GetString("Amount"), EDefaultColumnState.Undefined, 7, 80));
			_defaultProgNotesMetaData = _progNotesMetaData.SmartClone();

			_selectProgNotesDetailsDlg = new SelectProgNotesOptionsDlg();

			//set initial to/from dates
			dateTimeFrom.Value = DateTime.Today.AddYears(-1);
			// The last-valid copies start equal to the editors, a year back and today, so the
			// Leave handlers have a date to restore if a field is cleared.
			_LastValidFromDate = DateTime.Today.AddYears(-1);
			dateTimeTo.Value = DateTime.Today;
			_LastValidToDate = DateTime.Today;

			comboTeethStyle.Items.Add(StringManager.GetString("Same as Displayed"));	// this sets it to what it would be now
			// The items are plain strings: the localized "Same as Displayed" at index 0, then each
			// EToothSets name, so TeethStyle and the saved options carry names, not enum values.
			comboTeethStyle.Items.AddRange(Enum.GetNames(typeof(EToothSets)));	// Add all the the tooth ChartStyles available
			comboTeethStyle.SelectedIndex = 0;	// the first one is always "same as displayed"
            

			this.DoExtraContructionStuff();

			_inConstructor = false;	//now you may enable dis/save etc.
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.numericTopMargin = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraLabelDash = new Infragistics.Win.Misc.UltraLabel();
			this.dateTimeTo = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.dateTimeFrom = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.radioSetProgNotes = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.radioTodaysWork = new System.Windows.Forms.RadioButton();
			this.radioTreatmentPlan = new System.Windows.Forms.RadioButton();
			this.radioBothWorkAndTx = new System.Windows.Forms.RadioButton();
			this.radioProgressNotes = new System.Windows.Forms.RadioButton();
			this.checkBoxGraphicChart = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxIncludeLegend = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxExcludeEstimate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxPrintPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.buttonSelectDetails = new Infragistics.Win.Misc.UltraButton();
			this.labelToothStyle = new System.Windows.Forms.Label();
			this.comboTeethStyle = new System.Windows.Forms.ComboBox();
			this.GroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.CheckBoxHidePatBirthdate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.CheckBoxHidePatChartNum = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.CheckBoxHidePatSSN = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateTimeTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateTimeFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioSetProgNotes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GroupBox2)).BeginInit();
			this.GroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// saveReserveButton
			// 
			this.saveReserveButton.Location = new System.Drawing.Point(206, 5);
			// 
			// manageReserveButton
			// 
			this.manageReserveButton.Location = new System.Drawing.Point(254, 5);
			// 
			// saveThemeButton
			// 
			this.saveThemeButton.Location = new System.Drawing.Point(15, 560);
			this.saveThemeButton.Size = new System.Drawing.Size(104, 23);
			// 
			// manageThemeButton
			// 
			this.manageThemeButton.Location = new System.Drawing.Point(15, 528);
			this.manageThemeButton.Size = new System.Drawing.Size(104, 23);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(215, 560);
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(127, 560);
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(16, 56);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(120, 16);
			this.ultraLabel2.TabIndex = 2;
			this.ultraLabel2.Text = "Top &Margin (in Inches):";
			// 
			// numericTopMargin
			// 
			this.numericTopMargin.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Number;
			this.numericTopMargin.InputMask = "9.99";
			this.numericTopMargin.Location = new System.Drawing.Point(144, 56);
			this.numericTopMargin.MaxValue = 9.99;
			this.numericTopMargin.MinValue = 0;
			this.numericTopMargin.Name = "numericTopMargin";
			this.numericTopMargin.PromptChar = ' ';
			this.numericTopMargin.Size = new System.Drawing.Size(72, 20);
			this.numericTopMargin.TabIndex = 3;
			this.numericTopMargin.Text = "0.";
			this.numericTopMargin.MaskChanged += new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit.MaskChangedEventHandler(this.NumericTopMargin_MaskChanged);
			this.numericTopMargin.ValueChanged += new System.EventHandler(this.NumericTopMargin_ValueChanged);
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.ultraLabelDash);
			this.ultraGroupBox1.Controls.Add(this.dateTimeTo);
			this.ultraGroupBox1.Controls.Add(this.dateTimeFrom);
			this.ultraGroupBox1.Controls.Add(this.radioSetProgNotes);
			this.ultraGroupBox1.Controls.Add(this.radioTodaysWork);
			this.ultraGroupBox1.Controls.Add(this.radioTreatmentPlan);
			this.ultraGroupBox1.Controls.Add(this.radioBothWorkAndTx);
			this.ultraGroupBox1.Controls.Add(this.radioProgressNotes);
			this.ultraGroupBox1.Location = new System.Drawing.Point(16, 88);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(280, 200);
			this.ultraGroupBox1.TabIndex = 4;
			this.ultraGroupBox1.Text = "&Print";
			// 
			// ultraLabelDash
			// 
			this.ultraLabelDash.Location = new System.Drawing.Point(149, 100);
			this.ultraLabelDash.Name = "ultraLabelDash";
			this.ultraLabelDash.Size = new System.Drawing.Size(16, 16);
			this.ultraLabelDash.TabIndex = 7;
			this.ultraLabelDash.Text = " -";
			// 
			// dateTimeTo
			// 
			this.dateTimeTo.Location = new System.Drawing.Point(168, 96);
			this.dateTimeTo.Name = "dateTimeTo";
			this.dateTimeTo.Size = new System.Drawing.Size(88, 21);
			this.dateTimeTo.TabIndex = 6;
			this.dateTimeTo.Leave += new System.EventHandler(this.DateTimeTo_Leave);
			// 
			// dateTimeFrom
			// 
			this.dateTimeFrom.Location = new System.Drawing.Point(56, 96);
			this.dateTimeFrom.Name = "dateTimeFrom";
			this.dateTimeFrom.Size = new System.Drawing.Size(88, 21);
			this.dateTimeFrom.TabIndex = 5;
			this.dateTimeFrom.Leave += new System.EventHandler(this.DateTimeFrom_Leave);
			// 
			// radioSetProgNotes
			// 
			this.radioSetProgNotes.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem1.DataValue = "AllProgNotes";
			valueListItem1.DisplayText = "All Progress Notes";
			valueListItem2.DataValue = "DateRange";
			valueListItem2.DisplayText = "Progress Notes in Date Range:";
			this.radioSetProgNotes.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																						  valueListItem1,
																						  valueListItem2});
			this.radioSetProgNotes.ItemSpacingVertical = 7;
			this.radioSetProgNotes.Location = new System.Drawing.Point(32, 48);
			this.radioSetProgNotes.Name = "radioSetProgNotes";
			this.radioSetProgNotes.Size = new System.Drawing.Size(232, 40);
			this.radioSetProgNotes.TabIndex = 4;
			this.radioSetProgNotes.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.radioSetProgNotes.ValueChanged += new System.EventHandler(this.radioProgressNotes_CheckedChanged);
			// 
			// radioTodaysWork
			// 
			this.radioTodaysWork.Location = new System.Drawing.Point(16, 176);
			this.radioTodaysWork.Name = "radioTodaysWork";
			this.radioTodaysWork.Size = new System.Drawing.Size(160, 16);
			this.radioTodaysWork.TabIndex = 3;
			this.radioTodaysWork.Text = "Only Today\'s Work";
			this.radioTodaysWork.CheckedChanged += new System.EventHandler(this.RadioTodaysWork_CheckedChanged);
			// 
			// radioTreatmentPlan
			// 
			this.radioTreatmentPlan.Location = new System.Drawing.Point(16, 152);
			this.radioTreatmentPlan.Name = "radioTreatmentPlan";
			this.radioTreatmentPlan.Size = new System.Drawing.Size(152, 16);
			this.radioTreatmentPlan.TabIndex = 2;
			this.radioTreatmentPlan.Text = "Only Treatment Plan";
			this.radioTreatmentPlan.CheckedChanged += new System.EventHandler(this.RadioTreatmentPlan_CheckedChanged);
			// 
			// radioBothWorkAndTx
			// 
			this.radioBothWorkAndTx.Location = new System.Drawing.Point(16, 128);
			this.radioBothWorkAndTx.Name = "radioBothWorkAndTx";
			this.radioBothWorkAndTx.Size = new System.Drawing.Size(200, 16);
			this.radioBothWorkAndTx.TabIndex = 1;
			this.radioBothWorkAndTx.Text = "Today\'s Work and Treatment Plan";
			this.radioBothWorkAndTx.CheckedChanged += new System.EventHandler(this.RadioBothWorkAndTx_CheckedChanged);
			// 
			// radioProgressNotes
			// 
			this.radioProgressNotes.Location = new System.Drawing.Point(16, 24);
			this.radioProgressNotes.Name = "radioProgressNotes";
			this.radioProgressNotes.Size = new System.Drawing.Size(104, 16);
			this.radioProgressNotes.TabIndex = 0;
			this.radioProgressNotes.Text = "Progress Notes";
			this.radioProgressNotes.CheckedChanged += new System.EventHandler(this.radioProgressNotes_CheckedChanged);
			// 
			// checkBoxGraphicChart
			// 
			this.checkBoxGraphicChart.Location = new System.Drawing.Point(16, 400);
			this.checkBoxGraphicChart.Name = "checkBoxGraphicChart";
			this.checkBoxGraphicChart.Size = new System.Drawing.Size(224, 16);
			this.checkBoxGraphicChart.TabIndex = 5;
			this.checkBoxGraphicChart.Text = "Include &Graphic Chart";
			this.checkBoxGraphicChart.UseMnemonics = true;
			this.checkBoxGraphicChart.CheckedChanged += new System.EventHandler(this.CheckBoxGraphicChart_CheckedChanged);
			// 
			// checkBoxIncludeLegend
			// 
			this.checkBoxIncludeLegend.Location = new System.Drawing.Point(16, 448);
			this.checkBoxIncludeLegend.Name = "checkBoxIncludeLegend";
			this.checkBoxIncludeLegend.Size = new System.Drawing.Size(120, 16);
			this.checkBoxIncludeLegend.TabIndex = 6;
			this.checkBoxIncludeLegend.Text = "Include &Legend";
			this.checkBoxIncludeLegend.UseMnemonics = true;
			this.checkBoxIncludeLegend.CheckedChanged += new System.EventHandler(this.CheckBoxIncludeLegend_CheckedChanged);
			// 
			// checkBoxExcludeEstimate
			// 
			this.checkBoxExcludeEstimate.Location = new System.Drawing.Point(16, 472);
			this.checkBoxExcludeEstimate.Name = "checkBoxExcludeEstimate";
			this.checkBoxExcludeEstimate.Size = new System.Drawing.Size(216, 16);
			this.checkBoxExcludeEstimate.TabIndex = 7;
			this.checkBoxExcludeEstimate.Text = "Exclude &Tx Plan Estimate Detail";
			this.checkBoxExcludeEstimate.UseMnemonics = true;
			this.checkBoxExcludeEstimate.CheckedChanged += new System.EventHandler(this.CheckBoxExcludeEstimate_CheckedChanged);
			// 
			// checkBoxPrintPreview
			// 
			this.checkBoxPrintPreview.Location = new System.Drawing.Point(16, 496);
			this.checkBoxPrintPreview.Name = "checkBoxPrintPreview";
			this.checkBoxPrintPreview.Size = new System.Drawing.Size(120, 20);
			this.checkBoxPrintPreview.TabIndex = 8;
			this.checkBoxPrintPreview.Text = "Print Pre&view";
			this.checkBoxPrintPreview.UseMnemonics = true;
			this.checkBoxPrintPreview.CheckedChanged += new System.EventHandler(this.CheckBoxPrintPreview_CheckedChanged);
			// 
			// buttonSelectDetails
			// 
			this.buttonSelectDetails.Location = new System.Drawing.Point(186, 528);
			this.buttonSelectDetails.Name = "buttonSelectDetails";
			this.buttonSelectDetails.Size = new System.Drawing.Size(104, 23);
			this.buttonSelectDetails.TabIndex = 9;
			this.buttonSelectDetails.Text = "Select &Details...";
			this.buttonSelectDetails.Click += new System.EventHandler(this.buttonSelectDetails_Click);
			// 
			// labelToothStyle
			// 
			this.labelToothStyle.Enabled = false;
			this.labelToothStyle.Location = new System.Drawing.Point(40, 424);
			this.labelToothStyle.Name = "labelToothStyle";
			this.labelToothStyle.Size = new System.Drawing.Size(88, 16);
			this.labelToothStyle.TabIndex = 13;
			this.labelToothStyle.Text = "Print Tooth Style";
			// 
			// comboTeethStyle
			// 
			this.comboTeethStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTeethStyle.Enabled = false;
			this.comboTeethStyle.Location = new System.Drawing.Point(128, 421);
			this.comboTeethStyle.Name = "comboTeethStyle";
			this.comboTeethStyle.Size = new System.Drawing.Size(121, 21);
			this.comboTeethStyle.TabIndex = 14;
			this.comboTeethStyle.SelectedIndexChanged += new System.EventHandler(this.ComboTeethStyle_SelectedIndexChanged);
			// 
			// GroupBox2
			// 
			this.GroupBox2.Controls.Add(this.CheckBoxHidePatBirthdate);
			this.GroupBox2.Controls.Add(this.CheckBoxHidePatChartNum);
			this.GroupBox2.Controls.Add(this.CheckBoxHidePatSSN);
			this.GroupBox2.Location = new System.Drawing.Point(16, 296);
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(280, 96);
			this.GroupBox2.TabIndex = 15;
			this.GroupBox2.Text = "Patient Privacy";
			// 
			// CheckBoxHidePatBirthdate
			// 
			this.CheckBoxHidePatBirthdate.Location = new System.Drawing.Point(24, 68);
			this.CheckBoxHidePatBirthdate.Name = "CheckBoxHidePatBirthdate";
			this.CheckBoxHidePatBirthdate.Size = new System.Drawing.Size(184, 20);
			this.CheckBoxHidePatBirthdate.TabIndex = 2;
			this.CheckBoxHidePatBirthdate.Text = "Hide Patient Birthdate";
			this.CheckBoxHidePatBirthdate.CheckedChanged += new System.EventHandler(this.CheckBoxHidePatBirthdate_CheckedChanged);
			// 
			// CheckBoxHidePatChartNum
			// 
			this.CheckBoxHidePatChartNum.Location = new System.Drawing.Point(24, 44);
			this.CheckBoxHidePatChartNum.Name = "CheckBoxHidePatChartNum";
			this.CheckBoxHidePatChartNum.Size = new System.Drawing.Size(184, 20);
			this.CheckBoxHidePatChartNum.TabIndex = 1;
			this.CheckBoxHidePatChartNum.Text = "Hide Patient Chart Number";
			this.CheckBoxHidePatChartNum.CheckedChanged += new System.EventHandler(this.CheckBoxHidePatChartNum_CheckedChanged);
			// 
			// CheckBoxHidePatSSN
			// 
			this.CheckBoxHidePatSSN.Location = new System.Drawing.Point(24, 20);
			this.CheckBoxHidePatSSN.Name = "CheckBoxHidePatSSN";
			this.CheckBoxHidePatSSN.Size = new System.Drawing.Size(176, 20);
			this.CheckBoxHidePatSSN.TabIndex = 0;
			this.CheckBoxHidePatSSN.Text = "Hide Patient SSN";
			this.CheckBoxHidePatSSN.CheckedChanged += new System.EventHandler(this.CheckBoxHidePatSSN_CheckedChanged);
			// 
			// PrintPatientChart
			// 
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(304, 592);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.comboTeethStyle);
			this.Controls.Add(this.labelToothStyle);
			this.Controls.Add(this.checkBoxPrintPreview);
			this.Controls.Add(this.checkBoxExcludeEstimate);
			this.Controls.Add(this.checkBoxIncludeLegend);
			this.Controls.Add(this.checkBoxGraphicChart);
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.numericTopMargin);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.buttonSelectDetails);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PrintPatientChart";
			this.Text = "Print Patient Chart";
			this.Load += new System.EventHandler(this.PrintPatientChart_Load);
			this.Closed += new System.EventHandler(this.PrintPatientChart_Closed);
			this.Controls.SetChildIndex(this.manageThemeButton, 0);
			this.Controls.SetChildIndex(this.buttonSelectDetails, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.saveThemeButton, 0);
			this.Controls.SetChildIndex(this.OKButton, 0);
			this.Controls.SetChildIndex(this.ultraLabel2, 0);
			this.Controls.SetChildIndex(this.numericTopMargin, 0);
			this.Controls.SetChildIndex(this.ultraGroupBox1, 0);
			this.Controls.SetChildIndex(this.checkBoxGraphicChart, 0);
			this.Controls.SetChildIndex(this.checkBoxIncludeLegend, 0);
			this.Controls.SetChildIndex(this.checkBoxExcludeEstimate, 0);
			this.Controls.SetChildIndex(this.saveReserveButton, 0);
			this.Controls.SetChildIndex(this.checkBoxPrintPreview, 0);
			this.Controls.SetChildIndex(this.manageReserveButton, 0);
			this.Controls.SetChildIndex(this.labelToothStyle, 0);
			this.Controls.SetChildIndex(this.comboTeethStyle, 0);
			this.Controls.SetChildIndex(this.GroupBox2, 0);
			this.Controls.SetChildIndex(this.themeComboBox, 0);
			this.Controls.SetChildIndex(this.themesLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateTimeTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateTimeFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioSetProgNotes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GroupBox2)).EndInit();
			this.GroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Exposes the base form's theme combo under this name; ApplyPrintOptions and
		/// GetPrintOptionsFromForm read and write the options Title through its text.
		/// </summary>
		public ComboBox comboSelectOptions
		{
			get { return this.themeComboBox;}
		}

		/// <summary>
		/// Value is in inches, limited by the editor to 0 through 9.99 with the mask 9.99.
		/// </summary>
		public double TopMargin
		{
			get { return (double)numericTopMargin.Value;}
		}

		/// <summary>
		/// True only when the second scope option, "Progress Notes in Date Range", is chosen;
		/// DateFrom and DateTo matter only then.
		/// </summary>
		public bool DateRangeChecked
		{
			get
			{
				bool returnVal = false;
				if (radioSetProgNotes.CheckedIndex == 1)
				{
					returnVal = true;
				}
				return returnVal;
			}
		}

		/// <summary>
		/// The Leave handlers refill a cleared editor with its last valid date, so the editor holds
		/// a date once focus has left it.
		/// </summary>
		public DateTime DateFrom
		{
			get {return (DateTime)dateTimeFrom.Value;}
		}

		public DateTime DateTo
		{
			get {return (DateTime)dateTimeTo.Value;}
		}

		public bool IncludeGraphicChart
		{
			get { return this.checkBoxGraphicChart.Checked;}
		}

		public bool IncludeLegend
		{
			get {return this.checkBoxIncludeLegend.Checked;}
		}

		public bool ExcludeEstimate
		{
			get { return this.checkBoxExcludeEstimate.Checked;}
		}

		public bool PrintPreview
		{
			get { return this.checkBoxPrintPreview.Checked;}
		}

		public bool PrintTodaysWork		// returns true if any of its (2) sources is set to true
		{
			get
			{
				bool returnVal = false;
				// radioBothWorkAndTx makes both this property and PrintTreatmentPlan true.
				if (radioTodaysWork.Checked || radioBothWorkAndTx.Checked)
				{
					returnVal = true;
				}
				return returnVal;
			}
		}

		public bool PrintTreatmentPlan	// returns true if any of its (2) sources is set to true
		{
			get
			{
				bool returnVal = false;
				if (radioTreatmentPlan.Checked || radioBothWorkAndTx.Checked)
				{
					returnVal = true;
				}
				return returnVal;
			}
		}

		/// <summary>
		/// Column switches for the treatment plan or work report, read straight from the
		/// SelectColumnsDlg instance that persists for the form's life.
		/// </summary>
		public bool showTooth
		{
			get { return _selColumnsDlg.showTooth;}
		}
		public bool showSurface
		{
			get { return _selColumnsDlg.showSurface;}
		}
		public bool showProcCode
		{
			get { return _selColumnsDlg.showProcCode;}
		}
		public bool showProvider
		{
			get { return _selColumnsDlg.showProvider;}
		}
		public bool showDescription
		{
			get { return _selColumnsDlg.showDescription;}
		}
		public bool showAmount
		{
			get { return _selColumnsDlg.showAmount;}
		}
		public bool showPatPortion
		{
			get { return _selColumnsDlg.showPatPortion;}
		}
		public bool showPrimaryIns
		{
			get { return _selColumnsDlg.showPrimaryIns;}
		}
		public bool showSecondaryIns
		{
			get { return _selColumnsDlg.showSecondaryIns;}
		}
		/// <summary>
		/// Committed layout, changed only by an accepted Select Details change or by
		/// ApplyPrintOptions.
		/// </summary>
		public DUGMetaData ProgNotesMetaData
		{
			get { return _progNotesMetaData;}
		}
		/// <summary>
		/// Status filters read from the progress-notes detail dialog, which ApplyPrintOptions also
		/// sets.
		/// </summary>
		public bool ViewTreatmentPlan
		{
			get { return _selectProgNotesDetailsDlg.TreatmentPlan;}
		}
		public bool ViewCompletedWork
		{
			get { return _selectProgNotesDetailsDlg.CompletedWork;}
		}
		public bool ViewExistingWork
		{
			get { return _selectProgNotesDetailsDlg.ExistingWork;}
		}
		public bool ViewConditions
		{
			get { return _selectProgNotesDetailsDlg.Conditions;}
		}
		public bool ViewExams
		{
			get { return _selectProgNotesDetailsDlg.Exams;}
		}
		public bool ViewProcedureNotes
		{
			get { return _selectProgNotesDetailsDlg.ProcedureNotes;}
		}
		public bool ViewClinicalNotes
		{
			get { return _selectProgNotesDetailsDlg.ClinicalNotes;}
		}
		public bool HidePatSSN
		{
			get {return this.CheckBoxHidePatSSN.Checked;}
		}
		public bool HidePatChartNum
		{
			get {return this.CheckBoxHidePatChartNum.Checked;}
		}
		public bool HidePatBirthdate
		{
			get {return this.CheckBoxHidePatBirthdate.Checked;}
		}
		public bool ProgressNotesReportSelected	//returns the state of the Progress Notes radio button
		{
			get {return this.radioProgressNotes.Checked;}
		}
		/// <summary>
		/// ToString on a null SelectedItem would throw, so this depends on an item being selected;
		/// the constructor selects index 0.
		/// </summary>
		public string TeethStyle
		{
			get { return comboTeethStyle.SelectedItem.ToString();}
		}

		/// <summary>
		/// Shared handler for the Progress Notes radio and the scope option set, so it reruns when
		/// either changes, including when the radio is unchecked. With Progress Notes the margin
		/// and estimate controls are disabled and the dates are enabled only for scope index 1;
		/// with any other report the scope and the dates are disabled.
		/// </summary>
		private void radioProgressNotes_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.radioProgressNotes.Checked)
			{
				//reports must be run on treatment plan or completed work
				numericTopMargin.Enabled = false;
				radioSetProgNotes.Enabled = true;
				checkBoxExcludeEstimate.Enabled = false;
				if (radioSetProgNotes.CheckedIndex == 1)
				{
					dateTimeFrom.Enabled = true;
					dateTimeTo.Enabled = true;
					ultraLabelDash.Enabled = true;
				}
				else
				{
					dateTimeFrom.Enabled = false;
					dateTimeTo.Enabled = false;
					ultraLabelDash.Enabled = false;
				}
			}
			else
			{
				numericTopMargin.Enabled = true;
				radioSetProgNotes.Enabled = false;
				checkBoxExcludeEstimate.Enabled = true;
				dateTimeFrom.Enabled = false;
				dateTimeTo.Enabled = false;
				ultraLabelDash.Enabled = false;
			}
			AppendModified();
		}

		/// <summary>
		/// Opens the detail dialog that matches the current report type and flags the theme only
		/// when the accepted values differ from the snapshot.
		/// </summary>
		private void buttonSelectDetails_Click(object sender, System.EventArgs e)
		{
			if (radioProgressNotes.Checked)
			{
				// The dialog receives a SmartClone of the committed layout, and filters snapshots
				// the seven status flags before the dialog can change them.
				_selectProgNotesDetailsDlg.MetaData = _progNotesMetaData.SmartClone();
				StatusFilters filters = new StatusFilters(ref _selectProgNotesDetailsDlg);
				if (_selectProgNotesDetailsDlg.ShowDialog() == DialogResult.OK)
				{
					// A difference in any column's state or origin, or in any status flag, marks
					// the change and commits the dialog's layout.
					if (!CompareSelectProgNotesOptionsDlg(ref _progNotesMetaData, ref _selectProgNotesDetailsDlg, ref filters))
					{
						AppendModified();
						_progNotesMetaData = _selectProgNotesDetailsDlg.MetaData;
					}
				}
				else
				{
					// On Cancel the status flags are restored from the snapshot if any were
					// toggled; _progNotesMetaData was not reassigned on this path.
					if (!filters.compareElements(ref _selectProgNotesDetailsDlg))
					{
						filters.restoreFilterValues(ref _selectProgNotesDetailsDlg);
					}
				}
			}
			else
			{
				// Snapshot used only to detect whether OK changed any column switch.
				SelectedColumns cols = new SelectedColumns(ref _selColumnsDlg);
				if (_selColumnsDlg.ShowDialog()==DialogResult.OK)
				{
					if (!cols.compareElements(ref _selColumnsDlg))
					{
						AppendModified();
					}
				}
			}
		}

		/// <summary>
		/// Returns the form info plus the current options, serialized to XML under "Last Guy",
		/// which is the key ApplySavedSettings reads back.
		/// </summary>
		public SettingsArray GetSaveSettings()
		{
			//returns the state of the dialog so it can be recalled with
			//new instances of the dialog
			SettingsArray returnMe = new SettingsArray();
			returnMe.AddFormInfo(this, true, false);
			if (_previousSettingsClass != null)	//need to check only if Construction completes without exception
			{
				XLMGenerator xmlGenerator = new XLMGenerator();
				// GetThemeFromDialog replaces this placeholder with a new object built by
				// GetPrintOptionsFromForm.
				ITheme currentOptions = (ITheme)new XMLPatientChartOptions();
				this.GetThemeFromDialog(ref currentOptions);
				if (currentOptions != null)
				{
					returnMe.AddItem("Last Guy", xmlGenerator.ToXML(currentOptions), false);
				}
			}
			return returnMe;
		}

		/// <summary>
		/// Stores the deserialized "Last Guy" options in _previousSettingsClass for
		/// PrintPatientChart_Load to apply; without that item the existing instance stays.
		/// </summary>
		public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
		{
			//return the state of the dialog so it can be recalled with
			//new instances of the dialog
			string optionsString = settings.GetItem<string>("Last Guy");
			if (optionsString != null)
			{
				XLMGenerator xmlGenerator = new XLMGenerator();
				this._previousSettingsClass = (XMLPatientChartOptions)xmlGenerator.ToClass(typeof(XMLPatientChartOptions), optionsString);
			}
			settings.ApplyFormInfo(this);
		}

		/// <summary>
		/// Pushes one options object onto every control and both sub-dialogs. Any exception is
		/// caught and written to the console, so the controls after the failing step keep their
		/// earlier values.
		/// </summary>
		private void ApplyPrintOptions(XMLPatientChartOptions applyMe)
		{
			try
			{
				// The combo text is stored in _previousSettingsClass.Title first and written back
				// as the last step, so applying options keeps the displayed title.
				_previousSettingsClass.Title = this.comboSelectOptions.Text;
				// Clamps to the editor range: a saved 12.5 becomes 9.99, -1 becomes 0, and 1.5 is
				// kept.
				if (applyMe.TopMargin > (double)numericTopMargin.MaxValue)
				{
					numericTopMargin.Value = numericTopMargin.MaxValue;
				}
				else if (applyMe.TopMargin < (int)numericTopMargin.MinValue)
				{
					numericTopMargin.Value = numericTopMargin.MinValue;
				}
				else
				{
					numericTopMargin.Value = applyMe.TopMargin;
				}

				// Cascade: each later radio is set only while the earlier ones stay unchecked, and
				// Today's Work is the fallback, so one report radio ends checked even when all
				// three flags are false.
				this.radioProgressNotes.Checked = applyMe.ProgressNotes;
				if (!this.radioProgressNotes.Checked)
				{
					this.radioBothWorkAndTx.Checked = applyMe.BothTodaysAndTxPlan;
					if (!this.radioBothWorkAndTx.Checked)
					{
						this.radioTreatmentPlan.Checked = applyMe.OnlyTxPlan;
						if (!this.radioTreatmentPlan.Checked)
						{
							this.radioTodaysWork.Checked = true;
						}
					}
				}

				// AllDisplayedNotes maps to scope index 0 and anything else to index 1 (date
				// range); the dates themselves are not part of the options.
				if (applyMe.AllDisplayedNotes)
				{
					radioSetProgNotes.CheckedIndex = 0;
				}
				else
				{
					radioSetProgNotes.CheckedIndex = 1;
				}
				this.checkBoxGraphicChart.Checked = applyMe.IncludeGraphicChart;
				this.checkBoxIncludeLegend.Checked = applyMe.IncludeLegend;
				this.checkBoxExcludeEstimate.Checked = applyMe.ExcludeEstimate;
				this.checkBoxPrintPreview.Checked = applyMe.PrintPreview;
				// TeethStyle holds the item text that GetPrintOptionsFromForm saved.
				this.comboTeethStyle.SelectedItem = applyMe.TeethStyle;
				if (_selColumnsDlg!=null)
				{
					_selColumnsDlg.showTooth = applyMe.ChartTooth;
					_selColumnsDlg.showSurface = applyMe.ChartSurface;
					_selColumnsDlg.showProcCode = applyMe.ChartProcCode;
					_selColumnsDlg.showProvider = applyMe.ChartProvider;
					_selColumnsDlg.showDescription = applyMe.ChartDescription;
					_selColumnsDlg.showAmount = applyMe.ChartAmount;
					_selColumnsDlg.showPatPortion = applyMe.ChartPortion;
					_selColumnsDlg.showPrimaryIns = applyMe.ChartPrimaryIns;
					_selColumnsDlg.showSecondaryIns = applyMe.ChartSecondaryIns;
				}
				this.CheckBoxHidePatSSN.Checked = applyMe.HidePatSSN;
				this.CheckBoxHidePatChartNum.Checked = applyMe.HidePatChartNum;
				this.CheckBoxHidePatBirthdate.Checked = applyMe.HidePatBirthdate;
				if (_selectProgNotesDetailsDlg!=null)
				{
					_selectProgNotesDetailsDlg.TreatmentPlan = applyMe.ProgNotesTreatmentPlan;
					_selectProgNotesDetailsDlg.CompletedWork = applyMe.ProgNotesCompletedWork;
					_selectProgNotesDetailsDlg.ExistingWork = applyMe.ProgNotesExistingWork;
					_selectProgNotesDetailsDlg.Conditions = applyMe.ProgNotesConditions;
					_selectProgNotesDetailsDlg.Exams = applyMe.ProgNotesExams;
					_selectProgNotesDetailsDlg.ProcedureNotes = applyMe.ProgNotesProcedureNotes;
					_selectProgNotesDetailsDlg.ClinicalNotes = applyMe.ProgNotesClinicalNotes;
					String metadatastring = applyMe.MetadataString;
					// A string longer than one character counts as saved metadata; otherwise the
					// constructor's default layout is used.
					if (metadatastring.Length > 1)
					{
						// StringToMetaData rebuilds applyMe.MetaData from the string; the dialog
						// receives a SmartClone of it and _progNotesMetaData takes the dialog's
						// MetaData.
						applyMe.StringToMetaData(metadatastring);
						_selectProgNotesDetailsDlg.MetaData =  applyMe.MetaData.SmartClone();
						_progNotesMetaData = _selectProgNotesDetailsDlg.MetaData;
						_selectProgNotesDetailsDlg.Update(applyMe.MetaData);
					}
					else
					{
						_selectProgNotesDetailsDlg.MetaData = _defaultProgNotesMetaData;
						_progNotesMetaData = _selectProgNotesDetailsDlg.MetaData;
						_selectProgNotesDetailsDlg.Update(_defaultProgNotesMetaData);
					}
				}
				this.comboSelectOptions.Text = _previousSettingsClass.Title;
			}
			catch(Exception exc)
			{
				// Failures are only written to the console; the dialog carries on with what was
				// applied before the error.
				Console.WriteLine(exc.Message);
			}
		}

		/// <summary>
		/// Builds a new options object from the current controls and sub-dialogs, the inverse of
		/// ApplyPrintOptions.
		/// </summary>
		private XMLPatientChartOptions GetPrintOptionsFromForm()
		{
			XMLPatientChartOptions retVal = new XMLPatientChartOptions();
			retVal.Title = this.comboSelectOptions.Text;
			// A blank margin leaves TopMargin at the new object's value instead of casting an
			// empty editor value.
			if (this.numericTopMargin.Value.ToString() != "")
			{
				retVal.TopMargin = (double)numericTopMargin.Value;
			}
			retVal.ProgressNotes = this.radioProgressNotes.Checked;
			retVal.BothTodaysAndTxPlan = this.radioBothWorkAndTx.Checked;
			retVal.OnlyTxPlan = this.radioTreatmentPlan.Checked;
			if (radioSetProgNotes.CheckedIndex == 0)		// progress notes set: all or range
			{
				retVal.AllDisplayedNotes = true;
			}
			else
			{
				retVal.AllDisplayedNotes = false;
			}
			retVal.IncludeGraphicChart = this.checkBoxGraphicChart.Checked;
			retVal.IncludeLegend = this.checkBoxIncludeLegend.Checked;
			retVal.ExcludeEstimate = this.checkBoxExcludeEstimate.Checked;
			retVal.PrintPreview = this.checkBoxPrintPreview.Checked;
			// An empty TeethStyle is stored when no item is selected.
			if (comboTeethStyle.SelectedItem == null)
			{
				retVal.TeethStyle = string.Empty;
			}
			else
			{
				retVal.TeethStyle = comboTeethStyle.SelectedItem.ToString();	//the combo Box holds strings!!!!!!
			}
			if (_selColumnsDlg!=null)
				{
					retVal.ChartTooth = _selColumnsDlg.showTooth;
					retVal.ChartSurface = _selColumnsDlg.showSurface;
					retVal.ChartProcCode = _selColumnsDlg.showProcCode;
					retVal.ChartProvider = _selColumnsDlg.showProvider;
					retVal.ChartDescription = _selColumnsDlg.showDescription;
					retVal.ChartAmount = _selColumnsDlg.showAmount;
					retVal.ChartPortion = _selColumnsDlg.showPatPortion;
					retVal.ChartPrimaryIns = _selColumnsDlg.showPrimaryIns;
					retVal.ChartSecondaryIns = _selColumnsDlg.showSecondaryIns;
				}
			retVal.HidePatSSN = this.CheckBoxHidePatSSN.Checked;
			retVal.HidePatChartNum = this.CheckBoxHidePatChartNum.Checked;
			retVal.HidePatBirthdate = this.CheckBoxHidePatBirthdate.Checked;
			if (_selectProgNotesDetailsDlg != null)
			{
				retVal.ProgNotesTreatmentPlan = this._selectProgNotesDetailsDlg.TreatmentPlan;
				retVal.ProgNotesCompletedWork = this._selectProgNotesDetailsDlg.CompletedWork;
				retVal.ProgNotesExistingWork = this._selectProgNotesDetailsDlg.ExistingWork;
				retVal.ProgNotesConditions = this._selectProgNotesDetailsDlg.Conditions;
				retVal.ProgNotesExams = this._selectProgNotesDetailsDlg.Exams;
				retVal.ProgNotesProcedureNotes = this._selectProgNotesDetailsDlg.ProcedureNotes;
				retVal.ProgNotesClinicalNotes = this._selectProgNotesDetailsDlg.ClinicalNotes;
				// The layout is also flattened with MetaDataToString so that it survives XML
				// serialization; ApplyPrintOptions reverses this with StringToMetaData.
				retVal.MetaData = _selectProgNotesDetailsDlg.MetaData;
				retVal.MetadataString = retVal.MetaDataToString();
			}
			return retVal;
		}

		/// <summary>
		/// Applies the user's local settings file first, then selects the last-used options in the
		/// theme combo and applies them to the controls.
		/// </summary>
		private void PrintPatientChart_Load(object sender, System.EventArgs e)
		{
			SettingsEngine.SettingsEngine.ApplySettingFile(this, "LocalPatientChartOptions", ESettingFileType.User, "");
			int initialTheme = -1;
			if (_previousSettingsClass != null)
			{
				// FindStringExact returns -1 when no item matches the theme name; the options
				// object is then added and Add returns its index, so initialTheme is non-negative
				// on both paths.
				initialTheme = themeComboBox.FindStringExact(_previousSettingsClass.ThemeName);
				if (initialTheme < 0)
				{
					initialTheme = themeComboBox.Items.Add(_previousSettingsClass);
				}
				if (initialTheme >= 0)
				{
					// The selection is changed with the base handler detached so that restoring
					// the last-used options on load does not run the theme-change path and
					// re-apply the theme or mark it modified; the handler is reattached straight
					// after so later user picks still apply themes. The last-used options are
					// then applied directly without marking the theme modified.
					themeComboBox.SelectedIndexChanged -= new EventHandler(base.ThemeListCombo_SelectedIndexChanged);
					themeComboBox.SelectedIndex = initialTheme;
					themeComboBox.SelectedIndexChanged += new EventHandler(base.ThemeListCombo_SelectedIndexChanged);
					// AppendModified still enables both save buttons while these options are
					// applied.
					_inConstructor = true;
					ApplyPrintOptions(_previousSettingsClass);
					_inConstructor = false;
				}
			}
		}

		/// <summary>
		/// Cancel rolls the controls and sub-dialogs back to the last-used options. OK turns a
		/// blank margin into 0 and then writes the user's local settings file.
		/// </summary>
		private void PrintPatientChart_Closed(object sender, System.EventArgs e)
		{
			if (DialogResult == DialogResult.Cancel)
			{
				ApplyPrintOptions(_previousSettingsClass);
				comboSelectOptions.Text = _previousSettingsClass.Title;
			}
			else if (DialogResult == DialogResult.OK)
			{
				if (numericTopMargin.Value.ToString() == "")
				{
					numericTopMargin.Value = 0.0D;
				}
				SettingsEngine.SettingsEngine.GenerateSettingFile(this, "LocalPatientChartOptions", ESettingFileType.User, "");
			}
		}

		
		/// <summary>
		/// The selected item is cast to XMLPatientChartOptions, so every item in the combo must be
		/// of that type.
		/// </summary>
		private void ComboSelectOptions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboSelectOptions.SelectedItem != null)
			{
				ApplyPrintOptions((XMLPatientChartOptions)comboSelectOptions.SelectedItem);
			}
		}

		/// <summary>
		/// The tooth style matters only with the graphic chart, so its label and combo are enabled
		/// together with this checkbox.
		/// </summary>
		private void CheckBoxGraphicChart_CheckedChanged(object sender, System.EventArgs e)
		{
			labelToothStyle.Enabled = checkBoxGraphicChart.Checked;
			comboTeethStyle.Enabled = checkBoxGraphicChart.Checked;
			AppendModified();
		}

		private void NumericTopMargin_MaskChanged(object sender, Infragistics.Win.UltraWinMaskedEdit.MaskChangedEventArgs e)
		{
			AppendModified();
		}

		private void RadioBothWorkAndTx_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		private void RadioTreatmentPlan_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		private void RadioTodaysWork_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		private void ComboTeethStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		private void CheckBoxIncludeLegend_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		private void CheckBoxExcludeEstimate_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		private void CheckBoxPrintPreview_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		/// <summary>
		/// Common change hook for the controls: it sets the theme-modified bit only outside
		/// construction and the load-time apply, but enables both save buttons on every call.
		/// </summary>
		private void AppendModified()
		{
			if (!_inConstructor)	// means the property sheed is ready for registering changes.
				// This is checked since setting the initial state of the dlg
				//causes Appendmodifed to be called.
			{
				this.SetThemeModifiedBit();
			}
			saveThemeButton.Enabled = true;
			saveReserveButton.Enabled = true;
		}

		private void NumericTopMargin_ValueChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

        #region Dates
            /// <summary>
            /// Last non-empty dates seen when each editor lost focus, used to refill a cleared
            /// editor.
            /// </summary>
            private DateTime _LastValidFromDate;
            private DateTime _LastValidToDate;
        #endregion


		/// <summary>
		/// Value-type snapshot of the seven progress-note status flags, taken before the detail
		/// dialog opens so that a change can be detected and a cancel undone.
		/// </summary>
		private struct StatusFilters
		{
			bool treatmentPlan, completedWork, existingWork, conditions, exams, procedureNotes, clinicalNotes;

			public StatusFilters(ref SelectProgNotesOptionsDlg selProgNotesOptDlg)
			{
				treatmentPlan = selProgNotesOptDlg.TreatmentPlan;
				completedWork = selProgNotesOptDlg.CompletedWork;
				existingWork = selProgNotesOptDlg.ExistingWork;
				conditions = selProgNotesOptDlg.Conditions;
				exams = selProgNotesOptDlg.Exams;
				procedureNotes = selProgNotesOptDlg.ProcedureNotes;
				clinicalNotes = selProgNotesOptDlg.ClinicalNotes;
			}

			/// <summary>
			/// Returns true only when all seven flags still match the snapshot; every flag is
			/// checked rather than stopping at the first difference.
			/// </summary>
			public bool compareElements(ref SelectProgNotesOptionsDlg selProgNotesOptDlg)
			{
				bool retVal = true;
				if (selProgNotesOptDlg.TreatmentPlan != treatmentPlan)
				{
					retVal = false;
				}
				if (selProgNotesOptDlg.CompletedWork != completedWork)
				{
					retVal = false;
				}
				if (selProgNotesOptDlg.ExistingWork != existingWork)
				{
					retVal = false;
				}
				if (selProgNotesOptDlg.Conditions != conditions)
				{
					retVal = false;
				}
				if (selProgNotesOptDlg.Exams != exams)
				{
					retVal = false;
				}
				if (selProgNotesOptDlg.ProcedureNotes != procedureNotes)
				{
					retVal = false;
				}
				if (selProgNotesOptDlg.ClinicalNotes != clinicalNotes)
				{
					retVal = false;
				}
				return retVal;
			}

			/// <summary>
			/// Writes the snapshot back into the dialog, undoing toggles made before Cancel.
			/// </summary>
			public void restoreFilterValues(ref SelectProgNotesOptionsDlg selProgNotesOptDlg)
			{
				selProgNotesOptDlg.TreatmentPlan = treatmentPlan;
				selProgNotesOptDlg.CompletedWork = completedWork;
				selProgNotesOptDlg.ExistingWork = existingWork;
				selProgNotesOptDlg.Conditions = conditions;
				selProgNotesOptDlg.Exams = exams;
				selProgNotesOptDlg.ProcedureNotes = procedureNotes;
				selProgNotesOptDlg.ClinicalNotes = clinicalNotes;
			}
		}

		/// <summary>
		/// Snapshot of the nine column switches, used only to tell whether OK changed any of them.
		/// </summary>
		private struct SelectedColumns
		{
			bool tooth, surface, procedureCode, provider, description, amount, patientPortion, primaryIns, secondaryIns;

			public SelectedColumns(ref SelectColumnsDlg selColumnsDlg)
			{
				tooth = selColumnsDlg.showTooth;
				surface = selColumnsDlg.showSurface;
				procedureCode = selColumnsDlg.showProcCode;
				provider = selColumnsDlg.showProvider;
				description = selColumnsDlg.showDescription;
				amount = selColumnsDlg.showAmount;
				patientPortion = selColumnsDlg.showPatPortion;
				primaryIns = selColumnsDlg.showPrimaryIns;
				secondaryIns = selColumnsDlg.showSecondaryIns;
			}

			/// <summary>
			/// Returns true only when all nine switches equal the snapshot.
			/// </summary>
			public bool compareElements(ref SelectColumnsDlg selColumnsDlg)
			{
				bool retVal = true;
				if (tooth != selColumnsDlg.showTooth)
				{
					retVal = false;
				}
				if (surface != selColumnsDlg.showSurface)
				{
					retVal = false;
				}
				if (procedureCode != selColumnsDlg.showProcCode)
				{
					retVal = false;
				}
				if (provider != selColumnsDlg.showProvider)
				{
					retVal = false;
				}
				if (description != selColumnsDlg.showDescription)
				{
					retVal = false;
				}
				if (amount != selColumnsDlg.showAmount)
				{
					retVal = false;
				}
				if (patientPortion != selColumnsDlg.showPatPortion)
				{
					retVal = false;
				}
				if (primaryIns != selColumnsDlg.showPrimaryIns)
				{
					retVal = false;
				}
				if (secondaryIns != selColumnsDlg.showSecondaryIns)
				{
					retVal = false;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Walks the committed columns, looks each one up in the dialog's metadata by data column
		/// name, and returns false at the first difference in ColumnState or OriginX. If the
		/// columns all match, the seven status flags decide. For example, hiding Surface, or moving
		/// Amount to a new origin, returns false and leads to AppendModified.
		/// </summary>
		private bool CompareSelectProgNotesOptionsDlg(ref DUGMetaData selProgNotesOpt, ref SelectProgNotesOptionsDlg selProgNotesOptDlg, ref StatusFilters filters)
		{
			bool retVal = true;
			foreach (DUGMetaDataElement el in _progNotesMetaData)
			{
				DUGMetaDataElement newEl = _selectProgNotesDetailsDlg.MetaData.GetElementByColumnName(el.DataColumnName);
				if (!el.ColumnState.Equals(newEl.ColumnState))
				{
					retVal = false;
					break;
				}
				if (el.OriginX != newEl.OriginX)
				{
					retVal = false;
					break;
				}
			}
			if (retVal)
			{
				if (!filters.compareElements(ref _selectProgNotesDetailsDlg))
				{
					retVal = false;
				}
			}
			return retVal;
		}

		/// <summary>
		/// A cleared editor (null Value) gets its last valid date back when focus leaves; otherwise
		/// the current date becomes the new fallback.
		/// </summary>
		private void DateTimeFrom_Leave(object sender, System.EventArgs e)
		{
			if (dateTimeFrom.Value == null)
			{
				dateTimeFrom.DateTime = _LastValidFromDate;
			}
			else
			{
				_LastValidFromDate = this.dateTimeFrom.DateTime;
			}
		}

		private void DateTimeTo_Leave(object sender, System.EventArgs e)
		{
			if (dateTimeTo.Value == null)
			{
				dateTimeTo.DateTime = _LastValidToDate;
			}
			else
			{
				_LastValidToDate = this.dateTimeTo.DateTime;
			}
		}

		/// <summary>
		/// Only when the voice provider reports it is initialized does a PrintPatientChartVoice
		/// receive the provider and this form and get hooked to the activate, deactivate, close and
		/// combo drop-down events; otherwise no voice handlers are attached.
		/// </summary>
		private void InitializeVoice ()
		{
			BRIVINO.Interfaces.Voice.IVoiceProvider vp = VoiceDynLoad.vp;

			if (vp.VoiceIsInitialized ())
			{
				PrintPatientChartVoice pVoice = new PrintPatientChartVoice ();
				pVoice.InjectVoiceSend (vp);
				pVoice.InjectPrintPatientChartForm (this);

				this.Activated += new EventHandler (pVoice.SendVocab);
				this.Deactivate += new EventHandler (pVoice.UnloadVocab);
				this.Closed += new EventHandler (pVoice.Closed);
				this.comboSelectOptions.DropDown += new EventHandler (pVoice.comboSelectOptions_DropDown);
				this.comboSelectOptions.DropDownClosed += new EventHandler (pVoice.comboSelectOptions_DropDownClosed);
			}
		}

		private void CheckBoxHidePatSSN_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		private void CheckBoxHidePatChartNum_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		private void CheckBoxHidePatBirthdate_CheckedChanged(object sender, System.EventArgs e)
		{
			AppendModified();
		}

		/// <summary>
		/// The base form reads options through this override, and they always come from
		/// GetPrintOptionsFromForm.
		/// </summary>
		protected override void GetThemeFromDialog (ref ITheme theme)
		{
			theme = GetPrintOptionsFromForm ();
		}

		/// <summary>
		/// The cast requires every theme passed in to be an XMLPatientChartOptions.
		/// </summary>
		protected override void ApplyThemeToDialog (ITheme theme)
		{
			ApplyPrintOptions ((XMLPatientChartOptions) theme);
		}
	}
}
