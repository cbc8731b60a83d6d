/*
 * A modal dialog that edits the day sheet report settings held in a DaysheetManager and hands them
 * back as XML bytes, plus static helpers that turn a manager into saved report records. Launch
 * builds the form around the manager. The constructor seeds the relative date picker, and Load
 * then fills the controls either from a caret-delimited app setting or from the manager itself.
 * Both paths finish in SetReportOptions, which reloads the pay type lists and option flags from
 * app settings into the manager. On OK, GetTaskData copies the controls back into the same manager
 * and serializes it. CreateReports separately saves one record per checked report type, each
 * filled by FillReportDodaRec.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using Rallato.LegacyReports;
using Rallato.Common;
using Rallato.Common.RecurringTasks;
using System.Xml.Serialization;
using Rallato.Common.Progress;
using RallatoSharedLegacy = Rallato.Shared.Legacy;
using Rallato.Office.API.Managers;
using RallatoSharedNondb = Rallato.Shared.Nondb;
using RallatoPORep = Rallato.PORep;
using RallatoSharedForms = Rallato.Shared.Forms;
using Rallato.Shared.Forms.SelectFeeSchedule;
using RallatoPersistCommon = Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.Controls.Office.Forms
{
	/// <summary>
	/// Summary description for Daysheet.
	/// </summary>
	public class Daysheet : System.Windows.Forms.Form
  {
    #region Fields

    #region Private Fields

    /// <summary>
    /// The Days sheet manager, which manages the user input.
    /// </summary>
    private DaysheetManager _daysheetManager;

    /// <summary>
    /// The fee schedule selection dialog.
    /// </summary>
    private SelectFeeScheduleForm _feeScheduleDlg;

    #endregion

    #endregion Fields

    #region Methods

    #region Public Methods

    /// <summary>
    /// launches the form and returns the serialized task data
    /// </summary>
    /// <returns></returns>
    public static byte[] Launch(DaysheetManager daysheetManager)
    {
      //show form
      byte[] results = null;

      Daysheet form = new Daysheet(daysheetManager);
      // Only an OK close yields data; Cancel leaves results null, and a failed serialization also
      // returns null, so callers must handle null.
      if (form.ShowDialog() == DialogResult.OK)
      {
        // GetTaskData writes the UI state into the manager object the caller passed in, so the
        // caller's manager is changed as well as serialized.
        results = form.GetTaskData();
      }

      return results;
    }
    #endregion Public Methods

    #endregion Methods

    #region Construction and Finalization

    private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.GroupBox groupBoxDateRange;
    /// <summary>
    /// UpdateManagerSettings copies this picker's UnitValue and RelativeDateOffset back into the
    /// manager when OK is pressed.
    /// </summary>
    private Rallato.Controls.Core.DateRecurrance.DaysOffsetControl _relativeDateRangePicker;
    private System.Windows.Forms.RadioButton radioButtonEntryDate;
    private System.Windows.Forms.RadioButton radioButtonProcDate;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox checkBoxExtendedMTD;
    private System.Windows.Forms.CheckBox checkBoxMTDandYTDTotals;
    private System.Windows.Forms.Button buttonFeeSchedule;
    private System.Windows.Forms.TextBox textBoxFeeSchedule;
    private System.Windows.Forms.CheckBox checkBoxCompToFeeSched;
    private System.Windows.Forms.CheckBox checkBoxProviderTotals;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.CheckBox checkBoxDailyCollections;
    private System.Windows.Forms.CheckBox checkBoxDepositSlip;
    private System.Windows.Forms.CheckBox checkBoxAdjustmentOnly;
    private System.Windows.Forms.CheckBox checkBoxRecieptsOnly;
    private System.Windows.Forms.CheckBox checkBoxAlphabetical;
    private System.Windows.Forms.CheckBox checkBoxChronological;
    private System.Windows.Forms.GroupBox groupBox5;
    private Rallato.Controls.Core.Range.BillingTypesRangeControl ctrlSelectBillingType;
    /// <summary>
    /// Its ByRange flag decides whether From/To texts or the single SpecificEnityText are saved in
    /// UpdateManagerSettings.
    /// </summary>
    private Rallato.Controls.Core.Range.ProviderOrRangeControl _selectProviderRange;
    

    /// <summary>
    /// Initializes a new instance of the <see cref="Daysheet"/> class.
    /// </summary>
    /// <param name="DaysheetManager">The daysheet manager.</param>
		public Daysheet(DaysheetManager DaysheetManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
    
      // InitializeComponent must run first so the picker and provider control exist before the
      // manager's values are pushed into them.
      _daysheetManager = DaysheetManager;

      // The picker is always seeded from the manager, even on the default-settings path, because
      // that path skips the date fields at positions 1, 6 and 7.
      _relativeDateRangePicker.RelativeDateOffset = _daysheetManager.GetInternvalOffset();
      _relativeDateRangePicker.UnitValue = _daysheetManager.GetIntervalValue();

      //set up provider list
      _selectProviderRange.Filter = EUserFilter.PrimaryAndSecondary;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's component container is released here; the lazily created fee
			// schedule dialog is not part of it.
			if( disposing )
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
		/// Required method for Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.groupBoxDateRange = new System.Windows.Forms.GroupBox();
      this._relativeDateRangePicker = new Rallato.Controls.Core.DateRecurrance.DaysOffsetControl();
      this.radioButtonEntryDate = new System.Windows.Forms.RadioButton();
      this.radioButtonProcDate = new System.Windows.Forms.RadioButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.buttonFeeSchedule = new System.Windows.Forms.Button();
      this.textBoxFeeSchedule = new System.Windows.Forms.TextBox();
      this.checkBoxCompToFeeSched = new System.Windows.Forms.CheckBox();
      this.checkBoxProviderTotals = new System.Windows.Forms.CheckBox();
      this.checkBoxExtendedMTD = new System.Windows.Forms.CheckBox();
      this.checkBoxMTDandYTDTotals = new System.Windows.Forms.CheckBox();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.checkBoxDailyCollections = new System.Windows.Forms.CheckBox();
      this.checkBoxDepositSlip = new System.Windows.Forms.CheckBox();
      this.checkBoxAdjustmentOnly = new System.Windows.Forms.CheckBox();
      this.checkBoxRecieptsOnly = new System.Windows.Forms.CheckBox();
      this.checkBoxAlphabetical = new System.Windows.Forms.CheckBox();
      this.checkBoxChronological = new System.Windows.Forms.CheckBox();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.ctrlSelectBillingType = new Rallato.Controls.Core.Range.BillingTypesRangeControl();
      this._selectProviderRange = new Rallato.Controls.Core.Range.ProviderOrRangeControl();
      this.groupBoxDateRange.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Location = new System.Drawing.Point(233, 382);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 0;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.ButtonOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(314, 382);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
      // 
      // groupBoxDateRange
      // 
      this.groupBoxDateRange.Controls.Add(this._relativeDateRangePicker);
      this.groupBoxDateRange.Location = new System.Drawing.Point(12, 118);
      this.groupBoxDateRange.Name = "groupBoxDateRange";
      this.groupBoxDateRange.Size = new System.Drawing.Size(242, 81);
      this.groupBoxDateRange.TabIndex = 4;
      this.groupBoxDateRange.TabStop = false;
      this.groupBoxDateRange.Text = "Select Date Range";
      // 
      // _relativeDateRangePicker
      // 
      this._relativeDateRangePicker.Location = new System.Drawing.Point(3, 18);
      this._relativeDateRangePicker.MaxUnitValue = 100;
      this._relativeDateRangePicker.Name = "_relativeDateRangePicker";
      this._relativeDateRangePicker.RelativeDateOffset = Rallato.Common.RecurringTasks.ERelativeDateOffset.Undefined;
      this._relativeDateRangePicker.Size = new System.Drawing.Size(235, 51);
      this._relativeDateRangePicker.TabIndex = 8;
      // 
      // radioButtonEntryDate
      // 
      this.radioButtonEntryDate.AutoSize = true;
      this.radioButtonEntryDate.Location = new System.Drawing.Point(18, 19);
      this.radioButtonEntryDate.Name = "radioButtonEntryDate";
      this.radioButtonEntryDate.Size = new System.Drawing.Size(75, 17);
      this.radioButtonEntryDate.TabIndex = 27;
      this.radioButtonEntryDate.TabStop = true;
      this.radioButtonEntryDate.Text = "E&ntry Date";
      this.radioButtonEntryDate.UseVisualStyleBackColor = true;
      // 
      // radioButtonProcDate
      // 
      this.radioButtonProcDate.AutoSize = true;
      this.radioButtonProcDate.Location = new System.Drawing.Point(18, 45);
      this.radioButtonProcDate.Name = "radioButtonProcDate";
      this.radioButtonProcDate.Size = new System.Drawing.Size(100, 17);
      this.radioButtonProcDate.TabIndex = 28;
      this.radioButtonProcDate.TabStop = true;
      this.radioButtonProcDate.Text = "Pr&ocedure Date";
      this.radioButtonProcDate.UseVisualStyleBackColor = true;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.buttonFeeSchedule);
      this.groupBox1.Controls.Add(this.textBoxFeeSchedule);
      this.groupBox1.Controls.Add(this.checkBoxCompToFeeSched);
      this.groupBox1.Controls.Add(this.checkBoxProviderTotals);
      this.groupBox1.Controls.Add(this.checkBoxExtendedMTD);
      this.groupBox1.Controls.Add(this.checkBoxMTDandYTDTotals);
      this.groupBox1.Location = new System.Drawing.Point(13, 212);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(198, 160);
      this.groupBox1.TabIndex = 6;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Select Totals";
      // 
      // buttonFeeSchedule
      // 
      this.buttonFeeSchedule.Location = new System.Drawing.Point(148, 114);
      this.buttonFeeSchedule.Name = "buttonFeeSchedule";
      this.buttonFeeSchedule.Size = new System.Drawing.Size(32, 23);
      this.buttonFeeSchedule.TabIndex = 18;
      this.buttonFeeSchedule.Text = ">...";
      this.buttonFeeSchedule.UseVisualStyleBackColor = true;
      this.buttonFeeSchedule.Click += new System.EventHandler(this.buttonFeeSchedule_Click);
      // 
      // textBoxFeeSchedule
      // 
      this.textBoxFeeSchedule.Location = new System.Drawing.Point(52, 115);
      this.textBoxFeeSchedule.Name = "textBoxFeeSchedule";
      this.textBoxFeeSchedule.Size = new System.Drawing.Size(90, 20);
      this.textBoxFeeSchedule.TabIndex = 4;
      // 
      // checkBoxCompToFeeSched
      // 
      this.checkBoxCompToFeeSched.AutoSize = true;
      this.checkBoxCompToFeeSched.Location = new System.Drawing.Point(7, 92);
      this.checkBoxCompToFeeSched.Name = "checkBoxCompToFeeSched";
      this.checkBoxCompToFeeSched.Size = new System.Drawing.Size(149, 17);
      this.checkBoxCompToFeeSched.TabIndex = 3;
      this.checkBoxCompToFeeSched.Text = "Co&mpare to Fee Schedule";
      this.checkBoxCompToFeeSched.UseVisualStyleBackColor = true;
      this.checkBoxCompToFeeSched.CheckedChanged += new System.EventHandler(this.CheckBoxCompToFeeSched_CheckedChanged);
      // 
      // checkBoxProviderTotals
      // 
      this.checkBoxProviderTotals.AutoSize = true;
      this.checkBoxProviderTotals.Location = new System.Drawing.Point(7, 68);
      this.checkBoxProviderTotals.Name = "checkBoxProviderTotals";
      this.checkBoxProviderTotals.Size = new System.Drawing.Size(135, 17);
      this.checkBoxProviderTotals.TabIndex = 2;
      this.checkBoxProviderTotals.Text = "Incl&ude Provider Totals";
      this.checkBoxProviderTotals.UseVisualStyleBackColor = true;
      // 
      // checkBoxExtendedMTD
      // 
      this.checkBoxExtendedMTD.AutoSize = true;
      this.checkBoxExtendedMTD.Location = new System.Drawing.Point(7, 44);
      this.checkBoxExtendedMTD.Name = "checkBoxExtendedMTD";
      this.checkBoxExtendedMTD.Size = new System.Drawing.Size(168, 17);
      this.checkBoxExtendedMTD.TabIndex = 1;
      this.checkBoxExtendedMTD.Text = "Include E&xtended MTD Totals";
      this.checkBoxExtendedMTD.UseVisualStyleBackColor = true;
      // 
      // checkBoxMTDandYTDTotals
      // 
      this.checkBoxMTDandYTDTotals.AutoSize = true;
      this.checkBoxMTDandYTDTotals.Location = new System.Drawing.Point(7, 20);
      this.checkBoxMTDandYTDTotals.Name = "checkBoxMTDandYTDTotals";
      this.checkBoxMTDandYTDTotals.Size = new System.Drawing.Size(166, 17);
      this.checkBoxMTDandYTDTotals.TabIndex = 0;
      this.checkBoxMTDandYTDTotals.Text = "&Include MTD and YTD Totals";
      this.checkBoxMTDandYTDTotals.UseVisualStyleBackColor = true;
      this.checkBoxMTDandYTDTotals.CheckedChanged += new System.EventHandler(this.CheckBoxMTDandYTDTotals_CheckedChanged);
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.checkBoxDailyCollections);
      this.groupBox4.Controls.Add(this.checkBoxDepositSlip);
      this.groupBox4.Controls.Add(this.checkBoxAdjustmentOnly);
      this.groupBox4.Controls.Add(this.checkBoxRecieptsOnly);
      this.groupBox4.Controls.Add(this.checkBoxAlphabetical);
      this.groupBox4.Controls.Add(this.checkBoxChronological);
      this.groupBox4.Location = new System.Drawing.Point(219, 212);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(170, 160);
      this.groupBox4.TabIndex = 5;
      this.groupBox4.TabStop = false;
      this.groupBox4.Text = "Select Report Types";
      // 
      // checkBoxDailyCollections
      // 
      this.checkBoxDailyCollections.AutoSize = true;
      this.checkBoxDailyCollections.Location = new System.Drawing.Point(11, 137);
      this.checkBoxDailyCollections.Name = "checkBoxDailyCollections";
      this.checkBoxDailyCollections.Size = new System.Drawing.Size(103, 17);
      this.checkBoxDailyCollections.TabIndex = 5;
      this.checkBoxDailyCollections.Text = "Dail&y Collections";
      this.checkBoxDailyCollections.UseVisualStyleBackColor = true;
      // 
      // checkBoxDepositSlip
      // 
      this.checkBoxDepositSlip.AutoSize = true;
      this.checkBoxDepositSlip.Location = new System.Drawing.Point(11, 114);
      this.checkBoxDepositSlip.Name = "checkBoxDepositSlip";
      this.checkBoxDepositSlip.Size = new System.Drawing.Size(82, 17);
      this.checkBoxDepositSlip.TabIndex = 4;
      this.checkBoxDepositSlip.Text = "D&eposit Slip";
      this.checkBoxDepositSlip.UseVisualStyleBackColor = true;
      // 
      // checkBoxAdjustmentOnly
      // 
      this.checkBoxAdjustmentOnly.AutoSize = true;
      this.checkBoxAdjustmentOnly.Location = new System.Drawing.Point(11, 90);
      this.checkBoxAdjustmentOnly.Name = "checkBoxAdjustmentOnly";
      this.checkBoxAdjustmentOnly.Size = new System.Drawing.Size(155, 17);
      this.checkBoxAdjustmentOnly.TabIndex = 3;
      this.checkBoxAdjustmentOnly.Text = "Adju&stment Only Day Sheet";
      this.checkBoxAdjustmentOnly.UseVisualStyleBackColor = true;
      // 
      // checkBoxRecieptsOnly
      // 
      this.checkBoxRecieptsOnly.AutoSize = true;
      this.checkBoxRecieptsOnly.Location = new System.Drawing.Point(11, 67);
      this.checkBoxRecieptsOnly.Name = "checkBoxRecieptsOnly";
      this.checkBoxRecieptsOnly.Size = new System.Drawing.Size(145, 17);
      this.checkBoxRecieptsOnly.TabIndex = 2;
      this.checkBoxRecieptsOnly.Text = "&Receipts Only Day Sheet";
      this.checkBoxRecieptsOnly.UseVisualStyleBackColor = true;
      // 
      // checkBoxAlphabetical
      // 
      this.checkBoxAlphabetical.AutoSize = true;
      this.checkBoxAlphabetical.Location = new System.Drawing.Point(11, 44);
      this.checkBoxAlphabetical.Name = "checkBoxAlphabetical";
      this.checkBoxAlphabetical.Size = new System.Drawing.Size(137, 17);
      this.checkBoxAlphabetical.TabIndex = 1;
      this.checkBoxAlphabetical.Text = "A&lphabetical Day Sheet";
      this.checkBoxAlphabetical.UseVisualStyleBackColor = true;
      // 
      // checkBoxChronological
      // 
      this.checkBoxChronological.AutoSize = true;
      this.checkBoxChronological.Location = new System.Drawing.Point(11, 20);
      this.checkBoxChronological.Name = "checkBoxChronological";
      this.checkBoxChronological.Size = new System.Drawing.Size(143, 17);
      this.checkBoxChronological.TabIndex = 0;
      this.checkBoxChronological.Text = "&Chronological Day Sheet";
      this.checkBoxChronological.UseVisualStyleBackColor = true;
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.radioButtonEntryDate);
      this.groupBox5.Controls.Add(this.radioButtonProcDate);
      this.groupBox5.Location = new System.Drawing.Point(260, 118);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(129, 81);
      this.groupBox5.TabIndex = 5;
      this.groupBox5.TabStop = false;
      this.groupBox5.Text = "Type";
      // 
      // ctrlSelectBillingType
      // 
      this.ctrlSelectBillingType.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this.ctrlSelectBillingType.GroupBoxText = "Select &Billing Type";
      this.ctrlSelectBillingType.Location = new System.Drawing.Point(208, 16);
      this.ctrlSelectBillingType.Name = "ctrlSelectBillingType";
      this.ctrlSelectBillingType.ReadOnly = true;
      this.ctrlSelectBillingType.Size = new System.Drawing.Size(188, 76);
      this.ctrlSelectBillingType.TabIndex = 3;
      // 
      // _selectProviderRange
      // 
      this._selectProviderRange.ByRange = true;
      this._selectProviderRange.EntityId = null;
      this._selectProviderRange.EntityType = Rallato.Common.Documents.EAttachmentEntityType.Provider;
      this._selectProviderRange.FromText = "<ALL>";
      this._selectProviderRange.GroupText = "Select &Provider Range";
      this._selectProviderRange.Location = new System.Drawing.Point(11, 12);
      this._selectProviderRange.MaximumSize = new System.Drawing.Size(1024, 102);
      this._selectProviderRange.MinimumSize = new System.Drawing.Size(180, 102);
      this._selectProviderRange.Name = "_selectProviderRange";
      this._selectProviderRange.Size = new System.Drawing.Size(191, 102);
      this._selectProviderRange.SpecificEnityText = "";
      this._selectProviderRange.TabIndex = 7;
      this._selectProviderRange.ToText = "<ALL>";
      // 
      // Daysheet
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(401, 417);
      this.ControlBox = false;
      this.Controls.Add(this._selectProviderRange);
      this.Controls.Add(this.ctrlSelectBillingType);
      this.Controls.Add(this.groupBox5);
      this.Controls.Add(this.groupBox4);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.groupBoxDateRange);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Daysheet";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Day Sheet";
      this.Load += new System.EventHandler(this.Daysheet_Load);
      this.groupBoxDateRange.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      this.groupBox5.ResumeLayout(false);
      this.groupBox5.PerformLayout();
      this.ResumeLayout(false);

		}
		#endregion

    #endregion Construction and Finalization

    #region Methods

    #region Event Handlers
    /// <summary>
    /// The fee schedule dialog is created before any settings are applied because
    /// GetDefaultFeeSched, reached through ApplyManagerSettings, looks the stored schedule up in
    /// it.
    /// </summary>
    private void Daysheet_Load(object sender, EventArgs e)
    {
      //get the list of fee schedules
      _feeScheduleDlg = new SelectFeeScheduleForm();

      //default data
      if (_daysheetManager.UseDefaultData == true)
      {
        // Used when the manager has never been saved from this dialog; UpdateManagerSettings
        // clears UseDefaultData on OK.
        ApplyDefaultDaySheetSettings();
      }
      else
      {
        // Restores the controls from values the manager already holds from an earlier OK.
        ApplyManagerSettings();

      }
    }
    /// <summary>
    /// gets the serilized task data
    /// </summary>
    /// <returns></returns>
    public byte[] GetTaskData()
    {
      //update the manager from the UI
      this.UpdateManagerSettings();

      //create the data
      return SerializeDaysheet();
    }

    /// <summary>
    /// serilizes the Daysheet into a data byte array
    /// </summary>
    /// <returns></returns>
    private byte[] SerializeDaysheet()
    {
      // Stays null if anything in the try block throws.
      byte[] results = null;

      try
      {
        //create the serializer 
        XmlSerializer xmlSerializer = new XmlSerializer(_daysheetManager.GetType());
        //create a new streamand write to it
        MemoryStream memoryStream = new MemoryStream();
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        if (xmlTextWriter.Settings != null)
        {
          //hide the declaration
          xmlTextWriter.Settings.OmitXmlDeclaration = true;
          //dont create a namespace node
          xmlTextWriter.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
        }
        // Passing a namespace set with only the empty name keeps the serializer from adding xsi
        // and xsd namespace declarations to the root element.
        xmlSerializer.Serialize(xmlTextWriter, _daysheetManager, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));

        // ToArray returns only the written length, so the array holds the XML and nothing past it.
        results = memoryStream.ToArray();
        xmlTextWriter.Close();
      }
      catch (Exception ex)
      {
        // The exception is swallowed after writing to the console, so the caller only sees a null
        // result.
        Console.WriteLine(@"There was an error generating the settings XML string : " + ex.Message);
      }
      return results;
    }


    private void CheckBoxCompToFeeSched_CheckedChanged(object sender, System.EventArgs e)
    {
      // The fee schedule text box and picker button are usable only while the comparison is
      // checked.
      textBoxFeeSchedule.Enabled = checkBoxCompToFeeSched.Checked;
      buttonFeeSchedule.Enabled = checkBoxCompToFeeSched.Checked;
    }

    /// <summary>
    /// we have DaySheet data saved - default is then checked got by default but not checked on entry
    /// </summary>
    private void ApplyDefaultDaySheetSettings()
    {
      //programmer did not provide a DaySheet date format 
      string DaySheetDefault_DefaultValue = "06/30/2015^<ALL>^<ALL>^<ALL>^<ALL>^06/30/2015^06/30/2015^1^0^0^0^0^0^1.  Office^1^1^1^1^1^1^";
      // Reads the REPORT/DaySheetDefault app setting, using the built-in caret-delimited string
      // when none is stored.
      string strDaysheetData = RallatoSharedNondb.RegFuncs.GetAppSettingsString("REPORT", "DaySheetDefault", DaySheetDefault_DefaultValue);

      char[] dDelimiter = { '^' };
      // A trailing caret produces a final empty element; with the built-in string that is element
      // 21, which HandleDefaultSetting ignores because it has no case for it.
      string[] settings = strDaysheetData.Split(dDelimiter);
      int nLoop = 0;

      foreach (string strSetting in settings)
      {
        // Positions are 1-based to match the case numbers in HandleDefaultSetting, and order
        // matters: position 13 must be applied before 14, and 10 before 11.
        nLoop = nLoop + 1;
        HandleDefaultSetting(nLoop, strSetting);

      }//foreach(string strSetting in settings)
      //now fill the Daysheet set up
      SetReportOptions(_daysheetManager);
    }

    /// <summary>
    /// Sets all of the other manager options
    /// </summary>
    /// <param name="daysheetManager"></param>
    private static void SetReportOptions(DaysheetManager DaysheetManager)
    {
      // The manager's lists are cleared first, so each call holds only the stored pay types.
      DaysheetManager.SelPayTypes = 0;
      // Clearing both lists makes repeated calls replace rather than append the stored pay types.
      DaysheetManager.ArrSelList.Clear();
      DaysheetManager.ArrSelListOverflow.Clear();

      //programmer did not provide a DaySheet date format 
      string DaySheetDefault_DefaultValue = "0";
      char[] dDelimiter = { '^' };

      //number of paytypes selected
      string strSelPayTypes = RallatoSharedNondb.RegFuncs.GetAppSettingsString("REPORT", "NumPayTypes", DaySheetDefault_DefaultValue);
      byte selPayTypes = 0;
      // A value that does not parse as a byte, such as empty text or "300", leaves the count at 0.
      byte.TryParse(strSelPayTypes, out selPayTypes);
      DaysheetManager.SelPayTypes = selPayTypes;


      int nLoop = 0;
      byte selPayLine;
      DaySheetDefault_DefaultValue = "";
      string[] settings;

      //pay types 1ST 10 selected
      strSelPayTypes = RallatoSharedNondb.RegFuncs.GetAppSettingsString("REPORT", "PayTypesSelected", DaySheetDefault_DefaultValue);
      // An empty stored value splits into one empty element, which the zero check below skips,
      // leaving the list empty.
      settings = strSelPayTypes.Split(dDelimiter);
      selPayLine = 0;
      foreach (string strSetting in settings)
      {
        selPayLine = 0;
        byte.TryParse(strSetting, out selPayLine);
        // Empty, non-numeric and zero entries are dropped; for example "3^0^x^7" adds only 3 and
        // 7.
        if (selPayLine > 0)
        {
          nLoop = nLoop + 1;
          DaysheetManager.ArrSelList.Add(selPayLine);
        }
      }

      //pay types over the first ten
      strSelPayTypes = RallatoSharedNondb.RegFuncs.GetAppSettingsString("REPORT", "PayTypesSelectedOverflow", DaySheetDefault_DefaultValue);
      // The overflow setting holds the pay types beyond the first ten, parsed with the same skip
      // rules.
      settings = strSelPayTypes.Split(dDelimiter);
      selPayLine = 0;
      foreach (string strSetting in settings)
      {
        selPayLine = 0;
        byte.TryParse(strSetting, out selPayLine);
        if (selPayLine > 0)
        {
          nLoop = nLoop + 1;
          DaysheetManager.ArrSelListOverflow.Add(selPayLine);
        }
      }


      //Combine payments
      DaysheetManager.Combine_Payments = false;
      // Each flag is reset to false first, so a missing setting (default 0) means off, and any
      // nonzero integer turns it on.
      if (RallatoSharedNondb.RegFuncs.GetAppSettingsInt("REPORT", "CombinePayments", 0) != 0)
        DaysheetManager.Combine_Payments = true;

      //Include deposit slip check detail
      DaysheetManager.IncludeCheckDetail = false;
      if (RallatoSharedNondb.RegFuncs.GetAppSettingsInt("REPORT", "DepSlipInclCheckDetail", 0) != 0)
        DaysheetManager.IncludeCheckDetail = true;

      //Exclude all zero payment activity
      DaysheetManager.Exclude_zero_payments = false;
      if (RallatoSharedNondb.RegFuncs.GetAppSettingsInt("REPORT", "DepSlipExcludeZeroPmts", 0) != 0)
        DaysheetManager.Exclude_zero_payments = true;

      //Show payment + adjustment check detail
      DaysheetManager.IncludeCheckDetailPmtAdj = false;
      if (RallatoSharedNondb.RegFuncs.GetAppSettingsInt("REPORT", "DailyCollInclCheckDetail", 0) != 0)
        DaysheetManager.IncludeCheckDetailPmtAdj = true;
    }

    /// <summary>
    /// Applies one numbered value of the default day sheet settings to the UI.
    /// </summary>
    /// <param name="settingNum"></param>
    /// <param name="value"></param>
    private void HandleDefaultSetting(int settingNum, string value)
    {
      // Maps each 1-based position of the caret-delimited default string to one control; positions
      // with no case are ignored.
      switch (settingNum)
      {
        //1 is the start date but we dont use it as it changes on when the user opens the dialog
        case 1:
          {
            // Position 1 is skipped because the date range comes from the relative date picker
            // instead.
            break;
          }
        case 2:
          {
            _selectProviderRange.FromText = value;
            break;
          }
        case 3:
          {
            _selectProviderRange.ToText = value;
            break;
          }
        case 4:
          {
            ctrlSelectBillingType.FromValue = value;
            break;
          }
        case 5:
          {
            ctrlSelectBillingType.ToValue = value;
            break;
          }
        //6 is the start date but we dont use it as it changes on when the user opens the dialog
        case 6:
          {
            break;
          }
        //7 is the end date but we dont use it as it changes on when the user opens the dialog
        case 7:
          {
            break;
          }
        case 8:
          {
            // Positions 8 and 9 set the two radio buttons separately; since they share a group,
            // checking one clears the other.
            radioButtonEntryDate.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 9:
          {
            radioButtonProcDate.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 10:
          {
            checkBoxMTDandYTDTotals.Checked = Utilities.SettingToBool(value);
            // Set explicitly because CheckedChanged does not fire when the stored value equals the
            // current state, which would leave the enabled state stale.
            checkBoxExtendedMTD.Enabled = checkBoxMTDandYTDTotals.Checked;
            break;
          }
        case 11:
          {
            checkBoxExtendedMTD.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 12:
          {
            checkBoxProviderTotals.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 13:
          {
            checkBoxCompToFeeSched.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 14:
          {
            // Relies on position 13 having already set the comparison check box, so the enabled
            // state matches it.
            textBoxFeeSchedule.Enabled = checkBoxCompToFeeSched.Checked;
            buttonFeeSchedule.Enabled = checkBoxCompToFeeSched.Checked;
            // The text is kept even when the comparison is off; it is disabled, not cleared.
            textBoxFeeSchedule.Text = value;
            break;
          }
        case 15:
          {
            checkBoxChronological.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 16:
          {
            checkBoxAlphabetical.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 17:
          {
            checkBoxRecieptsOnly.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 18:
          {
            checkBoxAdjustmentOnly.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 19:
          {
            checkBoxDepositSlip.Checked = Utilities.SettingToBool(value);
            break;
          }
        case 20:
          {
            checkBoxDailyCollections.Checked = Utilities.SettingToBool(value);
            break;
          }
      }//switch
    }


    /// <summary>
    /// sets teh UI up from the manager data
    /// </summary>
    private void ApplyManagerSettings()
    {
      //set/restore the state
      _selectProviderRange.FromText = _daysheetManager.ProviderFrom;
      _selectProviderRange.ToText = _daysheetManager.ProviderTo;
      ctrlSelectBillingType.FromValue = _daysheetManager.BillingTypeFrom;
      ctrlSelectBillingType.ToValue = _daysheetManager.BillingTypeTo;
      radioButtonEntryDate.Checked = _daysheetManager.UseEntryDate;
      // Procedure date is always the inverse of entry date, so exactly one radio button ends up
      // checked.
      radioButtonProcDate.Checked = !_daysheetManager.UseEntryDate;
      checkBoxMTDandYTDTotals.Checked = _daysheetManager.MTDandYTDTotals;
      // Enabled is set before Checked so the extended option follows the MTD/YTD box even if its
      // CheckedChanged does not fire.
      checkBoxExtendedMTD.Enabled = checkBoxMTDandYTDTotals.Checked;
      checkBoxExtendedMTD.Checked = _daysheetManager.ExtendedMTD;
      checkBoxProviderTotals.Checked = _daysheetManager.ProviderTotals;
      checkBoxCompToFeeSched.Checked = _daysheetManager.CompToFeeSched;
      textBoxFeeSchedule.Enabled = checkBoxCompToFeeSched.Checked;
      buttonFeeSchedule.Enabled = checkBoxCompToFeeSched.Checked;
      // The stored schedule may be replaced by the dialog's first real entry if it is no longer in
      // the list.
      textBoxFeeSchedule.Text = GetDefaultFeeSched(_daysheetManager.FeeSchedule);
      checkBoxChronological.Checked = _daysheetManager.ChronologicalReport;
      checkBoxAlphabetical.Checked = _daysheetManager.AlphabeticalReport;
      checkBoxRecieptsOnly.Checked = _daysheetManager.RecieptsOnlyReport;
      checkBoxAdjustmentOnly.Checked = _daysheetManager.AdjustmentOnlyReport;
      checkBoxDepositSlip.Checked = _daysheetManager.DepositSlipReport;
      checkBoxDailyCollections.Checked = _daysheetManager.DailyCollectionsReport;

      // Pay types and option flags are always reloaded from app settings, overriding whatever the
      // manager held for them.
      SetReportOptions(_daysheetManager);
    }

    /// <summary>
    /// Gets the fee schedule to show, selecting it in the fee schedule dialog.
    /// </summary>
    /// <param name="managerFeeSchedule"></param>
    /// <returns></returns>
    private string GetDefaultFeeSched(string managerFeeSchedule)
    {
      string results = string.Empty;
      // A null, empty or one-character value yields an empty string and leaves the dialog's
      // selection untouched; for example "A" returns "".
      if ((managerFeeSchedule != null)
          && (managerFeeSchedule.Length > 1))
      {
        results = managerFeeSchedule;
        if (_feeScheduleDlg != null)
        {
          int nLocation = -1;
          // The dialog offset of +1 is needed because its list has an extra top entry ahead of the
          // searched items.
          nLocation = _feeScheduleDlg.FindStringInList(results, 0);
          //nLocation == -1 or something is wrong with the configured value
          if (nLocation >= 0)
          {
            //the + 1 is because of the <ALL> settings
            _feeScheduleDlg.SelectedItemIndex = nLocation + 1;
          }
          else
          {
            // When the stored name is not found, index 1 (the first real schedule) is selected and
            // its text returned; for example, a stored schedule that no longer exists shows the
            // first listed one instead.
            _feeScheduleDlg.SelectedItemIndex = 1;
            results = _feeScheduleDlg.SelectedItemString;
          }
        }
      }
      return results;
    }

    /// <summary>
    /// Updates the manager settings.
    /// </summary>
    private void UpdateManagerSettings()
    {
      //set from
      if (_selectProviderRange.ByRange == false)
      {
        // In single-provider mode the same entity is saved as both ends of the range.
        _daysheetManager.ProviderFrom = _selectProviderRange.SpecificEnityText;
        _daysheetManager.ProviderTo = _selectProviderRange.SpecificEnityText;
      }
      else
      {
        _daysheetManager.ProviderFrom = _selectProviderRange.FromText;
        _daysheetManager.ProviderTo = _selectProviderRange.ToText;
      }
      _daysheetManager.BillingTypeFrom = ctrlSelectBillingType.FromValue;
      _daysheetManager.BillingTypeTo = ctrlSelectBillingType.ToValue;
      _daysheetManager.UseEntryDate = radioButtonEntryDate.Checked;
      _daysheetManager.MTDandYTDTotals = checkBoxMTDandYTDTotals.Checked;
      _daysheetManager.ExtendedMTD = checkBoxExtendedMTD.Checked;
      _daysheetManager.ProviderTotals = checkBoxProviderTotals.Checked;
      _daysheetManager.CompToFeeSched = checkBoxCompToFeeSched.Checked;
      _daysheetManager.FeeSchedule = textBoxFeeSchedule.Text;
      _daysheetManager.ChronologicalReport = checkBoxChronological.Checked;
      _daysheetManager.AlphabeticalReport = checkBoxAlphabetical.Checked;
      _daysheetManager.RecieptsOnlyReport = checkBoxRecieptsOnly.Checked;
      _daysheetManager.AdjustmentOnlyReport = checkBoxAdjustmentOnly.Checked;
      _daysheetManager.DepositSlipReport = checkBoxDepositSlip.Checked;
      _daysheetManager.DailyCollectionsReport = checkBoxDailyCollections.Checked;
      _daysheetManager.unitValue = _relativeDateRangePicker.UnitValue;
      // Together with clearing UseDefaultData below, this makes the next Load restore from the
      // manager rather than from app-setting defaults.
      _daysheetManager.RelativeDateOffset = _relativeDateRangePicker.RelativeDateOffset;
      //set report range date stuff
      _daysheetManager.UseDefaultData = false;
    }

    private void CheckBoxMTDandYTDTotals_CheckedChanged(object sender, System.EventArgs e)
    {
      // Extended MTD totals can only be chosen while MTD and YTD totals are checked.
      checkBoxExtendedMTD.Enabled = checkBoxMTDandYTDTotals.Checked;
    }

    /// <summary>
    /// Copies the selected payment types into the report record.
    /// </summary>
    /// <param name="theReport"></param>
    /// <param name="daysheetManager"></param>
    private static void GetSelectedPaymentTypes(RptRecordBuilder theReport, DaysheetManager daysheetManager)
    {
      // The first ten pay types and the overflow list go into separate byte fields of the record.
      theReport._dodaRec.SetCondensedBytes(daysheetManager.ArrSelList);
      theReport._dodaRec.SetResetBytes(daysheetManager.ArrSelListOverflow);
      // The pay type count read in SetReportOptions is stored in this field.
      theReport._dodaRec.Missed_Appointment = daysheetManager.SelPayTypes;
    }

    private void ButtonOK_Click(object sender, System.EventArgs e)
    {
      // Launch checks this value; without it ShowDialog would not report OK.
      DialogResult = DialogResult.OK;
      Close();
    }

    private void ButtonCancel_Click(object sender, System.EventArgs e)
    {
      // The designer gives the Cancel button DialogResult.Cancel, so Launch returns null after
      // this close.
      Close();
    }
    #endregion Event Handling Methods

    /// <summary>
    /// Creates reports
    /// </summary>
    /// <param name="daysheetManager"></param>
    public static void CreateReports(DaysheetManager daysheetManager)
    {
      string reportname;
      bool portrait = false;

      // Each flag is checked on its own, so several reports can be saved in one call, in this
      // fixed order, and none if no flag is set.
      if (daysheetManager.ChronologicalReport == true)
      {
        reportname = "Day Sheet (Chronological)";
        // Every report gets a fresh builder with its own template name and title, but the same
        // filled fields.
        RptRecordBuilder theReport = new RptRecordBuilder("DAY.rtc", reportname, portrait);
        FillReportDodaRec(theReport, daysheetManager);
        // The record is persisted immediately, before the next report type is considered.
        theReport.SaveReportRecord(null);
      }
      if (daysheetManager.AlphabeticalReport == true)
      {
        reportname = "Day Sheet (Alphabetical)";
        RptRecordBuilder theReport = new RptRecordBuilder("DAY2.rtc", reportname, portrait);
        FillReportDodaRec(theReport, daysheetManager);
        theReport.SaveReportRecord(null);
      }
      if (daysheetManager.RecieptsOnlyReport == true)
      {
        reportname = "Receipts Day Sheet";
        RptRecordBuilder theReport = new RptRecordBuilder("DAYPAY.rtc", reportname, portrait);
        FillReportDodaRec(theReport, daysheetManager);
        theReport.SaveReportRecord(null);
      }
      if (daysheetManager.AdjustmentOnlyReport == true)
      {
        reportname = "Adjustment Day Sheet";
        RptRecordBuilder theReport = new RptRecordBuilder("ADJUSTSUM", reportname, portrait);
        FillReportDodaRec(theReport, daysheetManager);
        theReport.SaveReportRecord(null);
      }
      if (daysheetManager.DepositSlipReport == true)
      {
        reportname = "Deposit Slip";
        RptRecordBuilder theReport = new RptRecordBuilder("DAYPAY2.rtc", reportname, portrait);
        FillReportDodaRec(theReport, daysheetManager);
        theReport.SaveReportRecord(null);
      }
      if (daysheetManager.DailyCollectionsReport == true)
      {
        reportname = "Daily Collections";
        RptRecordBuilder theReport = new RptRecordBuilder("COLLECTIONS", reportname, portrait);
        FillReportDodaRec(theReport, daysheetManager);
        theReport.SaveReportRecord(null);
      }
    }//

    /// <summary>
    /// Fills the report doa rec.
    /// </summary>
    /// <param name="theReport">The report.</param>
    /// <param name="daysheetManager">The sheet manager.</param>
    public static void FillReportDodaRec(RptRecordBuilder theReport, DaysheetManager daysheetManager)
    {
      string strText = "";
      // All dates are computed from the server's current date, not the client clock.
      DateTime refDate = ServerTime.Date;

      //get the OASIS date
      theReport._dodaRec.Report_Date = RallatoPORep.RALLATODateConverter.ToRallatoDate(refDate);

      //create the correct date based on the settings
      DateTime endDate = RecurrancePatternExtensionHelper.GetAdjustedDate(daysheetManager.GetInternvalOffset(), daysheetManager.GetIntervalValue(), refDate);
      // Start and end are both derived from the manager's stored interval offset and value
      // relative to the same reference date.
      DateTime startDate = RecurrancePatternExtensionHelper.GetAdjustedOffsetToPriorDate(daysheetManager.GetInternvalOffset(), daysheetManager.GetIntervalValue(), refDate);

      theReport._dodaRec.Date_Start = RallatoPORep.RALLATODateConverter.ToRallatoDate(startDate);
      theReport._dodaRec.Date_End = RallatoPORep.RALLATODateConverter.ToRallatoDate(endDate);


      //set Provider_start;
      strText = (Utilities.GetSettingsString(daysheetManager.ProviderFrom, true, 5));
      // The start and end provider texts go through GetSettingsString with different boolean flags
      // and a length of 5.
      theReport._dodaRec.SetProvider_Start(strText);

      //set Provider_end;
      strText = (Utilities.GetSettingsString(daysheetManager.ProviderTo, false, 5));
      theReport._dodaRec.SetProvider_End(strText);

      //show paytypes and overflow
      GetSelectedPaymentTypes(theReport, daysheetManager);

      //show COV tab start if any boxes are checked
      theReport._dodaRec.CovTabStart = 0;

      //combine payments
      if (daysheetManager.Combine_Payments == true)
      {
        // CovTabStart is built as a sum of bit values: 1 combine payments, 2 deposit check detail,
        // 4 payment and adjustment check detail, 8 exclude zero payments; for example combine plus
        // exclude gives 1 + 8 = 9, and all four give 15.
        theReport._dodaRec.CovTabStart = 1;

      }

      //combine payment deposit detail
      if (daysheetManager.IncludeCheckDetail == true)
      {
        theReport._dodaRec.CovTabStart = Convert.ToByte(theReport._dodaRec.CovTabStart + 2);
      }
      //include payment adjust only check detail
      if (daysheetManager.IncludeCheckDetailPmtAdj == true)
      {
        theReport._dodaRec.CovTabStart = Convert.ToByte(theReport._dodaRec.CovTabStart + 4);
      }
      //exclude check paymnets
      if (daysheetManager.Exclude_zero_payments == true)
      {
        theReport._dodaRec.CovTabStart = Convert.ToByte(theReport._dodaRec.CovTabStart + 8);
      }

      //set billingtype start
      theReport._dodaRec.Bill_Code_Start = (Utilities.GetBillingType(daysheetManager.BillingTypeFrom, true));
      // As with providers, the start and end billing types are passed with opposite boolean flags.
      theReport._dodaRec.Bill_Code_End = (Utilities.GetBillingType(daysheetManager.BillingTypeTo, false));

      //set med_start
      theReport._dodaRec.Med_Alerts_Start = 1;
      // Encodes 2 for entry date and 1 for procedure date.
      if (daysheetManager.UseEntryDate == true)
        theReport._dodaRec.Med_Alerts_Start = 2;

      //set referral date
      theReport._dodaRec.Referral_End = 2;
      // These options use 1 for on and 2 for off, with the off value written first as the default.
      if (daysheetManager.MTDandYTDTotals == true)
        theReport._dodaRec.Referral_End = 1;

      //set the asap_appointment
      theReport._dodaRec.ASAP_Appointment = 2;
      if (daysheetManager.ExtendedMTD == true)
        theReport._dodaRec.ASAP_Appointment = 1;

      theReport._dodaRec.Med_Alerts_End = 2;
      if (daysheetManager.ProviderTotals == true)
        theReport._dodaRec.Med_Alerts_End = 1;

      //set fee schedule
      theReport._dodaRec.Fin_Charge_Percent = 2;
      if (daysheetManager.CompToFeeSched == true)
      {
        //we are stripping the date off from the fee schedule
        char[] dDelimiter = { '.' };
        strText = daysheetManager.FeeSchedule;
        // Only the text before the first dot is kept; for example "1.  Office" sends "1".
        string[] strSetting = strText.Split(dDelimiter);
        // Set only when the comparison is on; otherwise the patient start field is left as the
        // builder had it.
        theReport._dodaRec.SetPatient_Start(strSetting[0]);
        theReport._dodaRec.Fin_Charge_Percent = 1;
      }
    }

    /// <summary>
    /// Preselects the current text's entry in the fee schedule list before showing the dialog.
    /// </summary>
    private void buttonFeeSchedule_Click(object sender, System.EventArgs e)
    {
      //this will stipp off the effective: date
      int nGotIt = _feeScheduleDlg.FindStringInList(textBoxFeeSchedule.Text, 0);
      //add 1 becaise of this <ALL>/{blank} on the top of the list
      nGotIt = nGotIt + 1;
      // If the search returns -1, the +1 turns it into 0, the top entry of the list.
      _feeScheduleDlg.SelectedItemIndex = nGotIt;
      _feeScheduleDlg.ShowDialog();
      // On cancel the text box keeps its previous value.
      if (_feeScheduleDlg.DialogResult == DialogResult.OK)
      {
        textBoxFeeSchedule.Text = _feeScheduleDlg.SelectedItemString;
      }
    }
  	#endregion Methods
	}
}
