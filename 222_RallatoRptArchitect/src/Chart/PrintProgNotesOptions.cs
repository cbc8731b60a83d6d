/*
 * Options dialog for printing a patient's progress notes: range, note source, graphic chart and
 * preview. It exposes the choices through read-only properties for the caller after ShowDialog. A
 * nested filters dialog is created once and kept, so its choices survive repeated Filters clicks
 * and are also what MetaData and the settings methods read. On Load, saved per-user settings are
 * applied over the constructor's defaults. On close they are written back only when Save as
 * Default is checked.
 */
using Rallato.RptArchitect.Chart;
using Rallato.RptArchitect;
using Rallato.PORep;
using Rallato.SettingsEngine;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Rallato.RptArchitect.Chart
{
	public class PrintProgNotesOptions : System.Windows.Forms.Form, ISettingEngineAware
	{
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet radioSetNoteRange;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet radioSetProgressNotes;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxPrintGraphicChart;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxPrintPreview;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxSaveAsDefault;
		private Infragistics.Win.Misc.UltraButton buttonOK;
		private Infragistics.Win.Misc.UltraButton buttonCancel;
		private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calendarFrom;
		private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calendarTo;
		private Rallato.POAssist.Patient _patient;
		/// <summary>
		/// Created in the constructor and reused, never recreated; GetSaveSettings and
		/// ApplySavedSettings read and write its fields directly.
		/// </summary>
		private SelectProgNotesOptionsDlg _optionsDlg;
		private Infragistics.Win.Misc.UltraButton buttonOptions;
        /// <summary>
        /// Metadata supplied by the caller, returned by MetaData when "As Displayed" is chosen.
        /// </summary>
        private DUGMetaData _ChartMetaData;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PrintProgNotesOptions(Rallato.POAssist.Patient pat, DUGMetaData a_ChartMetaData)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_patient = pat;
            _ChartMetaData = a_ChartMetaData;
			_optionsDlg = new SelectProgNotesOptionsDlg();

			// Index 0 is "All Progress Notes", the first item added in InitializeComponent, so the
			// date pickers start disabled to match.
			radioSetNoteRange.CheckedIndex = 0;

			// Default range is one year back to today, for example one year before today through
			// today.
			calendarFrom.Value = System.DateTime.Today.AddYears(-1);
			calendarTo.Value = System.DateTime.Today;
			calendarFrom.Enabled = false;
			calendarTo.Enabled = false;

			// Index 0 is "As Displayed", so the Filters button starts disabled.
			radioSetProgressNotes.CheckedIndex = 0;
			buttonOptions.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// True only when the checked item's DataValue is the string "DateRange"; the string must
		/// match the value set in InitializeComponent.
		/// </summary>
		public bool DateRangeChecked
		{
			get
			{
				if (Convert.ToString(radioSetNoteRange.CheckedItem.DataValue) == "DateRange")
					return true;
				else
					return false;
			}
		}

		public bool AsFilteredChecked
		{
			get
			{
				if (Convert.ToString(radioSetProgressNotes.CheckedItem.DataValue) == "AsFiltered")
					return true;
				else
					return false;
			}
		}

		public DateTime DateFrom
		{
			get
			{
				// Returns the picker's value even while the picker is disabled.
				return (DateTime)calendarFrom.Value;
			}
		}

		public DateTime DateTo
		{
			get
			{
				return (DateTime)calendarTo.Value;
			}
		}

		public bool PrintGraphicChart
		{
			get
			{
				return checkBoxPrintGraphicChart.Checked;
			}
		}

		public bool PrintPreview
		{
			get
			{
				return checkBoxPrintPreview.Checked;
			}
		}

        public DUGMetaData MetaData
		{
			get
			{
				// "As Filtered" takes the filter dialog's metadata; otherwise the caller's own
				// metadata passes through unchanged.
				if (AsFilteredChecked == true)
				{
					return _optionsDlg.MetaData;
				}
				else
				{
					return _ChartMetaData;
				}
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
			Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.calendarTo = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
			this.calendarFrom = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
			this.label1 = new System.Windows.Forms.Label();
			this.radioSetNoteRange = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.buttonOptions = new Infragistics.Win.Misc.UltraButton();
			this.radioSetProgressNotes = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.checkBoxPrintGraphicChart = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxPrintPreview = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxSaveAsDefault = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.buttonOK = new Infragistics.Win.Misc.UltraButton();
			this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.calendarTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.calendarFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioSetNoteRange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioSetProgressNotes)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.calendarTo);
			this.ultraGroupBox1.Controls.Add(this.calendarFrom);
			this.ultraGroupBox1.Controls.Add(this.label1);
			this.ultraGroupBox1.Controls.Add(this.radioSetNoteRange);
			this.ultraGroupBox1.Location = new System.Drawing.Point(8, 16);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(240, 112);
			this.ultraGroupBox1.SupportThemes = false;
			this.ultraGroupBox1.TabIndex = 0;
			this.ultraGroupBox1.Text = "&Note Range:";
			// 
			// calendarTo
			// 
			this.calendarTo.BackColor = System.Drawing.SystemColors.Window;
			this.calendarTo.DateButtons.Add(dateButton1);
			this.calendarTo.Location = new System.Drawing.Point(128, 80);
			this.calendarTo.Name = "calendarTo";
			this.calendarTo.NonAutoSizeHeight = 23;
			this.calendarTo.Size = new System.Drawing.Size(88, 21);
			this.calendarTo.TabIndex = 4;
			this.calendarTo.Value = new System.DateTime(2005, 10, 7, 0, 0, 0, 0);
			// 
			// calendarFrom
			// 
			this.calendarFrom.BackColor = System.Drawing.SystemColors.Window;
			this.calendarFrom.DateButtons.Add(dateButton2);
			this.calendarFrom.Location = new System.Drawing.Point(24, 80);
			this.calendarFrom.Name = "calendarFrom";
			this.calendarFrom.NonAutoSizeHeight = 23;
			this.calendarFrom.Size = new System.Drawing.Size(88, 21);
			this.calendarFrom.TabIndex = 3;
			this.calendarFrom.Value = new System.DateTime(2005, 10, 7, 0, 0, 0, 0);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(116, 84);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(8, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "-";
			// 
			// radioSetNoteRange
			// 
			this.radioSetNoteRange.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.radioSetNoteRange.ItemAppearance = appearance1;
			valueListItem1.DataValue = "AllProgressNotes";
			valueListItem1.DisplayText = "All Progress Notes";
			valueListItem2.DataValue = "DateRange";
			valueListItem2.DisplayText = "Date Range";
			this.radioSetNoteRange.Items.Add(valueListItem1);
			this.radioSetNoteRange.Items.Add(valueListItem2);
			this.radioSetNoteRange.ItemSpacingVertical = 10;
			this.radioSetNoteRange.Location = new System.Drawing.Point(16, 24);
			this.radioSetNoteRange.Name = "radioSetNoteRange";
			this.radioSetNoteRange.Size = new System.Drawing.Size(192, 48);
			this.radioSetNoteRange.TabIndex = 0;
			this.radioSetNoteRange.ValueChanged += new System.EventHandler(this.radioSetNoteRange_ValueChanged);
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Controls.Add(this.buttonOptions);
			this.ultraGroupBox2.Controls.Add(this.radioSetProgressNotes);
			this.ultraGroupBox2.Location = new System.Drawing.Point(8, 136);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(240, 88);
			this.ultraGroupBox2.SupportThemes = false;
			this.ultraGroupBox2.TabIndex = 1;
			this.ultraGroupBox2.Text = "&Include Progress Notes";
			// 
			// buttonOptions
			// 
			this.buttonOptions.Location = new System.Drawing.Point(120, 48);
			this.buttonOptions.Name = "buttonOptions";
			this.buttonOptions.TabIndex = 1;
			this.buttonOptions.Text = "&Filters...";
			this.buttonOptions.Click += new System.EventHandler(this.buttonOptions_Click);
			// 
			// radioSetProgressNotes
			// 
			this.radioSetProgressNotes.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.radioSetProgressNotes.ItemAppearance = appearance2;
			valueListItem3.DataValue = "AsDisplayed";
			valueListItem3.DisplayText = "As Displayed";
			valueListItem4.DataValue = "AsFiltered";
			valueListItem4.DisplayText = "As Filtered";
			this.radioSetProgressNotes.Items.Add(valueListItem3);
			this.radioSetProgressNotes.Items.Add(valueListItem4);
			this.radioSetProgressNotes.ItemSpacingVertical = 10;
			this.radioSetProgressNotes.Location = new System.Drawing.Point(16, 24);
			this.radioSetProgressNotes.Name = "radioSetProgressNotes";
			this.radioSetProgressNotes.Size = new System.Drawing.Size(104, 56);
			this.radioSetProgressNotes.TabIndex = 0;
			this.radioSetProgressNotes.ValueChanged += new System.EventHandler(this.radioSetProgressNotes_ValueChanged);
			// 
			// checkBoxPrintGraphicChart
			// 
			this.checkBoxPrintGraphicChart.Location = new System.Drawing.Point(24, 232);
			this.checkBoxPrintGraphicChart.Name = "checkBoxPrintGraphicChart";
			this.checkBoxPrintGraphicChart.Size = new System.Drawing.Size(200, 20);
			this.checkBoxPrintGraphicChart.TabIndex = 2;
			this.checkBoxPrintGraphicChart.Text = "&Print Graphic Chart";
			this.checkBoxPrintGraphicChart.UseMnemonics = true;
			// 
			// checkBoxPrintPreview
			// 
			this.checkBoxPrintPreview.Location = new System.Drawing.Point(24, 256);
			this.checkBoxPrintPreview.Name = "checkBoxPrintPreview";
			this.checkBoxPrintPreview.Size = new System.Drawing.Size(200, 20);
			this.checkBoxPrintPreview.TabIndex = 3;
			this.checkBoxPrintPreview.Text = "P&rint Preview";
			this.checkBoxPrintPreview.UseMnemonics = true;
			// 
			// checkBoxSaveAsDefault
			// 
			this.checkBoxSaveAsDefault.Location = new System.Drawing.Point(24, 280);
			this.checkBoxSaveAsDefault.Name = "checkBoxSaveAsDefault";
			this.checkBoxSaveAsDefault.Size = new System.Drawing.Size(200, 20);
			this.checkBoxSaveAsDefault.TabIndex = 4;
			this.checkBoxSaveAsDefault.Text = "Sa&ve as Default";
			this.checkBoxSaveAsDefault.UseMnemonics = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Location = new System.Drawing.Point(88, 312);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(168, 312);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// PrintProgNotesOptions
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(258, 350);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxSaveAsDefault);
			this.Controls.Add(this.checkBoxPrintPreview);
			this.Controls.Add(this.checkBoxPrintGraphicChart);
			this.Controls.Add(this.ultraGroupBox2);
			this.Controls.Add(this.ultraGroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintProgNotesOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print Progress Notes";
			this.Load += new System.EventHandler(this.PrintProgNotesOptions_Load);
			this.Closed += new System.EventHandler(this.PrintProgNotesOptions_Closed);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.calendarTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.calendarFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioSetNoteRange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioSetProgressNotes)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Rejects only a start later than the end; equal dates pass. The check runs whatever
			// range option is chosen, and on failure the dialog stays open with focus on the start
			// date.
			if (Convert.ToDateTime(calendarFrom.Value) > Convert.ToDateTime(calendarTo.Value))
			{
				MessageBox.Show(StringManager.GetString("InvalidDateRange"), StringManager.GetString("PelneroDentalSystems"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				calendarFrom.Focus();
				return;
			}

			// Set before Close so ShowDialog returns OK to the caller.
			DialogResult = DialogResult.OK;

			//Close dialog
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void radioSetNoteRange_ValueChanged(object sender, System.EventArgs e)
		{
			bool bEnabledDatePickers = false;
			// Keeps the pickers usable only under "Date Range"; any other choice disables both.
			if (Convert.ToString(radioSetNoteRange.CheckedItem.DataValue) == "DateRange")
				bEnabledDatePickers = true;
			calendarFrom.Enabled = bEnabledDatePickers;
			calendarTo.Enabled = bEnabledDatePickers;
		}

		private void radioSetProgressNotes_ValueChanged(object sender, System.EventArgs e)
		{
			bool bEnabledOptionsBtn = false;
			// Filters are editable only under "As Filtered", the one case where MetaData reads the
			// filter dialog.
			if (Convert.ToString(radioSetProgressNotes.CheckedItem.DataValue) == "AsFiltered")
				bEnabledOptionsBtn = true;
			buttonOptions.Enabled = bEnabledOptionsBtn;
		}

		private void buttonOptions_Click(object sender, System.EventArgs e)
		{
			// The filter dialog's result is ignored; its fields are read later whatever button
			// closed it.
			_optionsDlg.ShowDialog();
		}

        /// <summary>
        /// The keys here must match those read in ApplySavedSettings; a renamed key would no longer
        /// round-trip.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray s = new SettingsArray();
            s.AddControlState(radioSetNoteRange);
            s.AddControlState(radioSetProgressNotes);
            s.AddControlState(checkBoxPrintGraphicChart);
            s.AddControlState(checkBoxPrintPreview);
            s.AddItem("TX_PLAN", _optionsDlg.TreatmentPlan, false );
            s.AddItem("COMP_WORK", _optionsDlg.CompletedWork, false );
            s.AddItem("EXISTING_WORK", _optionsDlg.ExistingWork, false );
            s.AddItem("CONDITIONS", _optionsDlg.Conditions, false );
            s.AddItem("EXAMS", _optionsDlg.Exams, false );
            s.AddItem("PROC_NOTES", _optionsDlg.ProcedureNotes, false );
            s.AddItem("CLINICAL_NOTES", _optionsDlg.ClinicalNotes, false );
            s.AddItemAsXMLEngineNode("Foo", _optionsDlg.MetaData, false );
            return s;
        }

        /// <summary>
        /// Restores the same controls and filter flags that GetSaveSettings stores, key for key.
        /// </summary>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {

            settings.ApplyControlState(radioSetNoteRange);
            settings.ApplyControlState(radioSetProgressNotes);
            settings.ApplyControlState(checkBoxPrintGraphicChart);
            settings.ApplyControlState(checkBoxPrintPreview );
            _optionsDlg.TreatmentPlan = settings.GetItem< bool >("TX_PLAN");
            _optionsDlg.CompletedWork = settings.GetItem< bool >("COMP_WORK");
            _optionsDlg.ExistingWork = settings.GetItem< bool >("EXISTING_WORK");
            _optionsDlg.Conditions = settings.GetItem< bool >("CONDITIONS");
            _optionsDlg.Exams = settings.GetItem< bool >("EXAMS");
            _optionsDlg.ProcedureNotes = settings.GetItem< bool >("PROC_NOTES");
            _optionsDlg.ClinicalNotes = settings.GetItem< bool >("CLINICAL_NOTES");
            _optionsDlg.MetaData = settings.GetItem< DUGMetaData >("Foo" );

        }

        private void PrintProgNotesOptions_Load(object sender, EventArgs e)
        {
            // Runs after the constructor, so saved values replace the defaults set there. The
            // settings file is identified by the form's full type name.
            SettingsEngine.SettingsEngine.ApplySettingFile((ISettingEngineAware)this, this.GetType().ToString(),
                ESettingFileType.User, "");
        }

        private void PrintProgNotesOptions_Closed(object sender, EventArgs e)
        {
            // Closed fires after both OK and Cancel, so the current choices are saved either way
            // when the box is checked.
            if (checkBoxSaveAsDefault.Checked)
            {
                SettingsEngine.SettingsEngine.GenerateSettingFile((ISettingEngineAware)this, this.GetType().ToString(),
                    ESettingFileType.User, "");

            }
        }
	}
}
