/*
    Project: TimeClock
    Module: TimeClockReportControl

    This module will support the display of an employer list as well as
    text boxes for the dates of interest.  It will also provide check boxes
    for all the define report types.

    The RepPrintBtn_Click event handler allows the selected report(s) to
    be spun off.  Note that the employer list and the date are passed into
    the TimeClockReports module.
*/

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using Rallato.POAssist;
using Rallato.SettingsEngine;
using Rallato.Shared.Legacy;
using Rallato.Shared.Forms;
using Rallato.Common.Security;
using Rallato.Controls.Core.DataProviders;
using Rallato.Controls.Core.List;

namespace Rallato.TimeClock
{
	/// <summary>
	/// A user control that gathers an employee selection, a from/to date range, a report date and
	/// payroll and time punch report options, then passes them all to Printer.TimeClockReports when
	/// Print is clicked. The constructor binds the employee list to a TimeClockEmployeeDataProvider
	/// and restores the last saved choices from TCReportPreferences. HandleSaveAsDefault writes
	/// those choices back, so the two methods share one storage format for the employee ids. The
	/// two report check boxes' CheckedChanged handlers enable or disable their sub-options and the
	/// Print button. The ISettingEngineAware members return an empty settings array and apply
	/// nothing.
	/// </summary>
	public class TimeClockReportControl : UserControl,
        ISettingEngineAware
    {
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds the report date, which sits in panel1 beside ReportDtLbl and goes to the printer
		/// as the third date argument, after From and To.
		/// </summary>
		private DateTimePicker dateTimePicker1;
		private GroupBox SelReportTypesGrpBx;
		private CheckBox ExportChk;
		private CheckBox InclDetailsChk;
		private CheckBox PayrollRepChk;
		private CheckBox NoPunchesChk;
		private CheckBox NewPageChk;
		private CheckBox InclNotesChk;
		private CheckBox TimePunchRepChk;
		private Button RepPrintBtn;
		private CheckBox SaveDefaultChk;
		private GroupBox SelDateGrpBx;
		private DateTimePicker ToDatePicker;
		private DateTimePicker FromDatePicker;
		private Label RepToLbl;
		private Label RepFromLbl;
		private Label ReportDtLbl;
        private ProviderListControl _employerListBox;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        #region Private Methods

        public TimeClockReportControl()
		{
			InitializeComponent();

            if (!this.DesignMode)
            {
                _employerListBox.DataSourceProvider = new TimeClockEmployeeDataProvider();                
            
                LoadPrinterDefault();
            }
		}

        /// <summary>
        /// ProviderIds is read as ids of exactly four characters joined with no separator. For
        /// example "00120045" yields "0012" and then "0045". Ids the user cache cannot find are
        /// skipped. Any exception, for instance from Substring on a remainder shorter than four
        /// characters, is written to the console and leaves the rest of the options as they were.
        /// </summary>
        private void LoadPrinterDefault()
        {
            /* 
                This will load in the employers checked the last time as well
                as the last report options.
            */
            try
            {
                string tempEmployerString = TCReportPreferences.ProviderIds;

                // Contains matches "ALL" anywhere in the stored string, not only when it is the
                // whole value.
                if (tempEmployerString.Contains("ALL"))
                {
                    _employerListBox.AllChecked = true;
                }
                else
                {
                    List<Provider> _employersToCheck = new List<Provider>();

                    int z = 0;
                    while (!String.IsNullOrEmpty(tempEmployerString))
                    {
                        string tempId = tempEmployerString.Substring(0, 4);

                        Provider provider = RallatoSysCache.Users.FindById(tempId);

                        if (provider != null)
                        {
                            _employersToCheck.Add(provider);
                        }

                        tempEmployerString = tempEmployerString.Substring(4);
                        z++;
                    }

                    // z counts the four-character chunks read, not the providers found. The first
                    // active user is therefore selected only when the stored string is empty, not
                    // when none of the ids matched.
                    if (z < 1)
                    {
                        _employersToCheck.Add(RallatoSysCache.Users.AllActive[0]);
                    }

                    _employerListBox.SelectedObjects = _employersToCheck.ToArray();
                }

                // Setting Checked raises CheckedChanged whenever the value changes, so these
                // assignments also enable or disable the dependent options and the Print button.
                PayrollRepChk.Checked = TCReportPreferences.IncludePayroll;
                ExportChk.Checked = TCReportPreferences.ExportToFile;
                InclDetailsChk.Checked = TCReportPreferences.IncludePayrollDetails;
                
                TimePunchRepChk.Checked = TCReportPreferences.TimePunchReportEnabled;
                NoPunchesChk.Checked = TCReportPreferences.ExcludeNoPunchDays;
                InclNotesChk.Checked = TCReportPreferences.IncludeNotes;
   
                NewPageChk.Checked = TCReportPreferences.NewPageForEachEmployee;
                
			}
			catch (Exception exc)
			{
				Console.WriteLine(
                    "There was an error applying defaults to the report settings " +
                    "control.   It may only be partially set.  : "
                    + exc.Message);
			}
            
			return;
        }
        
		private void TimePunchRepChk_CheckedChanged(
            object sender, 
            EventArgs e
            )
		{
			// This will enable the extra checkboxes given that the time card report has been selected.
			// It will also enable the print button if either the payroll report or time card report are
            //		selected

			if(TimePunchRepChk.Checked)
			{
				InclNotesChk.Enabled = true;
				NewPageChk.Enabled = true;
				NoPunchesChk.Enabled = true;
				RepPrintBtn.Enabled = true;
			}
			else
			{
				// Disable the various controls here
				InclNotesChk.Enabled = false;
				NewPageChk.Enabled = false;
				NoPunchesChk.Enabled = false;
				
				if(PayrollRepChk.Checked)
				{
					//	If any control is checked the print button should be enabled
					RepPrintBtn.Enabled = true;
				}
				else
				{
					//	No reports are selected so the print button needs to be disabled.
					RepPrintBtn.Enabled = false;
				}
			}

			return;
		}

		private void PayrollRepChk_CheckedChanged(object sender, EventArgs e)
		{
			// Handles checking and unchecking the payroll report check box.  Upon selection
			//	the payroll options must be enabled.  Again this also handles the 'printer'
			//	button's enabled state.

			if(PayrollRepChk.Checked)
			{
				InclDetailsChk.Enabled = true;
				ExportChk.Enabled = true;
				RepPrintBtn.Enabled = true;
			}
			else
			{
				InclDetailsChk.Enabled = false;
				ExportChk.Enabled = false;
				
				if(TimePunchRepChk.Checked)
				{
					//	If any control is checked the RepPrintBtn should be enabled
					RepPrintBtn.Enabled = true;
				}
				else
				{
					//	No reports are selected so the RepPrintBtn needs to be disabled.
					RepPrintBtn.Enabled = false;
				}
			}

			return;
		}
		
		#endregion

		#region Publics

		/// <summary>
		/// Rights are checked only when Password.Enabled() is true. A checked report the user has
		/// no right to is unchecked, which fires its CheckedChanged handler and makes the printer
		/// receive false for it. The method returns without printing only when neither report ends
		/// up allowed.
		/// </summary>
		private void RepPrintBtn_Click(object sender, System.EventArgs e)
		{
            string employersChecked = String.Empty;

            //  Make sure that the user is allowed to print...
            if (Password.Enabled())
            {
                bool payrollAllowed = false;
                bool timePunchAllowed = false;
                if (PayrollRepChk.Checked)
                {
                    if (Password.CheckRights(EPermission.TimeClockPrintPayrollRpt, 0))
                        payrollAllowed = true;
                    else
                        PayrollRepChk.Checked = false;
                }
                //  Check if time punch is allowed
                if (TimePunchRepChk.Checked)
                {
                    if (Password.CheckRights(EPermission.TimeClockPrintPunchRpt, 0))
                        timePunchAllowed = true;
                    else
                        TimePunchRepChk.Checked = false;
                }
                //  Stop if neither report is allowed
                if (!timePunchAllowed && !payrollAllowed)
                {
                    return;
                }
            }

            //  Print the requested reports
            foreach (string aProviderId in _employerListBox.GetSelectedProviderIdsExplict())
            {
                // Each id is followed by "~", so two selected ids "0012" and "0045" give
                // "0012~0045~". With nothing selected the string stays empty.
                employersChecked += aProviderId + "~";
            }

			// A false result from the printer call is reported to the user as a failure to load
			// the report library.
			if (
                !Printer.TimeClockReports(
                employersChecked,
                FromDatePicker.Value,
                ToDatePicker.Value,
                dateTimePicker1.Value,
                PayrollRepChk.Checked,
                InclDetailsChk.Checked,
                ExportChk.Checked,
                TimePunchRepChk.Checked,
                InclNotesChk.Checked,
                NewPageChk.Checked,
                NoPunchesChk.Checked
                )
               )
			{
				MessageBox.Show(
                    "Unable to load correct dll",
                    "Time Clock",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
        }
                
        /// <summary>
        /// Does nothing unless SaveDefaultChk is checked. The ids are joined with no separator,
        /// which is the format LoadPrinterDefault reads back in four-character chunks. When no
        /// employee is selected, the previously saved ids are kept.
        /// </summary>
        public void HandleSaveAsDefault()
		{
            if (SaveDefaultChk.Checked)
            {

                TCReportPreferences.IncludePayroll = PayrollRepChk.Checked;
                TCReportPreferences.ExportToFile = ExportChk.Checked;
                TCReportPreferences.IncludePayrollDetails = InclDetailsChk.Checked;

                if(_employerListBox.SelectedObjects.Count > 0)
                {
                    string tempIds = string.Empty;

                    foreach (string thisId in _employerListBox.GetSelectedProviderIds())
                    {
                        tempIds += thisId;
                    }

                    TCReportPreferences.ProviderIds = tempIds;
                }

                TCReportPreferences.TimePunchReportEnabled = TimePunchRepChk.Checked;
                TCReportPreferences.ExcludeNoPunchDays = NoPunchesChk.Checked;
                TCReportPreferences.IncludeNotes = InclNotesChk.Checked;

                TCReportPreferences.NewPageForEachEmployee = NewPageChk.Checked;
            }
		}

        /// <summary>
        /// Returns an empty array, and ApplySavedSettings below ignores its input, so this control
        /// adds nothing to the settings engine.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray saveSettings = new SettingsArray();
            return saveSettings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
        }

        /// <summary>
        /// Only the date parts are compared, so a From value later in the same day as To does not
        /// trigger a swap. When From falls after To, the two values are exchanged in full, times
        /// included; for example From 10 March and To 3 March become From 3 March and To 10 March.
        /// The handler is detached from both pickers during the swap and attached again afterwards.
        /// </summary>
        private void DatePicker_Validated(object sender, System.EventArgs e)
        {  
            if (this.FromDatePicker.Value.Date > this.ToDatePicker.Value.Date)
            {
                // Turn off validation handlers...
                this.FromDatePicker.Validated -= 
                    new System.EventHandler(this.DatePicker_Validated);
                this.ToDatePicker.Validated -=
                    new System.EventHandler(this.DatePicker_Validated);
    
                // Swap dates
                DateTime fromDate = this.FromDatePicker.Value;
                this.FromDatePicker.Value = this.ToDatePicker.Value;
                this.ToDatePicker.Value = fromDate;
    
                // Re-enable validation handlers...
                this.FromDatePicker.Validated +=
                    new System.EventHandler(this.DatePicker_Validated);
                this.ToDatePicker.Validated +=
                    new System.EventHandler(this.DatePicker_Validated);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// components is never assigned in InitializeComponent, so the null check is what keeps
        /// this from throwing.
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
		/// The table has two columns and four rows. The employee group spans rows 0 and 1 on the
		/// left, the date group is in row 2, and Save As Default is in row 3. On the right, the
		/// report date panel is in row 0, the report types group spans rows 1 and 2, and Print is
		/// in row 3. Both reports start checked, along with Include Notes and Include Details. No
		/// option starts disabled, so Print starts enabled until a CheckedChanged handler runs. The
		/// Validated and CheckedChanged handlers are attached here.
		/// </summary>
		private void InitializeComponent()
		{
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.SelReportTypesGrpBx = new System.Windows.Forms.GroupBox();
            this.ExportChk = new System.Windows.Forms.CheckBox();
            this.InclDetailsChk = new System.Windows.Forms.CheckBox();
            this.PayrollRepChk = new System.Windows.Forms.CheckBox();
            this.NoPunchesChk = new System.Windows.Forms.CheckBox();
            this.NewPageChk = new System.Windows.Forms.CheckBox();
            this.InclNotesChk = new System.Windows.Forms.CheckBox();
            this.TimePunchRepChk = new System.Windows.Forms.CheckBox();
            this.RepPrintBtn = new System.Windows.Forms.Button();
            this.SaveDefaultChk = new System.Windows.Forms.CheckBox();
            this.SelDateGrpBx = new System.Windows.Forms.GroupBox();
            this.ToDatePicker = new System.Windows.Forms.DateTimePicker();
            this.FromDatePicker = new System.Windows.Forms.DateTimePicker();
            this.RepToLbl = new System.Windows.Forms.Label();
            this.RepFromLbl = new System.Windows.Forms.Label();
            this.ReportDtLbl = new System.Windows.Forms.Label();
            this._employerListBox = new Rallato.Controls.Core.List.ProviderListControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SelReportTypesGrpBx.SuspendLayout();
            this.SelDateGrpBx.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(80, 3);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(101, 20);
            this.dateTimePicker1.TabIndex = 4;
            // 
            // SelReportTypesGrpBx
            // 
            this.SelReportTypesGrpBx.Controls.Add(this.ExportChk);
            this.SelReportTypesGrpBx.Controls.Add(this.InclDetailsChk);
            this.SelReportTypesGrpBx.Controls.Add(this.PayrollRepChk);
            this.SelReportTypesGrpBx.Controls.Add(this.NoPunchesChk);
            this.SelReportTypesGrpBx.Controls.Add(this.NewPageChk);
            this.SelReportTypesGrpBx.Controls.Add(this.InclNotesChk);
            this.SelReportTypesGrpBx.Controls.Add(this.TimePunchRepChk);
            this.SelReportTypesGrpBx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelReportTypesGrpBx.Location = new System.Drawing.Point(713, 35);
            this.SelReportTypesGrpBx.Name = "SelReportTypesGrpBx";
            this.tableLayoutPanel1.SetRowSpan(this.SelReportTypesGrpBx, 2);
            this.SelReportTypesGrpBx.Size = new System.Drawing.Size(241, 494);
            this.SelReportTypesGrpBx.TabIndex = 5;
            this.SelReportTypesGrpBx.TabStop = false;
            this.SelReportTypesGrpBx.Text = "Select Report Types";
            // 
            // ExportChk
            // 
            this.ExportChk.Location = new System.Drawing.Point(24, 198);
            this.ExportChk.Name = "ExportChk";
            this.ExportChk.Size = new System.Drawing.Size(200, 24);
            this.ExportChk.TabIndex = 6;
            this.ExportChk.Text = "&Export to File [tab-delimited, .txt]";
            // 
            // InclDetailsChk
            // 
            this.InclDetailsChk.Checked = true;
            this.InclDetailsChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InclDetailsChk.Location = new System.Drawing.Point(24, 170);
            this.InclDetailsChk.Name = "InclDetailsChk";
            this.InclDetailsChk.Size = new System.Drawing.Size(184, 24);
            this.InclDetailsChk.TabIndex = 5;
            this.InclDetailsChk.Text = "Incl&ude Details";
            // 
            // PayrollRepChk
            // 
            this.PayrollRepChk.Checked = true;
            this.PayrollRepChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PayrollRepChk.Location = new System.Drawing.Point(10, 142);
            this.PayrollRepChk.Name = "PayrollRepChk";
            this.PayrollRepChk.Size = new System.Drawing.Size(184, 24);
            this.PayrollRepChk.TabIndex = 4;
            this.PayrollRepChk.Text = "Pa&yroll Report";
            this.PayrollRepChk.CheckedChanged += new System.EventHandler(this.PayrollRepChk_CheckedChanged);
            // 
            // NoPunchesChk
            // 
            this.NoPunchesChk.Location = new System.Drawing.Point(25, 80);
            this.NoPunchesChk.Name = "NoPunchesChk";
            this.NoPunchesChk.Size = new System.Drawing.Size(212, 23);
            this.NoPunchesChk.TabIndex = 3;
            this.NoPunchesChk.Text = "E&xclude Days with no Punches/Notes";
            // 
            // NewPageChk
            // 
            this.NewPageChk.Location = new System.Drawing.Point(25, 107);
            this.NewPageChk.Name = "NewPageChk";
            this.NewPageChk.Size = new System.Drawing.Size(192, 24);
            this.NewPageChk.TabIndex = 2;
            this.NewPageChk.Text = "&New Page For Each Employee";
            // 
            // InclNotesChk
            // 
            this.InclNotesChk.Checked = true;
            this.InclNotesChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InclNotesChk.Location = new System.Drawing.Point(25, 52);
            this.InclNotesChk.Name = "InclNotesChk";
            this.InclNotesChk.Size = new System.Drawing.Size(104, 24);
            this.InclNotesChk.TabIndex = 1;
            this.InclNotesChk.Text = "&Include Notes";
            // 
            // TimePunchRepChk
            // 
            this.TimePunchRepChk.Checked = true;
            this.TimePunchRepChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TimePunchRepChk.Location = new System.Drawing.Point(10, 25);
            this.TimePunchRepChk.Name = "TimePunchRepChk";
            this.TimePunchRepChk.Size = new System.Drawing.Size(128, 24);
            this.TimePunchRepChk.TabIndex = 0;
            this.TimePunchRepChk.Text = "Time Punch &Report";
            this.TimePunchRepChk.CheckedChanged += new System.EventHandler(this.TimePunchRepChk_CheckedChanged);
            // 
            // RepPrintBtn
            // 
            this.RepPrintBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.RepPrintBtn.Location = new System.Drawing.Point(879, 536);
            this.RepPrintBtn.Name = "RepPrintBtn";
            this.RepPrintBtn.Size = new System.Drawing.Size(75, 23);
            this.RepPrintBtn.TabIndex = 6;
            this.RepPrintBtn.Text = "&Print";
            this.RepPrintBtn.Click += new System.EventHandler(this.RepPrintBtn_Click);
            // 
            // SaveDefaultChk
            // 
            this.SaveDefaultChk.Location = new System.Drawing.Point(8, 535);
            this.SaveDefaultChk.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.SaveDefaultChk.Name = "SaveDefaultChk";
            this.SaveDefaultChk.Size = new System.Drawing.Size(112, 24);
            this.SaveDefaultChk.TabIndex = 2;
            this.SaveDefaultChk.Text = "Sa&ve As Default";
            // 
            // SelDateGrpBx
            // 
            this.SelDateGrpBx.Controls.Add(this.ToDatePicker);
            this.SelDateGrpBx.Controls.Add(this.FromDatePicker);
            this.SelDateGrpBx.Controls.Add(this.RepToLbl);
            this.SelDateGrpBx.Controls.Add(this.RepFromLbl);
            this.SelDateGrpBx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelDateGrpBx.Location = new System.Drawing.Point(3, 447);
            this.SelDateGrpBx.Name = "SelDateGrpBx";
            this.SelDateGrpBx.Size = new System.Drawing.Size(704, 82);
            this.SelDateGrpBx.TabIndex = 1;
            this.SelDateGrpBx.TabStop = false;
            this.SelDateGrpBx.Text = "Select &Date";
            // 
            // ToDatePicker
            // 
            this.ToDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.ToDatePicker.Location = new System.Drawing.Point(48, 54);
            this.ToDatePicker.Name = "ToDatePicker";
            this.ToDatePicker.Size = new System.Drawing.Size(112, 20);
            this.ToDatePicker.TabIndex = 3;
            this.ToDatePicker.Validated += new System.EventHandler(this.DatePicker_Validated);
            // 
            // FromDatePicker
            // 
            this.FromDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.FromDatePicker.Location = new System.Drawing.Point(48, 24);
            this.FromDatePicker.Name = "FromDatePicker";
            this.FromDatePicker.Size = new System.Drawing.Size(112, 20);
            this.FromDatePicker.TabIndex = 1;
            this.FromDatePicker.Validated += new System.EventHandler(this.DatePicker_Validated);
            // 
            // RepToLbl
            // 
            this.RepToLbl.Location = new System.Drawing.Point(16, 54);
            this.RepToLbl.Name = "RepToLbl";
            this.RepToLbl.Size = new System.Drawing.Size(24, 16);
            this.RepToLbl.TabIndex = 2;
            this.RepToLbl.Text = "&To:";
            this.RepToLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RepFromLbl
            // 
            this.RepFromLbl.Location = new System.Drawing.Point(8, 24);
            this.RepFromLbl.Name = "RepFromLbl";
            this.RepFromLbl.Size = new System.Drawing.Size(40, 16);
            this.RepFromLbl.TabIndex = 0;
            this.RepFromLbl.Text = "&From:";
            this.RepFromLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ReportDtLbl
            // 
            this.ReportDtLbl.Location = new System.Drawing.Point(7, 3);
            this.ReportDtLbl.Name = "ReportDtLbl";
            this.ReportDtLbl.Size = new System.Drawing.Size(72, 23);
            this.ReportDtLbl.TabIndex = 3;
            this.ReportDtLbl.Text = "Rep&ort Date:";
            this.ReportDtLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _employerListBox
            // 
            this._employerListBox.AllowGroups = false;
            this._employerListBox.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this._employerListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._employerListBox.HideTitleColumn = true;
            this._employerListBox.Location = new System.Drawing.Point(3, 16);
            this._employerListBox.Name = "_employerListBox";
            this._employerListBox.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._employerListBox.Size = new System.Drawing.Size(698, 419);
            this._employerListBox.SmallImageList = null;
            this._employerListBox.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._employerListBox);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.tableLayoutPanel1.SetRowSpan(this.groupBox1, 2);
            this.groupBox1.Size = new System.Drawing.Size(704, 438);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "&Employees";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.RepPrintBtn, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.SelReportTypesGrpBx, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.SaveDefaultChk, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.SelDateGrpBx, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(957, 562);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.ReportDtLbl);
            this.panel1.Controls.Add(this.dateTimePicker1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(713, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(241, 26);
            this.panel1.TabIndex = 1;
            // 
            // TimeClockReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TimeClockReportControl";
            this.Size = new System.Drawing.Size(957, 562);
            this.SelReportTypesGrpBx.ResumeLayout(false);
            this.SelDateGrpBx.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        
    }
}
