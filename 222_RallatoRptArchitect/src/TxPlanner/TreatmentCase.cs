/*
 * A modal dialog that collects the print options for a treatment case report and keeps named
 * option sets for them. On Load the settings engine applies the user setting file through
 * ApplySavedSettings, which restores the named sets into comboPrintOptions and pushes the last
 * "Current" set into the controls; on Closed the engine writes both back through GetSaveSettings.
 * Options move between the controls and a TxCasePrintOptions object in two directions:
 * ApplyPrintOptions copies an object into the controls, and GetPrintOptionsFromForm copies the
 * controls into a new object. Most user edits reach EventSomethingChanged, which marks the set
 * name as modified unless _dialogSettingsAreChanging shows that ApplyPrintOptions is the one
 * changing the controls. Callers read the chosen values through the public read-only properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using Rallato.POAssist;
using Rallato.Common;
using Rallato.PORep;
using Rallato.Shared.Forms.SelectFeeSchedule;
using Rallato.Shared.Settings.Chart;
using Rallato.SettingsEngine;

namespace Rallato.RptArchitect.TxPlanner
{
  public class TreatmentCase : System.Windows.Forms.Form, ISettingEngineAware
  {
    /// <summary>
    /// Options last committed with OK or loaded as "Current". GetSaveSettings stamps this object
    /// with the combo text and saves it. ApplySavedSettings can replace it with null, and saving
    /// then skips it.
    /// </summary>
    private TxCasePrintOptions _previousSettingsClass = new TxCasePrintOptions();
    /// <summary>
    /// Fee schedule picker, created in the constructor and reused. Its selection backs
    /// FeeScheduleNum and FeeScheduleName.
    /// </summary>
    private SelectFeeScheduleForm _feeScheduleDlg;
    /// <summary>
    /// Name cached when the picker closes with OK. FeeScheduleName falls back to it when the picker
    /// has no selection.
    /// </summary>
    private string _feeScheduleName;
    private SelectTxColumnsDlg _columnsDlg;
    /// <summary>
    /// Current column layout. It is deep-cloned on its way into and out of saved option sets, so a
    /// stored set does not share an instance with the dialog.
    /// </summary>
    private DUGMetaData _columnMetaData;
    /// <summary>
    /// True only while ApplyPrintOptions writes into the controls. The CheckedChanged handlers fire
    /// during that time but must not append the "(Modified)" marker.
    /// </summary>
    private bool _dialogSettingsAreChanging;
    private bool _showSnapshots;
    private TxCaseAppearanceOptions _appearanceOptions;

    /// <summary>
    /// Named option sets listed in comboPrintOptions and saved under "Themes".
    /// SaveCurrentOptionsForm may replace this collection because it receives it by ref.
    /// </summary>
    private SaveOptionsCollection _printOptionsCollection = new SaveOptionsCollection();

    /// <summary>
    /// These appearance values have no controls on this form. They change only through the
    /// appearance dialog or through ApplyPrintOptions.
    /// </summary>
    EToothSets _teethStyle;
    double _topMargin;
    double _bottomMargin;
    bool _useTopBanner;
    bool _useBottomBanner;
    bool _useColorHeaders;
    private UltraLabel ultraLabel1;
    private System.Windows.Forms.ComboBox comboPrintOptions;
    private UltraGroupBox ultraGroupBox1;
    private UltraCheckEditor checkBoxFinanceStatus;
    private UltraCheckEditor checkBoxPatBalance;
    private UltraCheckEditor checkBoxFamilyBalance;
    private UltraCheckEditor checkBoxPatEducation;
    private UltraGroupBox ultraGroupBox2;
    private UltraCheckEditor checkBoxHideSSN;
    private UltraCheckEditor checkBoxHideChartNum;
    private UltraCheckEditor checkBoxHideBirthday;
    private UltraGroupBox ultraGroupBox3;
    private UltraCheckEditor checkBoxSubtotals;
    private UltraCheckEditor checkBoxExcludeCompletedProcs;
    private UltraCheckEditor checkBoxCompareToFee;
    private UltraButton buttonSelectFeeSchedule;
    private UltraTextEditor editFeeSchedule;
    private UltraButton buttonSelectColumns;
    private UltraButton buttonOK;
    private UltraButton buttonCancel;
    private UltraCheckEditor checkBoxPrintPreview;
    private UltraButton buttonSaveOptions;
    private UltraCheckEditor checkBoxTxCaseNote;
    private System.Windows.Forms.ComboBox comboSelectPrinter;
    private UltraLabel ultraLabel2;
    private UltraCheckEditor checkBoxSignedConsent;
    private UltraCheckEditor checkBoxSnapshots;
    private UltraCheckEditor checkBoxFriendlyDescription;
    private UltraCheckEditor CheckBoxMaximums;
    private UltraButton btnAppearanceOptions;
    private UltraCheckEditor checkBoxHideFamBenefits;
    private UltraCheckEditor checkBoxIncludeProcNotes;
    private UltraCheckEditor checkBoxHideInsBenefits;
    private UltraCheckEditor checkBoxHideInsEstimates;
    private System.ComponentModel.Container components = null;

    public TreatmentCase(bool showSnapshots)
    {
      this.InitializeComponent();

      //  The 'HIDE SSN' check-box label needs to change, to reflect 
      //  SIN or Vet ID for other Countries--
      switch (RallatoSysCache.Practice.BusinessRegion)
      {
        // Regions without a case keep the designer's SSN label.
        case EBusinessRuleRegion.USA:  //  no change from default.
          break;

        case EBusinessRuleRegion.CA:
          this.checkBoxHideSSN.Text = "&Hide Patient SIN";
          break;

        case EBusinessRuleRegion.UK:
          this.checkBoxHideSSN.Text = "&Hide Patient Vet";
          break;
      }


      // The fee schedule controls start disabled. checkBoxCompareToFee_CheckedChanged enables them
      // whenever that box is checked.
      this._feeScheduleDlg = new SelectFeeScheduleForm();
      this.buttonSelectFeeSchedule.Enabled = false;
      this.editFeeSchedule.Enabled = false;

      this._columnsDlg = new SelectTxColumnsDlg(false, true);
      // The column dialog's initial layout becomes the default until a saved set or the column
      // dialog supplies another.
      this._columnMetaData = this._columnsDlg.MetaData;

      this.FillSelectPrinterCombo();
      this._dialogSettingsAreChanging = false;

      this._showSnapshots = showSnapshots;
      // A hidden snapshot box still holds a value. The designer checks it by default, and
      // ShowSnapshots and the saved options both read it.
      this.checkBoxSnapshots.Visible = this._showSnapshots;

      this._appearanceOptions = new TxCaseAppearanceOptions();
      // Defaults used until a saved set or the appearance dialog replaces them.
      this._teethStyle = EToothSets.Universal;
      this._topMargin = 0;
      this._bottomMargin = 0;
      this._useTopBanner = false;
      this._useBottomBanner = false;
      this._useColorHeaders = false;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The event wiring here decides which edits mark the set as modified. Hide Insurance
    /// Estimates, Hide Dental Insurance Benefits, Hide Family Insurance Benefits, Signed Consent,
    /// Snapshots, Include Procedure Notes and Maximums have no CheckedChanged handler, so toggling
    /// them leaves the name unchanged. comboPrintOptions is sorted, so its item indices follow text
    /// order, not collection order.
    /// </summary>
    private void InitializeComponent()
    {
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this.comboPrintOptions = new System.Windows.Forms.ComboBox();
      this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
      this.checkBoxHideInsEstimates = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxHideInsBenefits = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxHideFamBenefits = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.btnAppearanceOptions = new Infragistics.Win.Misc.UltraButton();
      this.checkBoxSnapshots = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxSignedConsent = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxPatEducation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxTxCaseNote = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxFamilyBalance = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxPatBalance = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxFinanceStatus = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
      this.checkBoxHideBirthday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxHideChartNum = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxHideSSN = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
      this.checkBoxIncludeProcNotes = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.CheckBoxMaximums = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.buttonSelectColumns = new Infragistics.Win.Misc.UltraButton();
      this.editFeeSchedule = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.buttonSelectFeeSchedule = new Infragistics.Win.Misc.UltraButton();
      this.checkBoxCompareToFee = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxExcludeCompletedProcs = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxFriendlyDescription = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.checkBoxSubtotals = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.buttonOK = new Infragistics.Win.Misc.UltraButton();
      this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
      this.checkBoxPrintPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.buttonSaveOptions = new Infragistics.Win.Misc.UltraButton();
      this.comboSelectPrinter = new System.Windows.Forms.ComboBox();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
      this.ultraGroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
      this.ultraGroupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
      this.ultraGroupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.editFeeSchedule)).BeginInit();
      this.SuspendLayout();
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.Location = new System.Drawing.Point(8, 8);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(120, 16);
      this.ultraLabel1.TabIndex = 0;
      this.ultraLabel1.Text = "Select Report Options";
      // 
      // comboPrintOptions
      // 
      this.comboPrintOptions.Location = new System.Drawing.Point(8, 32);
      this.comboPrintOptions.Name = "comboPrintOptions";
      this.comboPrintOptions.Size = new System.Drawing.Size(216, 21);
      this.comboPrintOptions.Sorted = true;
      this.comboPrintOptions.TabIndex = 1;
      this.comboPrintOptions.Text = "Default";
      this.comboPrintOptions.SelectedIndexChanged += new System.EventHandler(this.comboPrintOptions_SelectedIndexChanged);
      // 
      // ultraGroupBox1
      // 
      this.ultraGroupBox1.Controls.Add(this.checkBoxHideInsEstimates);
      this.ultraGroupBox1.Controls.Add(this.checkBoxHideInsBenefits);
      this.ultraGroupBox1.Controls.Add(this.checkBoxHideFamBenefits);
      this.ultraGroupBox1.Controls.Add(this.btnAppearanceOptions);
      this.ultraGroupBox1.Controls.Add(this.checkBoxSnapshots);
      this.ultraGroupBox1.Controls.Add(this.checkBoxSignedConsent);
      this.ultraGroupBox1.Controls.Add(this.checkBoxPatEducation);
      this.ultraGroupBox1.Controls.Add(this.checkBoxTxCaseNote);
      this.ultraGroupBox1.Controls.Add(this.checkBoxFamilyBalance);
      this.ultraGroupBox1.Controls.Add(this.checkBoxPatBalance);
      this.ultraGroupBox1.Controls.Add(this.checkBoxFinanceStatus);
      this.ultraGroupBox1.Location = new System.Drawing.Point(8, 64);
      this.ultraGroupBox1.Name = "ultraGroupBox1";
      this.ultraGroupBox1.Size = new System.Drawing.Size(216, 296);
      this.ultraGroupBox1.SupportThemes = false;
      this.ultraGroupBox1.TabIndex = 2;
      this.ultraGroupBox1.Text = "Print:";
      // 
      // checkBoxHideInsEstimates
      // 
      this.checkBoxHideInsEstimates.Location = new System.Drawing.Point(16, 120);
      this.checkBoxHideInsEstimates.Name = "checkBoxHideInsEstimates";
      this.checkBoxHideInsEstimates.Size = new System.Drawing.Size(184, 20);
      this.checkBoxHideInsEstimates.TabIndex = 4;
      this.checkBoxHideInsEstimates.Text = "Hide Insurance Estimates";
      // 
      // checkBoxHideInsBenefits
      // 
      this.checkBoxHideInsBenefits.Location = new System.Drawing.Point(16, 96);
      this.checkBoxHideInsBenefits.Name = "checkBoxHideInsBenefits";
      this.checkBoxHideInsBenefits.Size = new System.Drawing.Size(184, 20);
      this.checkBoxHideInsBenefits.TabIndex = 3;
      this.checkBoxHideInsBenefits.Text = "Hide Dental Insurance Benefits";
      // 
      // checkBoxHideFamBenefits
      // 
      this.checkBoxHideFamBenefits.Location = new System.Drawing.Point(16, 144);
      this.checkBoxHideFamBenefits.Name = "checkBoxHideFamBenefits";
      this.checkBoxHideFamBenefits.Size = new System.Drawing.Size(184, 20);
      this.checkBoxHideFamBenefits.TabIndex = 5;
      this.checkBoxHideFamBenefits.Text = "Hide Famil&y Insurance Benefits";
      this.checkBoxHideFamBenefits.UseMnemonics = true;
      // 
      // btnAppearanceOptions
      // 
      this.btnAppearanceOptions.Location = new System.Drawing.Point(16, 240);
      this.btnAppearanceOptions.Name = "btnAppearanceOptions";
      this.btnAppearanceOptions.Size = new System.Drawing.Size(120, 23);
      this.btnAppearanceOptions.TabIndex = 9;
      this.btnAppearanceOptions.Text = "Appearance &Options";
      this.btnAppearanceOptions.Click += new System.EventHandler(this.btnAppearanceOptions_Click);
      // 
      // checkBoxSnapshots
      // 
      this.checkBoxSnapshots.Checked = true;
      this.checkBoxSnapshots.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxSnapshots.Location = new System.Drawing.Point(16, 272);
      this.checkBoxSnapshots.Name = "checkBoxSnapshots";
      this.checkBoxSnapshots.Size = new System.Drawing.Size(168, 20);
      this.checkBoxSnapshots.TabIndex = 10;
      this.checkBoxSnapshots.Text = "P&resenter Snapshots";
      this.checkBoxSnapshots.UseMnemonics = true;
      this.checkBoxSnapshots.Visible = false;
      // 
      // checkBoxSignedConsent
      // 
      this.checkBoxSignedConsent.Location = new System.Drawing.Point(16, 216);
      this.checkBoxSignedConsent.Name = "checkBoxSignedConsent";
      this.checkBoxSignedConsent.Size = new System.Drawing.Size(144, 20);
      this.checkBoxSignedConsent.TabIndex = 8;
      this.checkBoxSignedConsent.Text = "Signed &Consent Forms";
      this.checkBoxSignedConsent.UseMnemonics = true;
      // 
      // checkBoxPatEducation
      // 
      this.checkBoxPatEducation.Location = new System.Drawing.Point(16, 192);
      this.checkBoxPatEducation.Name = "checkBoxPatEducation";
      this.checkBoxPatEducation.TabIndex = 7;
      this.checkBoxPatEducation.Text = "Patient &Education";
      this.checkBoxPatEducation.UseMnemonics = true;
      this.checkBoxPatEducation.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // checkBoxTxCaseNote
      // 
      this.checkBoxTxCaseNote.Location = new System.Drawing.Point(16, 168);
      this.checkBoxTxCaseNote.Name = "checkBoxTxCaseNote";
      this.checkBoxTxCaseNote.Size = new System.Drawing.Size(144, 20);
      this.checkBoxTxCaseNote.TabIndex = 6;
      this.checkBoxTxCaseNote.Text = "&Treatment Case Note";
      this.checkBoxTxCaseNote.UseMnemonics = true;
      this.checkBoxTxCaseNote.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // checkBoxFamilyBalance
      // 
      this.checkBoxFamilyBalance.Location = new System.Drawing.Point(16, 72);
      this.checkBoxFamilyBalance.Name = "checkBoxFamilyBalance";
      this.checkBoxFamilyBalance.TabIndex = 2;
      this.checkBoxFamilyBalance.Text = "F&amily Balance";
      this.checkBoxFamilyBalance.UseMnemonics = true;
      this.checkBoxFamilyBalance.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // checkBoxPatBalance
      // 
      this.checkBoxPatBalance.Location = new System.Drawing.Point(16, 48);
      this.checkBoxPatBalance.Name = "checkBoxPatBalance";
      this.checkBoxPatBalance.TabIndex = 1;
      this.checkBoxPatBalance.Text = "&Patient Balance";
      this.checkBoxPatBalance.UseMnemonics = true;
      this.checkBoxPatBalance.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // checkBoxFinanceStatus
      // 
      this.checkBoxFinanceStatus.Location = new System.Drawing.Point(16, 24);
      this.checkBoxFinanceStatus.Name = "checkBoxFinanceStatus";
      this.checkBoxFinanceStatus.TabIndex = 0;
      this.checkBoxFinanceStatus.Text = "&Finance Status";
      this.checkBoxFinanceStatus.UseMnemonics = true;
      this.checkBoxFinanceStatus.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // ultraGroupBox2
      // 
      this.ultraGroupBox2.Controls.Add(this.checkBoxHideBirthday);
      this.ultraGroupBox2.Controls.Add(this.checkBoxHideChartNum);
      this.ultraGroupBox2.Controls.Add(this.checkBoxHideSSN);
      this.ultraGroupBox2.Location = new System.Drawing.Point(8, 368);
      this.ultraGroupBox2.Name = "ultraGroupBox2";
      this.ultraGroupBox2.Size = new System.Drawing.Size(504, 56);
      this.ultraGroupBox2.SupportThemes = false;
      this.ultraGroupBox2.TabIndex = 3;
      this.ultraGroupBox2.Text = "Patient Privacy";
      // 
      // checkBoxHideBirthday
      // 
      this.checkBoxHideBirthday.Location = new System.Drawing.Point(344, 24);
      this.checkBoxHideBirthday.Name = "checkBoxHideBirthday";
      this.checkBoxHideBirthday.Size = new System.Drawing.Size(144, 20);
      this.checkBoxHideBirthday.TabIndex = 2;
      this.checkBoxHideBirthday.Text = "Hide Patient &Birthdate";
      this.checkBoxHideBirthday.UseMnemonics = true;
      this.checkBoxHideBirthday.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // checkBoxHideChartNum
      // 
      this.checkBoxHideChartNum.Location = new System.Drawing.Point(160, 24);
      this.checkBoxHideChartNum.Name = "checkBoxHideChartNum";
      this.checkBoxHideChartNum.Size = new System.Drawing.Size(160, 20);
      this.checkBoxHideChartNum.TabIndex = 1;
      this.checkBoxHideChartNum.Text = "Hide Patient Chart &Number";
      this.checkBoxHideChartNum.UseMnemonics = true;
      this.checkBoxHideChartNum.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // checkBoxHideSSN
      // 
      this.checkBoxHideSSN.Location = new System.Drawing.Point(16, 24);
      this.checkBoxHideSSN.Name = "checkBoxHideSSN";
      this.checkBoxHideSSN.TabIndex = 0;
      this.checkBoxHideSSN.Text = "&Hide Patient SSN";
      this.checkBoxHideSSN.UseMnemonics = true;
      this.checkBoxHideSSN.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // ultraGroupBox3
      // 
      this.ultraGroupBox3.Controls.Add(this.checkBoxIncludeProcNotes);
      this.ultraGroupBox3.Controls.Add(this.CheckBoxMaximums);
      this.ultraGroupBox3.Controls.Add(this.buttonSelectColumns);
      this.ultraGroupBox3.Controls.Add(this.editFeeSchedule);
      this.ultraGroupBox3.Controls.Add(this.buttonSelectFeeSchedule);
      this.ultraGroupBox3.Controls.Add(this.checkBoxCompareToFee);
      this.ultraGroupBox3.Controls.Add(this.checkBoxExcludeCompletedProcs);
      this.ultraGroupBox3.Controls.Add(this.checkBoxFriendlyDescription);
      this.ultraGroupBox3.Controls.Add(this.checkBoxSubtotals);
      this.ultraGroupBox3.Location = new System.Drawing.Point(240, 64);
      this.ultraGroupBox3.Name = "ultraGroupBox3";
      this.ultraGroupBox3.Size = new System.Drawing.Size(272, 296);
      this.ultraGroupBox3.SupportThemes = false;
      this.ultraGroupBox3.TabIndex = 6;
      this.ultraGroupBox3.Text = "Case Procedure Options";
      // 
      // checkBoxIncludeProcNotes
      // 
      this.checkBoxIncludeProcNotes.Location = new System.Drawing.Point(16, 64);
      this.checkBoxIncludeProcNotes.Name = "checkBoxIncludeProcNotes";
      this.checkBoxIncludeProcNotes.Size = new System.Drawing.Size(176, 20);
      this.checkBoxIncludeProcNotes.TabIndex = 2;
      this.checkBoxIncludeProcNotes.Text = "Include Procedure Notes";
      // 
      // CheckBoxMaximums
      // 
      this.CheckBoxMaximums.Location = new System.Drawing.Point(16, 112);
      this.CheckBoxMaximums.Name = "CheckBoxMaximums";
      this.CheckBoxMaximums.Size = new System.Drawing.Size(248, 20);
      this.CheckBoxMaximums.TabIndex = 4;
      this.CheckBoxMaximums.Text = "Use &Dental Plan Maximums and Deductibles";
      this.CheckBoxMaximums.UseMnemonics = true;
      // 
      // buttonSelectColumns
      // 
      this.buttonSelectColumns.Location = new System.Drawing.Point(16, 192);
      this.buttonSelectColumns.Name = "buttonSelectColumns";
      this.buttonSelectColumns.Size = new System.Drawing.Size(120, 23);
      this.buttonSelectColumns.TabIndex = 8;
      this.buttonSelectColumns.Text = "Se&lect Columns...";
      this.buttonSelectColumns.Click += new System.EventHandler(this.buttonSelectColumns_Click);
      // 
      // editFeeSchedule
      // 
      this.editFeeSchedule.Location = new System.Drawing.Point(32, 160);
      this.editFeeSchedule.Name = "editFeeSchedule";
      this.editFeeSchedule.ReadOnly = true;
      this.editFeeSchedule.Size = new System.Drawing.Size(64, 21);
      this.editFeeSchedule.TabIndex = 6;
      this.editFeeSchedule.Text = "1:FEE1";
      // 
      // buttonSelectFeeSchedule
      // 
      this.buttonSelectFeeSchedule.Location = new System.Drawing.Point(104, 160);
      this.buttonSelectFeeSchedule.Name = "buttonSelectFeeSchedule";
      this.buttonSelectFeeSchedule.Size = new System.Drawing.Size(32, 23);
      this.buttonSelectFeeSchedule.TabIndex = 7;
      this.buttonSelectFeeSchedule.Text = ">...";
      this.buttonSelectFeeSchedule.Click += new System.EventHandler(this.buttonSelectFeeSchedule_Click);
      // 
      // checkBoxCompareToFee
      // 
      this.checkBoxCompareToFee.Location = new System.Drawing.Point(16, 136);
      this.checkBoxCompareToFee.Name = "checkBoxCompareToFee";
      this.checkBoxCompareToFee.Size = new System.Drawing.Size(168, 20);
      this.checkBoxCompareToFee.TabIndex = 5;
      this.checkBoxCompareToFee.Text = "Co&mpare to Fee schedule:";
      this.checkBoxCompareToFee.UseMnemonics = true;
      this.checkBoxCompareToFee.CheckedChanged += new System.EventHandler(this.checkBoxCompareToFee_CheckedChanged);
      // 
      // checkBoxExcludeCompletedProcs
      // 
      this.checkBoxExcludeCompletedProcs.Location = new System.Drawing.Point(16, 88);
      this.checkBoxExcludeCompletedProcs.Name = "checkBoxExcludeCompletedProcs";
      this.checkBoxExcludeCompletedProcs.Size = new System.Drawing.Size(192, 20);
      this.checkBoxExcludeCompletedProcs.TabIndex = 3;
      this.checkBoxExcludeCompletedProcs.Text = "E&xclude Completed Procedures";
      this.checkBoxExcludeCompletedProcs.UseMnemonics = true;
      this.checkBoxExcludeCompletedProcs.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // checkBoxFriendlyDescription
      // 
      this.checkBoxFriendlyDescription.Location = new System.Drawing.Point(16, 40);
      this.checkBoxFriendlyDescription.Name = "checkBoxFriendlyDescription";
      this.checkBoxFriendlyDescription.Size = new System.Drawing.Size(192, 20);
      this.checkBoxFriendlyDescription.TabIndex = 1;
      this.checkBoxFriendlyDescription.Text = "&Use Patient Friendly Descriptions";
      this.checkBoxFriendlyDescription.UseMnemonics = true;
      this.checkBoxFriendlyDescription.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // checkBoxSubtotals
      // 
      this.checkBoxSubtotals.Location = new System.Drawing.Point(16, 16);
      this.checkBoxSubtotals.Name = "checkBoxSubtotals";
      this.checkBoxSubtotals.Size = new System.Drawing.Size(144, 20);
      this.checkBoxSubtotals.TabIndex = 0;
      this.checkBoxSubtotals.Text = "Print &Subtotals by Visit";
      this.checkBoxSubtotals.UseMnemonics = true;
      this.checkBoxSubtotals.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // buttonOK
      // 
      this.buttonOK.Location = new System.Drawing.Point(344, 432);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.TabIndex = 9;
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(432, 432);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.TabIndex = 10;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // checkBoxPrintPreview
      // 
      this.checkBoxPrintPreview.Location = new System.Drawing.Point(208, 434);
      this.checkBoxPrintPreview.Name = "checkBoxPrintPreview";
      this.checkBoxPrintPreview.TabIndex = 8;
      this.checkBoxPrintPreview.Text = "Pr&int Preview";
      this.checkBoxPrintPreview.UseMnemonics = true;
      this.checkBoxPrintPreview.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // buttonSaveOptions
      // 
      this.buttonSaveOptions.Location = new System.Drawing.Point(24, 432);
      this.buttonSaveOptions.Name = "buttonSaveOptions";
      this.buttonSaveOptions.Size = new System.Drawing.Size(88, 23);
      this.buttonSaveOptions.TabIndex = 7;
      this.buttonSaveOptions.Text = "Sa&ve Options";
      this.buttonSaveOptions.Click += new System.EventHandler(this.buttonSaveOptions_Click);
      // 
      // comboSelectPrinter
      // 
      this.comboSelectPrinter.Location = new System.Drawing.Point(240, 32);
      this.comboSelectPrinter.Name = "comboSelectPrinter";
      this.comboSelectPrinter.Size = new System.Drawing.Size(248, 21);
      this.comboSelectPrinter.TabIndex = 5;
      this.comboSelectPrinter.Text = "<Default Printer>";
      this.comboSelectPrinter.SelectedIndexChanged += new System.EventHandler(this.EventSomethingChanged);
      // 
      // ultraLabel2
      // 
      this.ultraLabel2.Location = new System.Drawing.Point(240, 8);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(216, 16);
      this.ultraLabel2.TabIndex = 4;
      this.ultraLabel2.Text = "Select Printer";
      // 
      // TreatmentCase
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(522, 464);
      this.ControlBox = false;
      this.Controls.Add(this.ultraLabel2);
      this.Controls.Add(this.comboSelectPrinter);
      this.Controls.Add(this.buttonSaveOptions);
      this.Controls.Add(this.checkBoxPrintPreview);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.ultraGroupBox3);
      this.Controls.Add(this.ultraGroupBox2);
      this.Controls.Add(this.ultraGroupBox1);
      this.Controls.Add(this.comboPrintOptions);
      this.Controls.Add(this.ultraLabel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TreatmentCase";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Print Treatment Case";
      this.Load += new System.EventHandler(this.TreatmentCase_Load);
      this.Closed += new System.EventHandler(this.TreatmentCase_Closed);
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
      this.ultraGroupBox1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
      this.ultraGroupBox2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
      this.ultraGroupBox3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.editFeeSchedule)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Each getter reads its control at the moment it is called, so the values reflect the dialog
    /// as the user left it.
    /// </summary>
    public bool ExcludeCompletedProcs
    {
      get { return checkBoxExcludeCompletedProcs.Checked; }
    }

    /// <summary>
    /// The value comes from the picker's selected index, not from editFeeSchedule. Restoring a
    /// saved set changes only the text box, so this value keeps showing the picker's own state.
    /// </summary>
    public int FeeScheduleNum
    {
      get { return this._feeScheduleDlg.SelectedItemIndex; }
    }

    /// <summary>
    /// With a picker selection, that selection is cached and returned. Without one, the last cached
    /// name is returned, or null if nothing was ever chosen.
    /// </summary>
    public string FeeScheduleName
    {
      get
      {
        if (this._feeScheduleDlg.SelectedItem != null)
        {
          this._feeScheduleName = this._feeScheduleDlg.SelectedItem;
        }
        return this._feeScheduleName;
      }
    }

    public bool PrintPreview
    {
      get { return checkBoxPrintPreview.Checked; }
    }

    /// <summary>
    /// This returns the combo text, which can be the localized default-printer entry instead of an
    /// installed printer's name.
    /// </summary>
    public string PrinterName
    {
      get { return this.comboSelectPrinter.Text; }
    }

    public bool ShowFinanceStatus
    {
      get { return this.checkBoxFinanceStatus.Checked; }
    }

    public bool ShowPatBalance
    {
      get { return this.checkBoxPatBalance.Checked; }
    }

    public bool ShowFamilyBalance
    {
      get { return this.checkBoxFamilyBalance.Checked; }
    }

    public bool ShowTxCaseNote
    {
      get { return this.checkBoxTxCaseNote.Checked; }
    }

    public bool ShowPatEducation
    {
      get { return this.checkBoxPatEducation.Checked; }
    }

    public bool ShowSignedConsent
    {
      get { return this.checkBoxSignedConsent.Checked; }
    }

    public bool ShowSnapshots
    {
      get { return this.checkBoxSnapshots.Checked; }
    }

    public bool PrintSubtotals
    {
      get { return this.checkBoxSubtotals.Checked; }
    }

    public bool UseFriendlyDescription
    {
      get { return this.checkBoxFriendlyDescription.Checked; }
    }

    public bool UseDentalPlanMaximums
    {
      get { return CheckBoxMaximums.Checked; }
    }

    public bool CompareToFee
    {
      get { return this.checkBoxCompareToFee.Checked; }
    }

    /// <summary>
    /// Each Show value inverts its Hide box. For example, checking "Hide Patient SSN" makes ShowSSN
    /// false.
    /// </summary>
    public bool ShowSSN
    {
      get { return !this.checkBoxHideSSN.Checked; }
    }

    public bool ShowChartNum
    {
      get { return !this.checkBoxHideChartNum.Checked; }
    }

    public bool ShowBirthday
    {
      get { return !this.checkBoxHideBirthday.Checked; }
    }

    public DUGMetaData ColumnMetaData
    {
      get { return this._columnMetaData; }
    }

    /// <summary>
    /// The appearance properties return fields, not controls.
    /// </summary>
    public EToothSets TeethStyle
    {
      get { return _teethStyle; }
    }

    public double TopMargin
    {
      get { return _topMargin; }
    }

    public double BottomMargin
    {
      get { return _bottomMargin; }
    }

    public bool UseTopBanner
    {
      get { return _useTopBanner; }
    }

    public bool UseBottomBanner
    {
      get { return _useBottomBanner; }
    }

    public bool UseColorHeaders
    {
      get { return _useColorHeaders; }
    }

    public bool HideFamBenefits
    {
      get { return this.checkBoxHideFamBenefits.Checked; }
    }

    public bool IncludeProcNotes
    {
      get { return this.checkBoxIncludeProcNotes.Checked; }
    }

    public bool HideInsEstimates
    {
      get { return this.checkBoxHideInsEstimates.Checked; }
    }

    public bool HideInsBenefits
    {
      get { return this.checkBoxHideInsBenefits.Checked; }
    }

    private void buttonSelectFeeSchedule_Click(object sender, System.EventArgs e)
    {
      if (this._feeScheduleDlg == null)
      {
        this._feeScheduleDlg = new SelectFeeScheduleForm();
      }
      // Only OK changes the cached name and the text box. editFeeSchedule has no change handler,
      // so a new schedule does not mark the set as modified.
      this._feeScheduleDlg.ShowDialog();
      if (this._feeScheduleDlg.DialogResult == DialogResult.OK)
      {
        this._feeScheduleName = this._feeScheduleDlg.SelectedItem;
        this.editFeeSchedule.Text = this._feeScheduleDlg.SelectedItemString;
      }
    }

    private void buttonOK_Click(object sender, System.EventArgs e)
    {
      // The options are captured before Close because Closed triggers the settings save, which
      // writes this object as "Current". Cancel leaves the previous object in place.
      this._previousSettingsClass = this.GetPrintOptionsFromForm();
      DialogResult = DialogResult.OK;
      Close();
    }

    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void checkBoxCompareToFee_CheckedChanged(object sender, System.EventArgs e)
    {
      // The modified marker is raised first, then the fee controls are enabled to match. While
      // ApplyPrintOptions runs, the marker is suppressed but the enabling still follows the box.
      EventSomethingChanged(sender, e);
      this.buttonSelectFeeSchedule.Enabled = checkBoxCompareToFee.Checked;
      this.editFeeSchedule.Enabled = checkBoxCompareToFee.Checked;
    }

    #region ISettingEngineAware Members

    public SettingsArray GetSaveSettings()
    {
      SettingsArray returnMe = new SettingsArray();
      
      if (this._printOptionsCollection != null)
      {
        // Each named set is written under "Themes", and the working set under "Current".
        returnMe.AddItemAsXMLEngineNode("Themes", this._printOptionsCollection, false);
      }

      if (_previousSettingsClass != null)
      {
        // The title takes the combo text as it is, including any "(Modified)" suffix, so that text
        // comes back in the combo on the next load.
        _previousSettingsClass.Title = comboPrintOptions.Text;
        returnMe.AddItem("Current", this._previousSettingsClass, false);
      }

      return returnMe;
    }

    /// <summary>
    /// The settings engine calls this during TreatmentCase_Load. A missing "Themes" item becomes an
    /// empty collection, so PopulateListBox always gets a non-null source.
    /// </summary>
    public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
    {
      this._printOptionsCollection = settings.GetItem<SaveOptionsCollection>("Themes");
      if (this._printOptionsCollection == null)
      {
        this._printOptionsCollection = new SaveOptionsCollection();
      }

      this._previousSettingsClass = settings.GetItem<TxCasePrintOptions>("Current");
      if (this._previousSettingsClass != null)
      {
        this.ApplyPrintOptions(this._previousSettingsClass);
        this.comboPrintOptions.Text = this._previousSettingsClass.Title;
      }

      this.PopulateListBox(this._printOptionsCollection);
    }

    #endregion

    private void buttonSaveOptions_Click(object sender, System.EventArgs e)
    {
      ECaseOptionReturnValue result;
      TxCasePrintOptions newOptions = GetPrintOptionsFromForm();
      newOptions.Title = this.comboPrintOptions.Text;

      // The options are built from the controls and titled with the current combo text, then
      // handed to the save dialog together with the combo's sorted index.
      result = SaveCurrentOptionsForm.Launch(ref _printOptionsCollection, newOptions, comboPrintOptions.SelectedIndex, comboPrintOptions.Text);
      if (result == ECaseOptionReturnValue.OK || result == ECaseOptionReturnValue.SelectOKButton)
      {
        // The combo is rebuilt and the saved set is reselected by matching its exact title against
        // the item text.
        this.PopulateListBox(_printOptionsCollection);

        //fetch newly added option
        int stringToSelect = comboPrintOptions.FindStringExact(newOptions.Title);
        // FindStringExact returns -1 when no item matches, and the selection is then left alone.
        // Setting SelectedIndex raises SelectedIndexChanged, which reapplies the stored set to the
        // controls.
        if (stringToSelect >= 0)
        {
          comboPrintOptions.SelectedIndex = stringToSelect;
          comboPrintOptions.Text = newOptions.Title;
        }

        if (result == ECaseOptionReturnValue.SelectOKButton)
        {
          // The SelectOKButton result moves focus to OK.
          buttonOK.Focus();
        }
      }

    }

    /// <summary>
    /// Items are cleared first so that repeated calls do not duplicate entries. Because the combo
    /// is sorted, the displayed order follows the item text.
    /// </summary>
    private void PopulateListBox(SaveOptionsCollection collection)
    {
      //fill combo
      comboPrintOptions.Items.Clear();
      foreach (TxCasePrintOptions option in collection)
      {
        comboPrintOptions.Items.Add(option);
      }
    }

    private void TreatmentCase_Load(object sender, System.EventArgs e)
    {
      //apply saved settingfiles after load so that that controls are in place
      SettingsEngine.ApplySettingFile(this, "TxCasePrintOptions", ESettingFileType.User, "");
    }

    /// <summary>
    /// Closed fires after both OK and Cancel, so the setting file is written either way. "Current"
    /// holds only what the last OK captured.
    /// </summary>
    private void TreatmentCase_Closed(object sender, System.EventArgs e)
    {
      //save saved options and current settings
      SettingsEngine.GenerateSettingFile(this, "TxCasePrintOptions", ESettingFileType.User, "");
    }

    private void comboPrintOptions_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // SelectedItem is null when typed text matches no item. Otherwise the item is a
      // TxCasePrintOptions, because PopulateListBox adds only those.
      if (this.comboPrintOptions.SelectedItem != null)
      {
        this.ApplyPrintOptions((TxCasePrintOptions)this.comboPrintOptions.SelectedItem);
      }
    }

    private void ApplyPrintOptions(TxCasePrintOptions applyMe)
    {
      // This is set for the whole copy so that the handlers wired to these controls do not append
      // "(Modified)".
      this._dialogSettingsAreChanging = true;

      this.checkBoxFinanceStatus.Checked = applyMe.FinanceStatus;
      this.checkBoxPatBalance.Checked = applyMe.PatBalance;
      this.checkBoxFamilyBalance.Checked = applyMe.FamilyBalance;
      this.checkBoxTxCaseNote.Checked = applyMe.TxCaseNote;
      this.checkBoxPatEducation.Checked = applyMe.PatEducation;
      this.checkBoxSignedConsent.Checked = applyMe.SignedConsent;
      this.checkBoxSnapshots.Checked = applyMe.Snapshots;

      this.checkBoxHideSSN.Checked = applyMe.HideSSN;
      this.checkBoxHideChartNum.Checked = applyMe.HideChartNum;
      this.checkBoxHideBirthday.Checked = applyMe.HideBirthday;

      this.checkBoxSubtotals.Checked = applyMe.Subtotals;
      this.checkBoxFriendlyDescription.Checked = applyMe.FriendlyDescription;
      this.checkBoxExcludeCompletedProcs.Checked = applyMe.ExcludeCompletedProcs;
      this.CheckBoxMaximums.Checked = applyMe.UseDentalPlanMaximums;
      this.checkBoxCompareToFee.Checked = applyMe.CompareToFee;
      // Only the displayed fee schedule text is restored. The picker's selection, which
      // FeeScheduleNum reads, stays as it was.
      this.editFeeSchedule.Text = applyMe.FeeSched;

      this._teethStyle = applyMe.TeethStyle;
      this._topMargin = applyMe.TopMargin;
      this._bottomMargin = applyMe.BottomMargin;
      this._useTopBanner = applyMe.UseTopBanner;
      this._useBottomBanner = applyMe.UseBottomBanner;
      this._useColorHeaders = applyMe.UseColorHeaders;

      this.checkBoxHideFamBenefits.Checked = applyMe.HideFamBenefits;
      this.checkBoxIncludeProcNotes.Checked = applyMe.IncludeProcNotes;
      this.checkBoxHideInsEstimates.Checked = applyMe.HideInsEstimates;
      this.checkBoxHideInsBenefits.Checked = applyMe.HideInsBenefits;

      // make sure the saved printer exists, else default
      if (comboSelectPrinter.FindStringExact(applyMe.PrinterName, 0) < 0)
      {
        // A printer that is not in the installed list falls back to the localized default entry.
        comboSelectPrinter.Text = StringManager.GetString("<Default Printer>");
      }
      else
      {
        this.comboSelectPrinter.Text = applyMe.PrinterName;
      }

      this.checkBoxPrintPreview.Checked = applyMe.PrintPreview;
      
      if (!(applyMe.columnMetaData == null))
      {
        // A cloned layout keeps later column edits from changing the stored set. A null layout
        // keeps the current one.
        this._columnMetaData = applyMe.columnMetaData.DeepClone();
      }

      this._dialogSettingsAreChanging = false;
    }

    private TxCasePrintOptions GetPrintOptionsFromForm()
    {
      // Each call builds a fresh object, so the result can be stored in a collection without later
      // edits reaching it.
      TxCasePrintOptions returnMe = new TxCasePrintOptions();
      returnMe.FinanceStatus = this.checkBoxFinanceStatus.Checked;
      returnMe.PatBalance = this.checkBoxPatBalance.Checked;
      returnMe.FamilyBalance = this.checkBoxFamilyBalance.Checked;
      returnMe.TxCaseNote = this.checkBoxTxCaseNote.Checked;
      returnMe.PatEducation = this.checkBoxPatEducation.Checked;
      returnMe.SignedConsent = this.checkBoxSignedConsent.Checked;
      returnMe.Snapshots = this.checkBoxSnapshots.Checked;
      returnMe.HideSSN = this.checkBoxHideSSN.Checked;
      returnMe.HideChartNum = this.checkBoxHideChartNum.Checked;
      returnMe.HideBirthday = this.checkBoxHideBirthday.Checked;
      returnMe.Subtotals = this.checkBoxSubtotals.Checked;
      returnMe.FriendlyDescription = this.checkBoxFriendlyDescription.Checked;
      returnMe.ExcludeCompletedProcs = this.checkBoxExcludeCompletedProcs.Checked;
      returnMe.UseDentalPlanMaximums = this.CheckBoxMaximums.Checked;
      returnMe.CompareToFee = this.checkBoxCompareToFee.Checked;
      returnMe.FeeSched = this.editFeeSchedule.Text;
      returnMe.PrinterName = this.comboSelectPrinter.Text;
      returnMe.PrintPreview = this.checkBoxPrintPreview.Checked;

      // Cloning the layout separates the captured options from later changes made through the
      // column dialog.
      returnMe.columnMetaData = this._columnMetaData.DeepClone();

      returnMe.TeethStyle = _teethStyle;
      returnMe.TopMargin = _topMargin;
      returnMe.BottomMargin = _bottomMargin;
      returnMe.UseTopBanner = _useTopBanner;
      returnMe.UseBottomBanner = _useBottomBanner;
      returnMe.UseColorHeaders = _useColorHeaders;
      returnMe.HideFamBenefits = this.checkBoxHideFamBenefits.Checked;
      returnMe.IncludeProcNotes = this.checkBoxIncludeProcNotes.Checked;
      returnMe.HideInsEstimates = this.checkBoxHideInsEstimates.Checked;
      returnMe.HideInsBenefits = this.checkBoxHideInsBenefits.Checked;

      return returnMe;
    }


    private void FillSelectPrinterCombo()
    {
      try
      {
        this.comboSelectPrinter.Items.Clear();
        // The first entry is the localized default-printer label, followed by each installed
        // printer in enumeration order.
        this.comboSelectPrinter.Items.Add(StringManager.GetString("<Default Printer>"));
        for (int i = 0; i < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; i++)
        {
          string printerName = System.Drawing.Printing.PrinterSettings.InstalledPrinters[i];
          this.comboSelectPrinter.Items.Add(printerName);
        }
      }
      catch (System.Exception ex)
      {
        // If enumeration fails, the exception text appears in a warning box, and entries already
        // added stay in the list.
        string message = ex.ToString();
        string title = "error";
        MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    private void buttonSelectColumns_Click(object sender, System.EventArgs e)
    {
      // The dialog starts from the current layout. The layout is replaced only on OK, so Cancel
      // keeps the existing columns.
      this._columnsDlg.MetaData = this._columnMetaData;
      this._columnsDlg.ShowDialog();
      if (this._columnsDlg.DialogResult == DialogResult.OK)
      {
        this._columnMetaData = this._columnsDlg.MetaData;
        // ok, this seem a bit round about doing things this way,
        // but, it will allow for external simulation of a change
        // easier in the future, since there is no control added
        // to the form.  
        EventSomethingChanged(sender, e);
      }
    }

    private void EventSomethingChanged(object sender, System.EventArgs e)
    {
      // Changes made while a set is being applied are ignored here, which keeps the combo title
      // unchanged.
      if (!this._dialogSettingsAreChanging)
      {
        this.appendOptionsName();
      }
    }

    private void appendOptionsName()
    {
      string orig = this.comboPrintOptions.Text;
      // The marker is appended at most once. For example, "Default" becomes "Default(Modified)",
      // and later changes find the marker and leave the text as it is.
      if (orig.IndexOf(StringManager.GetString("(Modified)")) < 0)
      {
        comboPrintOptions.Text = orig + StringManager.GetString("(Modified)");
      }
    }

    private void btnAppearanceOptions_Click(object sender, System.EventArgs e)
    {
      // The reused dialog is seeded from the fields each time, so it opens showing the current
      // values rather than those from its last use.
      this._appearanceOptions.TeethStyle = this._teethStyle;
      this._appearanceOptions.TopMargin = this._topMargin;
      this._appearanceOptions.BottomMargin = this._bottomMargin;
      this._appearanceOptions.UseTopBanner = _useTopBanner;
      this._appearanceOptions.UseBottomBanner = _useBottomBanner;
      this._appearanceOptions.UseColorHeaders = _useColorHeaders;

      // The values are copied back only on OK. This path does not call EventSomethingChanged, so
      // appearance edits do not mark the set as modified.
      if (this._appearanceOptions.ShowDialog() == DialogResult.OK)
      {
        this._teethStyle = this._appearanceOptions.TeethStyle;
        this._topMargin = this._appearanceOptions.TopMargin;
        this._bottomMargin = this._appearanceOptions.BottomMargin;
        this._useTopBanner = this._appearanceOptions.UseTopBanner;
        this._useBottomBanner = this._appearanceOptions.UseBottomBanner;
        this._useColorHeaders = this._appearanceOptions.UseColorHeaders;
      }
    }
  }
}
