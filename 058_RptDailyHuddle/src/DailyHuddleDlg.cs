/*
 * Shows the option form for the Daily Huddle report and, when started through the static Launch
 * methods, also builds the report from the options the user picks. Launch creates a DatabaseData
 * and a HuddleSettingManager and shows the form modally. On OK it copies the control values into a
 * HuddleOptions through GetThemeOptions and then GetNonThemeOptions, and passes them to
 * CreateReport. CreateReport runs the DatabaseData steps in a fixed order, binds six subreport
 * data sets, saves a zipped history copy, and then rebinds a fresh report for preview. Inside the
 * form, applying a theme writes options into the controls while a flag mutes list-box events, and
 * most control changes re-run the validations that enable or disable the OK button.
 */
namespace RptDailyHuddle
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;
    using Rallato.Common;
    using Rallato.Common.Controls.Core;
    using Rallato.Common.Helpers;
    using Rallato.Common.Interfaces.Settings;
    using Rallato.Controls.Core.DataProviders;
    using Rallato.Controls.Core.List;
    using Rallato.Controls.Core.Misc;
    using Rallato.Controls.PatientVisit;
    using Rallato.crPrint;
    using Rallato.ReportBase;
    using Rallato.SettingsEngine;
    using Rallato.SettingsEngine.Themes;
    using Rallato.Shared.Legacy;
    using Rallato.XMLEngine;
    using RptDailyHuddle.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    ///     This class displays the options to the user that are applied to the Daily Huddle report therefore determining
    ///     which sections and/or providers are included
    /// </summary>
    public class DailyHuddleDlg : ThemeFormBase, ISettingEngineAware
    {
        /// <summary>
        ///     This is the data against which the Daily Huddle report will be run
        /// </summary>
        private DatabaseData _databaseData;

        /// <summary>
        ///     Used to ignore list box events while inner control values are being changed
        /// </summary>
        private bool _ingoreListBoxEvents;

        /// <summary>
        ///     The Appointed Patient List Setup dialog box
        /// </summary>
        private AppointedPatListSetup _patListDlg;

        /// <summary>
        ///     Stores the settings manager for the Daily Huddle themes.
        /// </summary>
        private HuddleSettingManager _theInstance;

        /// <summary>
        ///     Added to store the value of Cover page checkbox so that when user has the List box in ignore mode it does not match
        ///     the last check box value.
        /// </summary>
        private bool _prevCheckStateOfCoverpage;

        /// <summary>
        /// Designer component container; Dispose releases it, along with the error provider that
        /// was created in it.
        /// </summary>
        private IContainer components;

        private DateTimePicker dateTimePickerHuddle;
        private GroupBox groupBox1;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private RadioButton radioButtonProcedureDate;
        private RadioButton radioButtonEntryDate;
        private GroupBox groupBox5;
        private CheckBox checkBoxHuddleSummary;
        private CheckBox checkBoxIncludeProcHygDetail;
        private CheckBox checkBoxIncludeProcDentDetail;
        private CheckBox checkBoxProduction;
        private CheckBox checkBoxApptNote;
        private CheckBox checkBoxIncludeSchedulingHygDetail;
        private CheckBox checkBoxIncludeSchedulingDentDetail;
        private CheckBox checkBoxScheduling;
        private CheckBox checkBoxIncludeNewPatDetail;
        private CheckBox checkBoxNewPatients;
        private CheckBox checkBoxCaseAcceptance;
        private CheckBox checkBoxCollections;
        private Button buttonSetup;
        private CheckBox checkBoxIncludePatientPhoneList;
        private CheckBox checkBoxIncludePatientSummary;
        private CheckBox checkBoxAppointedPatientsList;
        private GroupBox groupBox6;
        private NumericUpDown numericUpDownNumCopies;
        private CheckBox checkBoxCoverPage;
        private Label label1;
        private CheckBox checkBoxRouteSlip;
        private CheckBox checkBoxTomorrowsAppts;
        private CheckBox checkBoxTodaysAppts;
        private CheckBox checkBoxIncludeAllSchedPats;
        private Button btnHelp;
        private GroupBox groupBox7;
        private RadioButton radioIncludeDSTime;
        private RadioButton radioExcludeDSTime;
        /// <summary>
        /// The item order is relied on elsewhere: index 0 is "Route Slip" and index 1 is "Patient
        /// Visit Form", and CreateReport picks its batch path by that index.
        /// </summary>
        private ComboBox comboBoxSendTo;
        private Label label2;
        /// <summary>
        /// Shows the current validation message against the OK button; each Validate method either
        /// sets its message or clears it with an empty string.
        /// </summary>
        private RallatoErrorProvider _errorProvider;
        /// <summary>
        /// The dentist and hygienist lists raise SelectionChanged into one shared handler, which
        /// updates the cover page control and re-runs validation.
        /// </summary>
        private SimpleProviderListControl _listBoxDentists;
        private SimpleProviderListControl _listBoxHygienists;
        private GroupBox groupBox2;

        #region Launch

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the DailyHuddleDlg form.
        /// </summary>
        /// <param name="dbData">The database data which will be displayed in the dialog.</param>
        /// <param name="settingsMananger">The settings manager which will be used to retrieve theme information.</param>
        public DailyHuddleDlg(DatabaseData dbData, HuddleSettingManager settingsMananger)
            : base(
                "DailyHuddle",
                typeof(HuddleOptions),
                settingsMananger,
                EThemeManagerFlavor.ModuleColorScheme)
        {
            // Kept for the default theme, the task-mode checks in the Load and FormClosed
            // handlers, and the "ST" settings item read and written by the setting-engine methods.
            this._theInstance = settingsMananger;

            this.InitializeComponent();
            // The pattern comes from the current culture, so the picker follows the user's
            // regional short date, for example M/d/yyyy under en-US.
            string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            this.dateTimePickerHuddle.CustomFormat = format;
            this._databaseData = dbData;
            // The dialog data is loaded here, before the list controls get their data providers
            // and before any theme is applied to the controls.
            this._databaseData.LoadDialogData();
            // Left null so that the PatListDlg property builds the setup dialog lazily the first
            // time options are read, unless Setup_Click builds one first.
            this._patListDlg = null;
            // Starts as checked to match the designer default of the cover page checkbox, so
            // SetCoverPageControl restores checked until the user changes it.
            this._prevCheckStateOfCoverpage = true;
            // These four assignments override the designer values (button hidden, inactive
            // unchecked) for both provider lists, and they run before the data providers are
            // attached.
            this._listBoxDentists.ShowInactiveProviderButton = true;
            this._listBoxDentists.InactiveChecked = true;
            this._listBoxHygienists.ShowInactiveProviderButton = true;
            this._listBoxHygienists.InactiveChecked = true;
            // The data providers are attached only after the inactive-provider flags are set, so
            // the lists are filled with those flags already in place.
            this.FillDialogControls();
            ((Rallato.SettingsEngine.Themes.Manager)this._themeManager).AddTheme(true, this._theInstance.GetDefaultTheme());
        }

        #endregion

        //
        // Static Methods
        //
        #region Static Methods

        /// <summary>
        ///     Launches this dialog.
        /// </summary>
        /// <returns>True if it was successful, otherwise false.</returns>
        public static bool Launch()
        {
            // Equivalent to Launch(true, true): the form shows in the taskbar and the report is
            // created after OK.
            return Launch(true);
        }

        /// <summary>
        ///     Returns the current theme as an XML string.
        /// </summary>
        /// <returns>The current theme as an XML string.</returns>
        public string GetCurrentThemeXML()
        {
            // Serialises the settings manager's current theme; ApplySavedSettings reads the same
            // XML form back.
            var gen = new XLMGenerator();
            return gen.ToXML(this._theInstance.CurrentTheme);
        }

        /// <summary>
        ///     Parse the given options from an XML string.
        /// </summary>
        /// <param name="xml">The XML options string to parse.</param>
        /// <returns>The parsed options.</returns>
        public ITheme GetFromXML(string xml)
        {
            // ToClass is asked for a HuddleOptions, and the result is cast to it, so XML of
            // another shape surfaces as an exception from the generator or the cast rather than as
            // a null return.
            var gen = new XLMGenerator();
            var opts = (HuddleOptions) gen.ToClass(typeof(HuddleOptions), xml);
            return opts;
        }


        /// <summary>
        ///     Launches this dialog.
        /// </summary>
        /// <param name="InTaskbar">Whether to show the form in the taskbar.</param>
        /// <returns>True if it was successful, otherwise false.</returns>
        public static bool Launch(bool InTaskbar)
        {
            // Forwards with createReport set to true, so this overload always builds the report
            // after OK.
            return Launch(InTaskbar, true);
        }

        /// <summary>
        ///     Launches this dialog.
        /// </summary>
        /// <param name="InTaskbar">Whether to show the form in the taskbar.</param>
        /// <param name="createReport">Whether to create the report or not.</param>
        /// <returns>True if it was successful, otherwise false.</returns>
        public static bool Launch(bool InTaskbar, bool createReport)
        {
            // Stays false on Cancel, on any exception, and when CreateReport reports that it did
            // not finish.
            bool theMainReportRan = false;
            try
            {
                var dbData = new DatabaseData();
                var theInstance = new HuddleSettingManager();
                // The using block disposes the form once ShowDialog returns, because a form shown
                // with ShowDialog is not disposed on close by WinForms; CreateReport runs inside
                // the block, so the form is still usable as the owner of the status window.
                using (var DailyHuddleDlg = new DailyHuddleDlg(dbData, theInstance))
                {
                    DailyHuddleDlg.ShowInTaskbar = InTaskbar;
                    DailyHuddleDlg.Icon = Resources.PracDiagFinal;
                    // A fresh options object that the two Get calls below fill in; it is not the
                    // manager's current theme.
                    var huddleOptions = new HuddleOptions();

                    if (DailyHuddleDlg.ShowDialog() == DialogResult.OK)
                    {
                        // Theme options first, then non-theme options; the theme pass also pulls
                        // the Scheduled Patients setup values through PatListDlg, and the second
                        // pass adds the date and the visible provider IDs.
                        DailyHuddleDlg.GetThemeOptions(ref huddleOptions);
                        DailyHuddleDlg.GetNonThemeOptions(ref huddleOptions);
                        // With createReport false, a caller gets true just for the user pressing
                        // OK, and can run CreateReport itself later with its own options.
                        if (createReport)
                        {
                            theMainReportRan = CreateReport(DailyHuddleDlg, true, huddleOptions, dbData);
                        }
                        else
                        {
                            theMainReportRan = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the dialog or the report is shown as a plain message,
                // and the method returns false.
                MessageBox.Show(ex.Message);
            }

            return theMainReportRan;
        }

        /// <summary>
        ///     Do the actual report creation.
        /// </summary>
        /// <param name="theRunningForm">The form on which the report should be shown.</param>
        /// <param name="runPreview">True to show the report preview, false otherwise.</param>
        /// <param name="huddleOptions">The huddle report options to use.</param>
        /// <param name="dbData">The data to run the report on.</param>
        /// <returns>True if the report ran, false otherwise.</returns>
        public static bool CreateReport(Form theRunningForm, bool runPreview, HuddleOptions huddleOptions, DatabaseData dbData)
        {
            // Becomes true only after the preview dialog has been prepared on the success path.
            bool theMainReportRan = false;
            // DatabaseData steps return true on error, so each later step runs only while this is
            // still false.
            bool error = false;
            ReportStatusForm reportStatus = null;

            try
            {
                // Index 1 is the Patient Visit Form choice. TodaysAppointments encodes the day
                // checkboxes as 1 today, 2 tomorrow, 3 both, so for example 3 passes true and
                // true. This runs before the status window appears and before
                // InitStructuresAndDates.
                if (huddleOptions.SendToBatchIndex == 1 && huddleOptions.RouteSlip)
                {
                    SendToPatientVisit(
                        dbData, 
                        huddleOptions.TodaysAppointments == 1 || huddleOptions.TodaysAppointments == 3, 
                        huddleOptions.TodaysAppointments == 2 || huddleOptions.TodaysAppointments == 3);
                }

                PrintPreviewDlg crPrintDlg;
                // The status form is created inside the try block, so the catch below can close it
                // if a later step throws.
                reportStatus = new ReportStatusForm();
                reportStatus.SetDialogTitle("Processing Daily Huddle Report");
                reportStatus.SetMessageBoxTitle("Daily Huddle Report");
                reportStatus.SetupAndShow(theRunningForm, "Starting Time - " + DateTime.Now, false, 11, true);

                ////STEP 1
                if (!reportStatus.ShowProgress("Setting All Options - " + DateTime.Now))
                {
                    throw new Exception("Operation canceled");
                }

                // Moves the step's progress bar and pauses briefly so the update is visible before
                // the step is marked complete.
                reportStatus.UpdateProgress(75, "Process Progress -");
                Thread.Sleep(100);
                reportStatus.UpdateProgress(76, "Process Progress -");
                reportStatus.MarkProcessProgressComplete();
                ////STEP 2
                if (!reportStatus.ShowProgress("Initialize Structures And Dates - " + DateTime.Now))
                {
                    throw new Exception("Operation canceled");
                }

                reportStatus.UpdateProgress(75, "Process Progress -");
                Thread.Sleep(100);
                reportStatus.UpdateProgress(76, "Process Progress -");

                // The initialisation step uses the options chosen in the dialog; a true result
                // skips loading, the summaries and report construction, and leads to the else
                // branch that only closes the status window.
                error = dbData.InitStructuresAndDates(huddleOptions);

                reportStatus.MarkProcessProgressComplete();
                
                if (!error)
                {
                    // The status form is passed in so the load can report its own progress and can
                    // be cancelled through it.
                    error = dbData.LoadDatabaseData(reportStatus);
                }

                if (!error)
                {
                    // Summary information is computed only from data that loaded without error.
                    error = dbData.SetAllSummaryInfo();
                }

                if (!error)
                {
                    // Index 0 is the Route Slip choice; SendRouteToBatch also checks the RouteSlip
                    // flag in the filter options, so nothing is sent when Send is unchecked.
                    if (huddleOptions.SendToBatchIndex == 0)
                    {
                        SendRouteToBatch(dbData);
                    }

                    ////CREATE THE MAIN REPORTS
                    if (!reportStatus.ShowProgress("Construct Report - " + DateTime.Now))
                    {
                        throw new Exception("Operation canceled");
                    }

                    reportStatus.UpdateProgress(75, "Process Progress -");
                    reportStatus.UpdateProgress(76, "Process Progress -");

                    // Each formatter below is built from the loaded data, and its data set is
                    // bound to the subreport of the same name; a name missing from the report
                    // would throw and end in the catch block.
                    var m_mainReport = new MainReport();

                    var m_mainFormatter = new MainReportFormatter(dbData);

                    var m_coverPageFormatter = new CoverPageFormatter(dbData);
                    m_mainReport.Subreports["CoverPage.rpt"].SetDataSource(m_coverPageFormatter.m_coverPageDataSet);

                    var m_providerDetailFormatter = new ProviderDetailFormatter(dbData);
                    m_mainReport.Subreports["ProviderDetailRpt.rpt"].SetDataSource(m_providerDetailFormatter.m_DataSet);

                    var m_huddleSummaryFormatter = new HuddleSummaryFormatter(dbData);
                    m_mainReport.Subreports["HuddleSummary.rpt"]
                        .SetDataSource(m_huddleSummaryFormatter.m_HuddleSummaryDataSet);

                    var m_patientSummaryFormatter = new PatientSummaryFormatter(dbData);
                    m_mainReport.Subreports["PatientSummaryRpt.rpt"]
                        .SetDataSource(m_patientSummaryFormatter.m_patientSummaryDataSet);

                    var m_scheduledPatListFormatter = new ScheduledPatListFormatter(dbData);
                    m_mainReport.Subreports["ScheduledPatList.rpt"]
                        .SetDataSource(m_scheduledPatListFormatter.m_scheduledPatListDataSet);

                    var m_phoneNumberFormatter = new PhoneNumbersFormatter(dbData);
                    m_mainReport.Subreports["PhoneNumbersRpt.rpt"]
                        .SetDataSource(m_phoneNumberFormatter.m_phoneNumbersDataSet);

                    // The history copy is exported from this first report instance before any
                    // preview is shown.
                    SaveHuddleHistoryReport(m_mainReport, m_mainFormatter);

                    // The exported instance is closed and disposed, and a new MainReport is bound
                    // to the same formatter data sets, so the preview does not reuse the report
                    // object that was exported.
                    m_mainReport.Close();
                    m_mainReport.Dispose();

                    m_mainReport = new MainReport();
                    m_mainReport.Subreports["CoverPage.rpt"].SetDataSource(m_coverPageFormatter.m_coverPageDataSet);
                    m_mainReport.Subreports["ProviderDetailRpt.rpt"]
                        .SetDataSource(m_providerDetailFormatter.m_DataSet);
                    m_mainReport.Subreports["HuddleSummary.rpt"]
                        .SetDataSource(m_huddleSummaryFormatter.m_HuddleSummaryDataSet);
                    m_mainReport.Subreports["PatientSummaryRpt.rpt"]
                        .SetDataSource(m_patientSummaryFormatter.m_patientSummaryDataSet);
                    m_mainReport.Subreports["ScheduledPatList.rpt"]
                        .SetDataSource(m_scheduledPatListFormatter.m_scheduledPatListDataSet);
                    m_mainReport.Subreports["PhoneNumbersRpt.rpt"]
                        .SetDataSource(m_phoneNumberFormatter.m_phoneNumbersDataSet);
                    // Closing the status window before the preview opens; setting it to null stops
                    // the catch block from finishing it a second time if the preview code throws.
                    reportStatus.Finish(theRunningForm);
                    reportStatus = null;
                    CR_Runner.ResetDialog();

                    // The main formatter's data set drives the top-level report, and the
                    // subreports keep the data sets bound above.
                    crPrintDlg = CR_Runner.GetPrintPreviewDlg(m_mainFormatter.m_mainDataSet, m_mainReport);
                    crPrintDlg.ExportDocumentToFile("fileName", ExportFormatType.CrystalReport);
                    if (runPreview)
                    {
                        // The copy count is read from the filter options held by dbData, not from
                        // the huddleOptions argument; collation is always on.
                        crPrintDlg.NumCopies = dbData.m_filterOptions.NumCopies;
                        crPrintDlg.Collate = true;
                        crPrintDlg.PreviewReport();
                    }

                    // Reached only after the preview dialog has been set up, whether or not a
                    // preview was shown.
                    theMainReportRan = true;
                }
                else
                {
                    // A DatabaseData step reported an error, so the status window is closed and
                    // the method returns false without building a report.
                    reportStatus.Finish(theRunningForm);
                }
            }
            catch (Exception ex)
            {
                // Exceptions here, cancellation included, go only to the console; the caller sees
                // just the false return value.
                Console.WriteLine(ex.Message);
                if (reportStatus != null)
                {
                    reportStatus.Finish(theRunningForm);
                }
            }

            return theMainReportRan;
        }

        /// <summary>
        ///     Send the given data to the Batch proessing form.
        /// </summary>
        /// <param name="dbData">The data to send.</param>
        private static void SendRouteToBatch(DatabaseData dbData)
        {
            // Route slips are sent only when the Send option is set in the filter options held by
            // dbData.
            if (dbData.m_filterOptions.RouteSlip)
            {
                var sender = new RouteSlipBuilder(dbData);
                sender.SendRouteSlipToBatch();

                // Refreshes the print module window so that the batch entries just sent can show
                // there.
                LegacyFuncs.RefreshLegacyWindow(Rallato.Common.EPelneroModule.PrintModule);
            }
        }

        /// <summary>
        ///     Send todays appointments to patient visit screen
        /// </summary>
        /// <param name="dbData">The given data.</param>
        /// <param name="printTodaysVisits">Specifies whether to print todays visits.</param>
        /// <param name="printTomorrowsVisits">Specifies whether to print tomorrows visits.</param>
        private static void SendToPatientVisit(DatabaseData dbData, bool printTodaysVisits, bool printTomorrowsVisits)
        {
            // The patient visit form is constructed with 0, kept invisible and told to close once
            // loaded, so ShowDialog returns after its load work finishes; the using block then
            // disposes it.
            using (var patVisitForm = new PatientVisitForm(0))
            {
                patVisitForm.Visible = false;
                patVisitForm._closeAfterLoad = true;
                patVisitForm._printTodaysVisitsOnly = printTodaysVisits;
                patVisitForm._printTomorrowsVisits = printTomorrowsVisits;
                // The tomorrow date is read from dbData at the point of this call, which in
                // CreateReport comes before InitStructuresAndDates runs.
                patVisitForm._tomorrowsDate = dbData.m_tomorrowDate;

                patVisitForm.ShowDialog();
            }
        }

        /// <summary>
        ///     Save the daily huddle report to a file location.
        /// </summary>
        /// <param name="m_mainReport">The main report</param>
        /// <param name="m_mainFormatter">The main report formatter</param>
        private static void SaveHuddleHistoryReport(MainReport m_mainReport, MainReportFormatter m_mainFormatter)
        {
            // The history folder and zip are keyed by the current clock time, not by the huddle
            // date chosen in the dialog.
            DateTime huddleDate = DateTime.Now;

            // For example, if GetHuddleReportPath returns a folder F, the export goes to
            // F\MainHuddle.RPT.
            string reportFileName = HuddleUtilities.GetHuddleReportPath(huddleDate) + "\\" + "MainHuddle.RPT";

            // save main report for history
            PrintPreviewDlg crPrintDlg = CR_Runner.GetPrintPreviewDlg(m_mainFormatter.m_mainDataSet, m_mainReport);
            // The report is assigned to the preview dialog before export, so the file holds this
            // exact report instance with its subreports already bound.
            crPrintDlg.InternalReport = m_mainReport;
            crPrintDlg.ExportDocumentToFile(reportFileName, ExportFormatType.CrystalReport);

            var theReports = new List<string>();
            // One file is passed to the zip step under the same timestamp as the folder.
            theReports.Add(reportFileName);

            HuddleUtilities.ZipHuddleFiles(theReports, huddleDate);

            // After zipping only the archive is kept; the existence check avoids an exception when
            // the export did not produce the file.
            if (File.Exists(reportFileName))
            {
                File.Delete(reportFileName);
            }
        }

        #endregion

        #endregion

        //
        // Methods
        //
        #region Methods

        /// <summary>
        ///     This method populates the columns listed in the dialog with the appropriate data as supplied in the DatabaseData
        ///     instance
        /// </summary>
        private void FillDialogControls()
        {
            // Each list gets its own provider type, which fills it with dentists or with
            // hygienists.
            this._listBoxDentists.DataSourceProvider = new DentistDataProvider();
            this._listBoxHygienists.DataSourceProvider = new HygenistDataProvider();
        }

        /// <summary>
        ///     Sets and enables/disables the cover page check box control
        /// </summary>
        private void SetCoverPageControl()
        {
            // The user may choose the cover page only while every dentist and every hygienist is
            // checked; for any partial selection the cover page is forced on and locked.
            if (this._listBoxDentists.AllChecked && this._listBoxHygienists.AllChecked)
            {
                this.checkBoxCoverPage.Enabled = true;
                // Restores the user's last free choice; this assignment raises
                // CoverPage_CheckedChanged, which records the value again when list events are not
                // muted.
                this.checkBoxCoverPage.Checked = this._prevCheckStateOfCoverpage;
            }
            else
            {
                // Checked is set before the box is disabled; the change still raises
                // CoverPage_CheckedChanged, which stores true as the remembered state unless list
                // events are muted.
                this.checkBoxCoverPage.Checked = true;
                this.checkBoxCoverPage.Enabled = false;
            }
        }

        /// <summary>
        ///     Applies supplied theme to the dialog box, filling the appropriate columns with data from supplied theme
        /// </summary>
        /// <param name="theme">Theme to apply to dialog box</param>
        protected override void ApplyThemeToDialog(ITheme theme)
        {
            // The base class passes the selected theme, which is always treated as HuddleOptions;
            // another ITheme type would throw an invalid cast here.
            var options = (HuddleOptions) theme;

            _databaseData.m_filterOptions = options;

            // Two radio buttons in one group, set to opposite values so exactly one is checked.
            radioButtonEntryDate.Checked = options.ByEntryDate;
            radioButtonProcedureDate.Checked = !options.ByEntryDate;

            // While this is true, selection changes in the provider lists and cover page changes
            // are ignored, so applying a theme neither marks it modified nor overwrites the
            // remembered cover page state.
            this._ingoreListBoxEvents = true;

            // A null ID list clears the selection instead of setting items from it.
            this.SelectedDentistIds = options.DentistsSelected;
            // Raises the Idle event so handlers attached to it run between setting the selected
            // IDs and setting AllChecked.
            Application.RaiseIdle(EventArgs.Empty);
            // AllChecked is applied after the ID list, so a theme with AllDentists true ends up
            // fully checked whatever IDs it saved.
            this._listBoxDentists.AllChecked = options.AllDentists;
            this.SelectedHygienistIds = options.HygienistsSelected;
            Application.RaiseIdle(EventArgs.Empty);
            this._listBoxHygienists.AllChecked = options.AllHygienists;
            Application.RaiseIdle(EventArgs.Empty);

            // List events are live again from here; the checkbox assignments below raise their
            // normal CheckedChanged handlers.
            this._ingoreListBoxEvents = false;

            checkBoxHuddleSummary.Checked = options.DailyHuddleSummary;
            checkBoxApptNote.Checked = options.AppointmentNote;
            checkBoxProduction.Checked = options.Production;
            checkBoxIncludeProcDentDetail.Checked = options.IncludeProcDentDetail;
            checkBoxIncludeProcHygDetail.Checked = options.IncludeProcHygDetail;
            checkBoxCollections.Checked = options.Collections;
            checkBoxCaseAcceptance.Checked = options.CaseAcceptance;
            checkBoxNewPatients.Checked = options.NewPatients;
            checkBoxIncludeNewPatDetail.Checked = options.IncludeNewPatDetail;
            checkBoxScheduling.Checked = options.Scheduling;
            checkBoxIncludeSchedulingDentDetail.Checked = options.IncludeSchedulingDentDetail;
            checkBoxIncludeSchedulingHygDetail.Checked = options.IncludeSchedulingHygDetail;
            checkBoxAppointedPatientsList.Checked = options.ScheduledPatientsList;
            checkBoxIncludePatientSummary.Checked = options.ScheduledPatientSummary;
            checkBoxIncludeAllSchedPats.Checked = options.IncludeAllScheduledPatients;
            checkBoxIncludePatientPhoneList.Checked = options.IncludePatientPhoneList;
            checkBoxCoverPage.Checked = options.CoverPage;
            // Keeps the remembered cover page state in step with the theme, because
            // CoverPage_CheckedChanged did not record it while list events were ignored; here the
            // flag is already false, so the handler records it too.
            _prevCheckStateOfCoverpage = options.CoverPage;
            checkBoxRouteSlip.Checked = options.RouteSlip;
            // A stored index is clamped to the combo range; for example -1 becomes 0, and 5 with
            // the two designer items becomes 1.
            int sendToIndex = options.SendToBatchIndex;
            if (sendToIndex < 0)
            {
                sendToIndex = 0;
            }

            if (sendToIndex > comboBoxSendTo.Items.Count - 1)
            {
                sendToIndex = comboBoxSendTo.Items.Count - 1;
            }

            comboBoxSendTo.SelectedIndex = sendToIndex;

            // Two radio buttons, set to opposite values from one flag.
            radioExcludeDSTime.Checked = !options.IncludeDoubleScheduledTime;
            radioIncludeDSTime.Checked = options.IncludeDoubleScheduledTime;

            // Both boxes are cleared first, so any TodaysAppointments value other than 1, 2 or 3,
            // including 0, leaves both unchecked.
            checkBoxTodaysAppts.Checked = false;
            checkBoxTomorrowsAppts.Checked = false;
            if (options.TodaysAppointments == 1)
            {
                checkBoxTodaysAppts.Checked = true;
            }
            else if (options.TodaysAppointments == 2)
            {
                checkBoxTomorrowsAppts.Checked = true;
            }
            else if (options.TodaysAppointments == 3)
            {
                checkBoxTodaysAppts.Checked = true;
                checkBoxTomorrowsAppts.Checked = true;
            }

            // Clamped to the control's range before assignment, because NumericUpDown throws for
            // values out of range; the designer minimum is 1, so a stored 0 becomes 1, and the
            // maximum keeps its default.
            int numCopies = options.NumCopies;
            if (numCopies < this.numericUpDownNumCopies.Minimum)
            {
                numCopies = (int)this.numericUpDownNumCopies.Minimum;
            }

            if (numCopies > this.numericUpDownNumCopies.Maximum)
            {
                numCopies = (int)this.numericUpDownNumCopies.Maximum;
            }

            this.numericUpDownNumCopies.Value = numCopies;
            _databaseData.m_filterOptions = options;
            // Replaces the filter options set earlier in this method with the result of
            // options.Copy().
            this.ApplyAppointedPatListSetupOptions(options);

            // Enabled states are derived after all checked values are set, so they match the newly
            // applied theme.
            this.EnableDailyHuddleSummaryControls(checkBoxHuddleSummary.Checked);
            checkBoxIncludeAllSchedPats.Enabled = checkBoxIncludePatientSummary.Checked;
            // Done here because checkBoxRouteSlip_CheckedChanged is wired to the Click event,
            // which a programmatic Checked change does not raise.
            checkBoxTodaysAppts.Enabled = checkBoxRouteSlip.Checked;
            checkBoxTomorrowsAppts.Enabled = checkBoxRouteSlip.Checked;
            EnableSetupButton();
            // Refreshes the OK button and the error message for the applied theme.
            DoValidations();
        }

        /// <summary>
        ///     Takes the given options and applied them to the Appointed Patient List Setup dialog box
        /// </summary>
        /// <param name="options">The options to apply</param>
        private void ApplyAppointedPatListSetupOptions(HuddleOptions options)
        {
            // The setup dialog is built from _databaseData, so this is where it picks up the
            // theme's Scheduled Patients settings.
            this._databaseData.m_filterOptions = options.Copy();
        }

        /// <summary>
        ///     Obtains the theme data from the dialog box, filling supplied theme object with the dialog box data
        /// </summary>
        /// <param name="theme">Theme to fill with data from dialog box</param>
        protected override void GetThemeFromDialog(ref ITheme theme)
        {
            // The caller's object is filled in place through the cast; the reassignment at the end
            // leaves the same reference.
            var options = (HuddleOptions) theme;

            options.ByEntryDate = radioButtonEntryDate.Checked;
            options.AllDentists = this._listBoxDentists.AllChecked;
            options.AllHygienists = this._listBoxHygienists.AllChecked;
            // Explicit IDs are stored alongside the AllChecked flags; ApplyThemeToDialog restores
            // the IDs first and then lets AllChecked override them.
            options.DentistsSelected = this.SelectedDentistIds;
            options.HygienistsSelected = this.SelectedHygienistIds;

            options.DailyHuddleSummary = checkBoxHuddleSummary.Checked;
            options.AppointmentNote = checkBoxApptNote.Checked;
            options.Production = checkBoxProduction.Checked;
            options.IncludeProcDentDetail = checkBoxIncludeProcDentDetail.Checked;
            options.IncludeProcHygDetail = checkBoxIncludeProcHygDetail.Checked;
            options.Collections = checkBoxCollections.Checked;
            options.CaseAcceptance = checkBoxCaseAcceptance.Checked;
            options.NewPatients = checkBoxNewPatients.Checked;
            options.IncludeNewPatDetail = checkBoxIncludeNewPatDetail.Checked;
            options.Scheduling = checkBoxScheduling.Checked;
            options.IncludeSchedulingDentDetail = checkBoxIncludeSchedulingDentDetail.Checked;
            options.IncludeSchedulingHygDetail = checkBoxIncludeSchedulingHygDetail.Checked;
            options.ScheduledPatientsList = checkBoxAppointedPatientsList.Checked;
            options.ScheduledPatientSummary = checkBoxIncludePatientSummary.Checked;
            options.IncludeAllScheduledPatients = checkBoxIncludeAllSchedPats.Checked;
            options.IncludePatientPhoneList = checkBoxIncludePatientPhoneList.Checked;
            options.CoverPage = checkBoxCoverPage.Checked;
            options.RouteSlip = checkBoxRouteSlip.Checked;
            // The SelectedIndex is stored as is; ApplyThemeToDialog clamps it when read back, so
            // -1 with nothing selected restores as 0.
            options.SendToBatchIndex = comboBoxSendTo.SelectedIndex;

            // Encodes the two day boxes only while Send is checked: both gives 3, tomorrow only 2,
            // today only 1, otherwise 0; for example Send with only Tomorrow checked stores 2.
            options.TodaysAppointments = 0;
            if (!checkBoxRouteSlip.Checked)
            {
                options.TodaysAppointments = 0;
            }
            else if (checkBoxTomorrowsAppts.Checked && checkBoxTodaysAppts.Checked)
            {
                options.TodaysAppointments = 3;
            }
            else if (checkBoxTomorrowsAppts.Checked)
            {
                options.TodaysAppointments = 2;
            }
            else if (checkBoxTodaysAppts.Checked)
            {
                options.TodaysAppointments = 1;
            }

            // The control value is a decimal; the cast keeps the whole number, which the designer
            // steps by 1.
            options.NumCopies = (int)this.numericUpDownNumCopies.Value;
            options.IncludeDoubleScheduledTime = radioIncludeDSTime.Checked;

            // Reads the Scheduled Patients setup values; if Setup was never clicked, PatListDlg
            // builds a setup dialog from _databaseData first.
            this.GetAppointedPatListSetupOptions(ref options);

            theme = options;
        }

        /// <summary>
        ///     Obtains the Appointed Patient List Setup options from the user input
        /// </summary>
        /// <param name="options">Huddle options object to fill with data from user input</param>
        private void GetAppointedPatListSetupOptions(ref HuddleOptions options)
        {
            // SaveHuddleOptions writes into the caller's options object through the ref parameter.
            this.PatListDlg.SaveHuddleOptions(ref options);
        }

        /// <summary>
        ///     Returns List of Ids of all visible Dentists
        /// </summary>
        public List<string> AllDentistIDs
        {
            get
            {
                // Every visible provider's ID, whether selected or not; GetNonThemeOptions passes
                // this list to the report.
                return this._listBoxDentists.AllVisibleProviderIds;
            }
        }

        /// <summary>
        ///     Returns List of Ids of all visible Hygienists
        /// </summary>
        public List<string> AllHygienistIDs
        {
            get
            {
                return this._listBoxHygienists.AllVisibleProviderIds;
            }
        }

        /// <summary>
        ///     Sets/Returns List of IDs of Dentists
        /// </summary>
        private List<string> SelectedDentistIds
        {
            get
            {
                // Only the explicitly selected IDs, which the theme stores next to the AllChecked
                // flag.
                return this._listBoxDentists.GetSelectedProviderIdsExplict();
            }

            set
            {
                // null is treated as "nothing selected" rather than passed on to the list control.
                if (value != null)
                {
                    this._listBoxDentists.SetSelectedItemsFromIdList(value.ToArray());
                }
                else
                {
                    this._listBoxDentists.ClearSelectedItems();
                }
            }
        }

        /// <summary>
        ///     Sets/Returns List of IDs of Hygienists
        /// </summary>
        private List<string> SelectedHygienistIds
        {
            get
            {
                return this._listBoxHygienists.GetSelectedProviderIdsExplict();
            }

            set
            {
                if (value != null)
                {
                    this._listBoxHygienists.SetSelectedItemsFromIdList(value.ToArray());
                }
                else
                {
                    this._listBoxHygienists.ClearSelectedItems();
                }
            }
        }

        /// <summary>
        ///     Returns the huddle date in the DateTimePicker
        /// </summary>
        public DateTime HuddleDate
        {
            get
            {
                // The date chosen as "today" for the report; it is read only by GetNonThemeOptions
                // and is not part of the theme.
                return this.dateTimePickerHuddle.Value;
            }
        }

        /// <summary>
        ///     Obtains the current options applied to the Daily Huddle report in a HuddleOptions instance
        /// </summary>
        /// <param name="options">HuddleOptions to be filled with the dialog box values</param>
        public void GetThemeOptions(ref HuddleOptions options)
        {
            // A ref argument must match the parameter type exactly, so the options are passed
            // through an ITheme variable; GetThemeFromDialog fills the same object, so the
            // caller's options receive the values.
            ITheme theme = options;
            this.GetThemeFromDialog(ref theme);
        }

        /// <summary>
        ///     Gets the various options that are not associated with the theme
        ///     like the selected providers and date.
        /// </summary>
        /// <param name="options">The options object to set the values in.</param>
        public void GetNonThemeOptions(ref HuddleOptions options)
        {
            // Values that change from run to run are kept out of the theme: the huddle date and
            // the full lists of visible dentist and hygienist IDs.
            options.HuddleDate = this.HuddleDate;
            options.AllDentistIDs = this.AllDentistIDs;
            options.AllHygienistIDs = this.AllHygienistIDs;
        }

        /// <summary>
        /// The up down num copies_ enter.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void UpDownNumCopies_Enter(object sender, EventArgs e)
        {
            // Selects the whole text on entry, so typing replaces the copy count instead of adding
            // to it.
            this.numericUpDownNumCopies.Select(0, this.numericUpDownNumCopies.Text.Length);
        }

        /// <summary>
        ///     This method Displays the Appointed Patient List Setup dialog box
        /// </summary>
        private void Setup_Click(object sender, EventArgs e)
        {
            // Each click creates a new setup dialog from _databaseData and replaces any earlier
            // one, so PatListDlg later reads values from the most recent setup.
            this._patListDlg = new AppointedPatListSetup(this._databaseData);

            if (this._patListDlg.ShowDialog() == DialogResult.OK)
            {
                // The theme is marked modified only when the user confirmed with OK and the setup
                // dialog reports a change.
                if (this._patListDlg.m_somethingChanged)
                {
                    this.SetThemeModifiedBit();
                }
            }
        }

        /// <summary>
        ///     Property for the Constructed Appointed Patient List Setup dialog box
        /// </summary>
        private AppointedPatListSetup PatListDlg
        {
            get
            {
                // Created on first use so that GetThemeFromDialog can read setup values even when
                // the user never opened Setup.
                if (this._patListDlg == null)
                {
                    this._patListDlg = new AppointedPatListSetup(this._databaseData);
                }

                return this._patListDlg;
            }
        }

        #endregion

        // ISettingEngineAware

        #region ISettingEngine

        /// <summary>
        ///     Get the array to save to the setting engine.
        /// </summary>
        /// <returns>The current array.</returns>
        public SettingsArray GetSaveSettings()
        {
            // Saves the form's window information, and adds the current theme as XML under key
            // "ST" only when a theme exists.
            var settings = new SettingsArray();
            settings.AddFormInfo(this, true, false);

            if (this._theInstance.CurrentTheme != null)
            {
                var gen = new XLMGenerator();
                settings.AddItem("ST", gen.ToXML(this._theInstance.CurrentTheme), false);
            }

            return settings;
        }

        /// <summary>
        ///     Apply the saved settings to this form.
        /// </summary>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            // The window information is applied first; the theme is replaced only when an "ST"
            // item is present.
            settings.ApplyFormInfo(this);

            var theme = settings.GetItem<string>("ST");
            if (theme != null)
            {
                try
                {
                    var gen = new XLMGenerator();
                    // A theme that fails to parse is logged to the console and replaced by the
                    // manager's default theme, so startup does not fail on bad saved XML.
                    this._theInstance.CurrentTheme = (HuddleOptions) gen.ToClass(typeof(HuddleOptions), theme);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error loading startup theme, defaulting to default : " + ex.Message);
                    this._theInstance.CurrentTheme = this._theInstance.GetDefaultTheme();
                }
            }
        }

        #endregion

        //
        // Event Handlers
        //
        #region Event Handlers

        private void EventSomethingChanged(object sender, EventArgs e)
        {
            // Shared handler for controls without their own logic: marks the theme modified and
            // refreshes the OK button.
            this.SetThemeModifiedBit();
            DoValidations();
        }

        private void checkBoxHuddleSummary_CheckedChanged(object sender, EventArgs e)
        {
            this.SetThemeModifiedBit();
            // Turning the summary off disables all of its options and their detail boxes; turning
            // it on re-enables the detail boxes only for options that are checked.
            EnableDailyHuddleSummaryControls(checkBoxHuddleSummary.Checked);
            DoValidations();
        }

        /// <summary>
        /// Sets the six summary options to one state and cascades to the detail boxes of
        /// Production, New Patients and Scheduling.
        /// </summary>
        private void EnableDailyHuddleSummaryControls(bool enabled)
        {
            checkBoxApptNote.Enabled = enabled;
            checkBoxProduction.Enabled = enabled;
            EnableProductionControls(enabled);
            checkBoxCollections.Enabled = enabled;
            checkBoxCaseAcceptance.Enabled = enabled;
            checkBoxNewPatients.Enabled = enabled;
            EnableNewPatientsControls(enabled);
            checkBoxScheduling.Enabled = enabled;
            EnableSchedulingControls(enabled);
        }

        private void EnableProductionControls(bool enabled)
        {
            // Detail boxes are enabled only when their parent is enabled and Production is
            // checked; for example summary on with Production off leaves both disabled.
            if (enabled && checkBoxProduction.Checked)
            {
                checkBoxIncludeProcDentDetail.Enabled = true;
                checkBoxIncludeProcHygDetail.Enabled = true;
            }
            else
            {
                checkBoxIncludeProcDentDetail.Enabled = false;
                checkBoxIncludeProcHygDetail.Enabled = false;
            }
        }

        private void EnableNewPatientsControls(bool enabled)
        {
            if (enabled && checkBoxNewPatients.Checked)
            {
                checkBoxIncludeNewPatDetail.Enabled = true;
            }
            else
            {
                checkBoxIncludeNewPatDetail.Enabled = false;
            }
        }

        private void EnableSchedulingControls(bool enabled)
        {
            if (enabled && checkBoxScheduling.Checked)
            {
                checkBoxIncludeSchedulingDentDetail.Enabled = true;
                checkBoxIncludeSchedulingHygDetail.Enabled = true;
            }
            else
            {
                checkBoxIncludeSchedulingDentDetail.Enabled = false;
                checkBoxIncludeSchedulingHygDetail.Enabled = false;
            }
        }

        private void checkBoxProduction_CheckedChanged(object sender, EventArgs e)
        {
            this.SetThemeModifiedBit();
            // Passes true, so the detail boxes follow only the Production box's own checked state
            // here, not the enabled state of the summary.
            EnableProductionControls(true);
            DoValidations();
        }

        private void checkBoxNewPatients_CheckedChanged(object sender, EventArgs e)
        {
            this.SetThemeModifiedBit();
            // Passes true, so the detail box follows only the New Patients checked state.
            EnableNewPatientsControls(true);
            DoValidations();
        }

        private void checkBoxScheduling_CheckedChanged(object sender, EventArgs e)
        {
            this.SetThemeModifiedBit();
            // Passes true, so the detail boxes follow only the Scheduling checked state.
            EnableSchedulingControls(true);
            DoValidations();
        }

        private void checkBoxRouteSlip_CheckedChanged(object sender, EventArgs e)
        {
            // Wired to the Click event; the theme-modified mark for this box comes from
            // EventSomethingChanged, which is wired to CheckedChanged.
            checkBoxTodaysAppts.Enabled = checkBoxRouteSlip.Checked;
            checkBoxTomorrowsAppts.Enabled = checkBoxRouteSlip.Checked;
            DoValidations();
        }

        private void CheckBoxIncludePatientSummary_CheckedChanged(object sender, EventArgs e)
        {
            this.SetThemeModifiedBit();
            // "Include All Scheduled Patients" applies only while the patient summary section is
            // checked.
            checkBoxIncludeAllSchedPats.Enabled = checkBoxIncludePatientSummary.Checked;
            EnableSetupButton();
            DoValidations();
        }

        private void DailyHuddleDlg_Load(object sender, EventArgs e)
        {
            // In task mode the startup settings file is skipped, and so is
            // DoExtraContructionStuff.
            if (!this._theInstance.IsTaskMode)
            {
                SettingsEngine.ApplySettingFile(this, "DailyHuddleDlg", ESettingFileType.Startup, string.Empty);
                this.DoExtraContructionStuff();
            }
        }

        private void DailyHuddleDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Startup settings are saved only after OK outside task mode, so a Cancel does not
            // persist window or theme changes.
            if (!this._theInstance.IsTaskMode && this.DialogResult == DialogResult.OK)
            {
                SettingsEngine.GenerateSettingFile(this, "DailyHuddleDlg", ESettingFileType.Startup, string.Empty);
            }
        }

        private void DailyHuddleDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form open after an OK press with invalid choices;
            // SelectionsAreValid has already shown the reason.
            if ((this.DialogResult == DialogResult.OK) && (!SelectionsAreValid()))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The selections are valid.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool SelectionsAreValid()
        {
            // The checks stop at the first failure, because each later check also requires
            // selectionsValid, so the user sees one message box and one focused control.
            bool selectionsValid = true;

            // Check for Route Slip configuration
            if (this.checkBoxRouteSlip.Checked)
            {
                // With Send checked, at least one appointment day must be chosen.
                if (!this.checkBoxTodaysAppts.Checked && !this.checkBoxTomorrowsAppts.Checked)
                {
                    selectionsValid = false;
                    string batchType = "Route Slips";
                    // The message names the item chosen in the combo: index 1 gives "Patient Visit
                    // Forms", and any other index gives "Route Slips".
                    if (this.comboBoxSendTo.SelectedIndex == 1)
                    {
                        batchType = "Patient Visit Forms";
                    }

                    MessageBox.Show("\"Today’s Appointments\" and/or \"Tomorrow’s Appointments\" must be selected to send " + batchType + " to the Batch Processor.", "Daily Huddle Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.checkBoxTodaysAppts.Focus();
                    this.checkBoxTodaysAppts.Select();
                    // Sends Shift+Tab and then Tab as queued keystrokes after focusing the
                    // checkbox.
                    SendKeys.Send("+{TAB}");
                    SendKeys.Send("{TAB}");                    
                }
            }

            // Check theat at least one report section is selected
            if (selectionsValid && !this.checkBoxHuddleSummary.Checked && !this.checkBoxIncludePatientSummary.Checked && !this.checkBoxAppointedPatientsList.Checked
                && !this.checkBoxIncludePatientPhoneList.Checked)
            {
                selectionsValid = false;
                MessageBox.Show("At least one Report Section must be selected. Please select one or more Report Sections.", "Daily Huddle Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.checkBoxHuddleSummary.Focus();
                this.checkBoxHuddleSummary.Select();
                SendKeys.Send("+{TAB}");
                SendKeys.Send("{TAB}");             
            }

            // Check that at least one of the Daily Huddle Summary options is selected
            if (selectionsValid && this.checkBoxHuddleSummary.Checked)
            {
                if (!this.checkBoxApptNote.Checked && !this.checkBoxProduction.Checked && !this.checkBoxCollections.Checked
                    && !this.checkBoxCaseAcceptance.Checked && !this.checkBoxNewPatients.Checked && !this.checkBoxScheduling.Checked)
                {
                    selectionsValid = false;
                    MessageBox.Show("At least one option for the Daily Huddle Summary must be selected. Please select one or more options.", "Daily Huddle Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.checkBoxApptNote.Focus();
                    this.checkBoxApptNote.Select();
                    SendKeys.Send("+{TAB}");
                    SendKeys.Send("{TAB}");                       
                }
            }

            // Validate the providers
            if (selectionsValid && this._listBoxDentists.SelectedObjects.Count == 0 && this._listBoxHygienists.SelectedObjects.Count == 0)
            {
                selectionsValid = false;
                MessageBox.Show("You must have at least one Dentist or Hygienist selected.", "Daily Huddle Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this._listBoxDentists.Focus();
            }

            return selectionsValid;
        }
        
        private void numericUpDownNumCopies_ValueChanged(object sender, EventArgs e)
        {
            // Marks the theme modified only; the copy count has no validation rule.
            this.SetThemeModifiedBit();
        }

        /// <summary>
        /// The cover page_ checked changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void CoverPage_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while a theme is applied, so the remembered state comes from the theme or
            // from the user and not from the list updates.
            if (!this._ingoreListBoxEvents)
            {
                this._prevCheckStateOfCoverpage = this.checkBoxCoverPage.Checked;
                this.SetThemeModifiedBit();
            }
        }

        private void AppointedPatientsList_CheckedChanged(object sender, EventArgs e)
        {
            this.SetThemeModifiedBit();
            EnableSetupButton();
            DoValidations();
        }

        private void IncludePatientPhoneList_CheckedChanged(object sender, EventArgs e)
        {
            this.SetThemeModifiedBit();
            EnableSetupButton();
            DoValidations();
        }

        /// <summary>
        /// The enable setup button.
        /// </summary>
        private void EnableSetupButton()
        {
            // Setup is enabled when any of the three Scheduled Patients sections is checked, and
            // disabled when none is.
            if (!this.checkBoxIncludePatientPhoneList.Checked && !this.checkBoxAppointedPatientsList.Checked && !this.checkBoxIncludePatientSummary.Checked)
            {
                this.buttonSetup.Enabled = false;
            }
            else
            {
                this.buttonSetup.Enabled = true;
            }
        }

        /// <summary>
        /// The help button_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void HelpButton_Click(object sender, EventArgs e)
        {
            // Opens the help topic for this report.
            ContextSensitiveHelpController.OpenHelp(HelpTopic.DailyHuddle);
        }

        /// <summary>
        /// The list box dentists_ validating.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ListBoxDentists_Validating(object sender, CancelEventArgs e)
        {
            // Runs the same validations as the change handlers when the dentist list loses focus.
            this.DoValidations();
        }

        /// <summary>
        /// The do validations.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool DoValidations()
        {
            // The || chain stops at the first failing check, so the first failure's message stays
            // on the error provider; when all pass, the route slip check has cleared the message.
            if (!ValidateProvider() || !ValidateSections() || !ValidateRouteSlip() || !ValidateHuddleSummary())
            {
                this.OKButton.Enabled = false;
            }
            else
            {
                this.OKButton.Enabled = true;
            }

            // Returns the new enabled state, so the OK button's state and the result always match.
            return this.OKButton.Enabled;
        }

        private bool ValidateProvider()
        {
            bool valid = true;

            // The same rule as the provider check in SelectionsAreValid, shown as an error icon
            // instead of a message box.
            if (this._listBoxHygienists.SelectedObjects.Count == 0
                && this._listBoxDentists.SelectedObjects.Count == 0)
            {
                this._errorProvider.SetError(this.OKButton, "You must have at least one Dentist or Hygienist selected");
                valid = false;
            }
            else
            {
                this._errorProvider.SetError(this.OKButton, string.Empty);
            }

            return valid;
        }

        private bool ValidateSections()
        {
            bool valid = true;

            // Fails only when all four report sections are unchecked.
            if (!checkBoxHuddleSummary.Checked && !checkBoxIncludePatientSummary.Checked 
                && !checkBoxAppointedPatientsList.Checked && !checkBoxIncludePatientPhoneList.Checked)
            {
                this._errorProvider.SetError(this.OKButton, "At least one Report Section must be selected. Please select one or more Report Sections");
                valid = false;
            }
            else
            {
                this._errorProvider.SetError(this.OKButton, string.Empty);
            }

            return valid;
        }

        private bool ValidateRouteSlip()
        {
            bool valid = true;

            // Without Send, the day boxes do not matter and the message is cleared.
            if (checkBoxRouteSlip.Checked)
            {
                if (!checkBoxTodaysAppts.Checked && !checkBoxTomorrowsAppts.Checked)
                {
                    valid = false;
                    string batchType = "Route Slips";
                    // Index 1 of the combo is "Patient Visit Form", so the message names that
                    // batch type.
                    if (comboBoxSendTo.SelectedIndex == 1)
                    {
                        batchType = "Patient Visit Forms";
                    }

                    this._errorProvider.SetError(this.OKButton, "\"Today’s Appointments\" and/or \"Tomorrow’s Appointments\" must be selected to send " + batchType + " to the Batch Processor");
                }
                else
                {
                    this._errorProvider.SetError(this.OKButton, string.Empty);
                }
            }
            else
            {
                this._errorProvider.SetError(this.OKButton, string.Empty);
            }

            return valid;
        }

        private bool ValidateHuddleSummary()
        {
            bool valid = true;

            // When the summary is unchecked, this leaves the error provider as it is and returns
            // true.
            if (checkBoxHuddleSummary.Checked)
            {
                if (!this.checkBoxApptNote.Checked && !this.checkBoxProduction.Checked && !this.checkBoxCollections.Checked
                   && !this.checkBoxCaseAcceptance.Checked && !this.checkBoxNewPatients.Checked && !this.checkBoxScheduling.Checked)
                {
                    valid = false;
                    this._errorProvider.SetError(this.OKButton, "At least one option for the Daily Huddle Summary must be selected. Please select one or more options");
                }
                else
                {
                    this._errorProvider.SetError(this.OKButton, string.Empty);
                }
            }

            return valid;
        }

        /// <summary>
        /// The list box dentist hygienists_ selection changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ListBoxDentistHygienists_SelectionChanged(object sender, EventArgs e)
        {
            // List changes made while a theme is applied skip the modified mark, the cover page
            // update and the validation; ApplyThemeToDialog validates once at its end.
            if (!this._ingoreListBoxEvents)
            {
                this.SetThemeModifiedBit();

                // The cover page lock depends on both lists being fully checked, so it is
                // rechecked on every selection change.
                this.SetCoverPageControl();
                this.DoValidations();
            }
        }
        #endregion

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here, when disposing; base.Dispose then
            // releases the form itself.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(DailyHuddleDlg));
            this.dateTimePickerHuddle = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._listBoxDentists = new Rallato.Controls.Core.List.SimpleProviderListControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonProcedureDate = new System.Windows.Forms.RadioButton();
            this.radioButtonEntryDate = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBoxIncludeAllSchedPats = new System.Windows.Forms.CheckBox();
            this.buttonSetup = new System.Windows.Forms.Button();
            this.checkBoxIncludePatientPhoneList = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludePatientSummary = new System.Windows.Forms.CheckBox();
            this.checkBoxAppointedPatientsList = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeSchedulingHygDetail = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeSchedulingDentDetail = new System.Windows.Forms.CheckBox();
            this.checkBoxScheduling = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeNewPatDetail = new System.Windows.Forms.CheckBox();
            this.checkBoxNewPatients = new System.Windows.Forms.CheckBox();
            this.checkBoxCaseAcceptance = new System.Windows.Forms.CheckBox();
            this.checkBoxCollections = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeProcHygDetail = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeProcDentDetail = new System.Windows.Forms.CheckBox();
            this.checkBoxProduction = new System.Windows.Forms.CheckBox();
            this.checkBoxApptNote = new System.Windows.Forms.CheckBox();
            this.checkBoxHuddleSummary = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxSendTo = new System.Windows.Forms.ComboBox();
            this.checkBoxTomorrowsAppts = new System.Windows.Forms.CheckBox();
            this.checkBoxTodaysAppts = new System.Windows.Forms.CheckBox();
            this.checkBoxRouteSlip = new System.Windows.Forms.CheckBox();
            this.checkBoxCoverPage = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownNumCopies = new System.Windows.Forms.NumericUpDown();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.radioIncludeDSTime = new System.Windows.Forms.RadioButton();
            this.radioExcludeDSTime = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._listBoxHygienists = new Rallato.Controls.Core.List.SimpleProviderListControl();
            this._errorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumCopies)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // saveReserveButton
            // 
            this.saveReserveButton.Location = new System.Drawing.Point(136, 3);
            this.saveReserveButton.TabIndex = 1;
            // 
            // manageReserveButton
            // 
            this.manageReserveButton.Location = new System.Drawing.Point(185, 3);
            this.manageReserveButton.TabIndex = 2;
            // 
            // saveThemeButton
            // 
            this.saveThemeButton.Location = new System.Drawing.Point(177, 593);
            this.saveThemeButton.Size = new System.Drawing.Size(105, 24);
            this.saveThemeButton.TabIndex = 13;
            this.saveThemeButton.Text = "Save &Options...";
            // 
            // manageThemeButton
            // 
            this.manageThemeButton.Location = new System.Drawing.Point(65, 593);
            this.manageThemeButton.Size = new System.Drawing.Size(105, 24);
            this.manageThemeButton.TabIndex = 12;
            this.manageThemeButton.Text = "&Manage Options...";
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(424, 593);
            this.cancelButton.TabIndex = 15;
            // 
            // themeComboBox
            // 
            this.themeComboBox.TabIndex = 3;
            // 
            // themesLabel
            // 
            this.themesLabel.Size = new System.Drawing.Size(46, 13);
            this.themesLabel.TabIndex = 0;
            this.themesLabel.Text = "Options:";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(329, 593);
            this.OKButton.TabIndex = 14;
            this.OKButton.Text = "Pre&view";
            // 
            // dateTimePickerHuddle
            // 
            this.dateTimePickerHuddle.CustomFormat = "";
            this.dateTimePickerHuddle.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerHuddle.Location = new System.Drawing.Point(44, 23);
            this.dateTimePickerHuddle.Name = "dateTimePickerHuddle";
            this.dateTimePickerHuddle.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerHuddle.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._listBoxDentists);
            this.groupBox1.Location = new System.Drawing.Point(11, 198);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(123, 220);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Selected &Dentists";
            // 
            // _listBoxDentists
            // 
            this._listBoxDentists.AllChecked = true;
            this._listBoxDentists.AllowGroups = false;
            this._listBoxDentists.AllowNoItemSelection = true;
            this._listBoxDentists.ColumnName = "Dentists";
            this._listBoxDentists.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listBoxDentists.InactiveChecked = false;
            this._listBoxDentists.Location = new System.Drawing.Point(3, 16);
            this._listBoxDentists.Name = "_listBoxDentists";
            this._listBoxDentists.ShowAll = true;
            this._listBoxDentists.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listBoxDentists.ShowInactiveProviderButton = false;
            this._listBoxDentists.ShowSearch = false;
            this._listBoxDentists.Size = new System.Drawing.Size(117, 201);
            this._listBoxDentists.TabIndex = 0;
            this._listBoxDentists.SelectionChanged += new System.EventHandler(this.ListBoxDentistHygienists_SelectionChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonProcedureDate);
            this.groupBox3.Controls.Add(this.radioButtonEntryDate);
            this.groupBox3.Location = new System.Drawing.Point(12, 123);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(248, 66);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "&Production && Collections By";
            // 
            // radioButtonProcedureDate
            // 
            this.radioButtonProcedureDate.AutoSize = true;
            this.radioButtonProcedureDate.Location = new System.Drawing.Point(12, 41);
            this.radioButtonProcedureDate.Name = "radioButtonProcedureDate";
            this.radioButtonProcedureDate.Size = new System.Drawing.Size(100, 17);
            this.radioButtonProcedureDate.TabIndex = 1;
            this.radioButtonProcedureDate.Text = "Procedure Date";
            this.radioButtonProcedureDate.UseVisualStyleBackColor = true;
            this.radioButtonProcedureDate.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // radioButtonEntryDate
            // 
            this.radioButtonEntryDate.AutoSize = true;
            this.radioButtonEntryDate.Checked = true;
            this.radioButtonEntryDate.Location = new System.Drawing.Point(12, 17);
            this.radioButtonEntryDate.Name = "radioButtonEntryDate";
            this.radioButtonEntryDate.Size = new System.Drawing.Size(75, 17);
            this.radioButtonEntryDate.TabIndex = 0;
            this.radioButtonEntryDate.TabStop = true;
            this.radioButtonEntryDate.Text = "Entry Date";
            this.radioButtonEntryDate.UseVisualStyleBackColor = true;
            this.radioButtonEntryDate.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.dateTimePickerHuddle);
            this.groupBox4.Location = new System.Drawing.Point(12, 58);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(248, 53);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "&Enter Date for \"Today\"";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.checkBoxIncludeAllSchedPats);
            this.groupBox5.Controls.Add(this.buttonSetup);
            this.groupBox5.Controls.Add(this.checkBoxIncludePatientPhoneList);
            this.groupBox5.Controls.Add(this.checkBoxIncludePatientSummary);
            this.groupBox5.Controls.Add(this.checkBoxAppointedPatientsList);
            this.groupBox5.Controls.Add(this.checkBoxIncludeSchedulingHygDetail);
            this.groupBox5.Controls.Add(this.checkBoxIncludeSchedulingDentDetail);
            this.groupBox5.Controls.Add(this.checkBoxScheduling);
            this.groupBox5.Controls.Add(this.checkBoxIncludeNewPatDetail);
            this.groupBox5.Controls.Add(this.checkBoxNewPatients);
            this.groupBox5.Controls.Add(this.checkBoxCaseAcceptance);
            this.groupBox5.Controls.Add(this.checkBoxCollections);
            this.groupBox5.Controls.Add(this.checkBoxIncludeProcHygDetail);
            this.groupBox5.Controls.Add(this.checkBoxIncludeProcDentDetail);
            this.groupBox5.Controls.Add(this.checkBoxProduction);
            this.groupBox5.Controls.Add(this.checkBoxApptNote);
            this.groupBox5.Controls.Add(this.checkBoxHuddleSummary);
            this.groupBox5.Location = new System.Drawing.Point(266, 16);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(234, 472);
            this.groupBox5.TabIndex = 9;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Select Report Sections && Related Options";
            // 
            // checkBoxIncludeAllSchedPats
            // 
            this.checkBoxIncludeAllSchedPats.AutoSize = true;
            this.checkBoxIncludeAllSchedPats.Checked = true;
            this.checkBoxIncludeAllSchedPats.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeAllSchedPats.Location = new System.Drawing.Point(28, 359);
            this.checkBoxIncludeAllSchedPats.Name = "checkBoxIncludeAllSchedPats";
            this.checkBoxIncludeAllSchedPats.Size = new System.Drawing.Size(170, 17);
            this.checkBoxIncludeAllSchedPats.TabIndex = 13;
            this.checkBoxIncludeAllSchedPats.Text = "Include All Scheduled Patients";
            this.checkBoxIncludeAllSchedPats.UseVisualStyleBackColor = true;
            this.checkBoxIncludeAllSchedPats.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // buttonSetup
            // 
            this.buttonSetup.Location = new System.Drawing.Point(6, 439);
            this.buttonSetup.Name = "buttonSetup";
            this.buttonSetup.Size = new System.Drawing.Size(153, 23);
            this.buttonSetup.TabIndex = 16;
            this.buttonSetup.Text = "Scheduled Patients Se&tup...";
            this.buttonSetup.UseVisualStyleBackColor = true;
            this.buttonSetup.Click += new System.EventHandler(this.Setup_Click);
            // 
            // checkBoxIncludePatientPhoneList
            // 
            this.checkBoxIncludePatientPhoneList.AutoSize = true;
            this.checkBoxIncludePatientPhoneList.Checked = true;
            this.checkBoxIncludePatientPhoneList.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludePatientPhoneList.Location = new System.Drawing.Point(7, 411);
            this.checkBoxIncludePatientPhoneList.Name = "checkBoxIncludePatientPhoneList";
            this.checkBoxIncludePatientPhoneList.Size = new System.Drawing.Size(171, 17);
            this.checkBoxIncludePatientPhoneList.TabIndex = 15;
            this.checkBoxIncludePatientPhoneList.Text = "Scheduled Patients Phone List";
            this.checkBoxIncludePatientPhoneList.UseVisualStyleBackColor = true;
            this.checkBoxIncludePatientPhoneList.CheckedChanged += new System.EventHandler(this.IncludePatientPhoneList_CheckedChanged);
            // 
            // checkBoxIncludePatientSummary
            // 
            this.checkBoxIncludePatientSummary.AutoSize = true;
            this.checkBoxIncludePatientSummary.Checked = true;
            this.checkBoxIncludePatientSummary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludePatientSummary.Location = new System.Drawing.Point(7, 333);
            this.checkBoxIncludePatientSummary.Name = "checkBoxIncludePatientSummary";
            this.checkBoxIncludePatientSummary.Size = new System.Drawing.Size(164, 17);
            this.checkBoxIncludePatientSummary.TabIndex = 12;
            this.checkBoxIncludePatientSummary.Text = "Scheduled Patients Summary";
            this.checkBoxIncludePatientSummary.UseVisualStyleBackColor = true;
            this.checkBoxIncludePatientSummary.CheckedChanged += new System.EventHandler(this.CheckBoxIncludePatientSummary_CheckedChanged);
            // 
            // checkBoxAppointedPatientsList
            // 
            this.checkBoxAppointedPatientsList.AutoSize = true;
            this.checkBoxAppointedPatientsList.Checked = true;
            this.checkBoxAppointedPatientsList.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAppointedPatientsList.Location = new System.Drawing.Point(7, 385);
            this.checkBoxAppointedPatientsList.Name = "checkBoxAppointedPatientsList";
            this.checkBoxAppointedPatientsList.Size = new System.Drawing.Size(137, 17);
            this.checkBoxAppointedPatientsList.TabIndex = 14;
            this.checkBoxAppointedPatientsList.Text = "Scheduled Patients List";
            this.checkBoxAppointedPatientsList.UseVisualStyleBackColor = true;
            this.checkBoxAppointedPatientsList.CheckedChanged += new System.EventHandler(this.AppointedPatientsList_CheckedChanged);
            // 
            // checkBoxIncludeSchedulingHygDetail
            // 
            this.checkBoxIncludeSchedulingHygDetail.AutoSize = true;
            this.checkBoxIncludeSchedulingHygDetail.Checked = true;
            this.checkBoxIncludeSchedulingHygDetail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeSchedulingHygDetail.Location = new System.Drawing.Point(48, 307);
            this.checkBoxIncludeSchedulingHygDetail.Name = "checkBoxIncludeSchedulingHygDetail";
            this.checkBoxIncludeSchedulingHygDetail.Size = new System.Drawing.Size(137, 17);
            this.checkBoxIncludeSchedulingHygDetail.TabIndex = 11;
            this.checkBoxIncludeSchedulingHygDetail.Text = "Include Hygienist Detail";
            this.checkBoxIncludeSchedulingHygDetail.UseVisualStyleBackColor = true;
            this.checkBoxIncludeSchedulingHygDetail.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxIncludeSchedulingDentDetail
            // 
            this.checkBoxIncludeSchedulingDentDetail.AutoSize = true;
            this.checkBoxIncludeSchedulingDentDetail.Checked = true;
            this.checkBoxIncludeSchedulingDentDetail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeSchedulingDentDetail.Location = new System.Drawing.Point(48, 281);
            this.checkBoxIncludeSchedulingDentDetail.Name = "checkBoxIncludeSchedulingDentDetail";
            this.checkBoxIncludeSchedulingDentDetail.Size = new System.Drawing.Size(127, 17);
            this.checkBoxIncludeSchedulingDentDetail.TabIndex = 10;
            this.checkBoxIncludeSchedulingDentDetail.Text = "Include Dentist Detail";
            this.checkBoxIncludeSchedulingDentDetail.UseVisualStyleBackColor = true;
            this.checkBoxIncludeSchedulingDentDetail.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxScheduling
            // 
            this.checkBoxScheduling.AutoSize = true;
            this.checkBoxScheduling.Checked = true;
            this.checkBoxScheduling.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxScheduling.Location = new System.Drawing.Point(28, 255);
            this.checkBoxScheduling.Name = "checkBoxScheduling";
            this.checkBoxScheduling.Size = new System.Drawing.Size(79, 17);
            this.checkBoxScheduling.TabIndex = 9;
            this.checkBoxScheduling.Text = "Scheduling";
            this.checkBoxScheduling.UseVisualStyleBackColor = true;
            this.checkBoxScheduling.CheckedChanged += new System.EventHandler(this.checkBoxScheduling_CheckedChanged);
            // 
            // checkBoxIncludeNewPatDetail
            // 
            this.checkBoxIncludeNewPatDetail.AutoSize = true;
            this.checkBoxIncludeNewPatDetail.Checked = true;
            this.checkBoxIncludeNewPatDetail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeNewPatDetail.Location = new System.Drawing.Point(48, 229);
            this.checkBoxIncludeNewPatDetail.Name = "checkBoxIncludeNewPatDetail";
            this.checkBoxIncludeNewPatDetail.Size = new System.Drawing.Size(127, 17);
            this.checkBoxIncludeNewPatDetail.TabIndex = 8;
            this.checkBoxIncludeNewPatDetail.Text = "Include Dentist Detail";
            this.checkBoxIncludeNewPatDetail.UseVisualStyleBackColor = true;
            this.checkBoxIncludeNewPatDetail.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxNewPatients
            // 
            this.checkBoxNewPatients.AutoSize = true;
            this.checkBoxNewPatients.Checked = true;
            this.checkBoxNewPatients.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxNewPatients.Location = new System.Drawing.Point(28, 203);
            this.checkBoxNewPatients.Name = "checkBoxNewPatients";
            this.checkBoxNewPatients.Size = new System.Drawing.Size(89, 17);
            this.checkBoxNewPatients.TabIndex = 7;
            this.checkBoxNewPatients.Text = "New Patients";
            this.checkBoxNewPatients.UseVisualStyleBackColor = true;
            this.checkBoxNewPatients.CheckedChanged += new System.EventHandler(this.checkBoxNewPatients_CheckedChanged);
            // 
            // checkBoxCaseAcceptance
            // 
            this.checkBoxCaseAcceptance.AutoSize = true;
            this.checkBoxCaseAcceptance.Checked = true;
            this.checkBoxCaseAcceptance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCaseAcceptance.Location = new System.Drawing.Point(28, 177);
            this.checkBoxCaseAcceptance.Name = "checkBoxCaseAcceptance";
            this.checkBoxCaseAcceptance.Size = new System.Drawing.Size(111, 17);
            this.checkBoxCaseAcceptance.TabIndex = 6;
            this.checkBoxCaseAcceptance.Text = "Case Acceptance";
            this.checkBoxCaseAcceptance.UseVisualStyleBackColor = true;
            this.checkBoxCaseAcceptance.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxCollections
            // 
            this.checkBoxCollections.AutoSize = true;
            this.checkBoxCollections.Checked = true;
            this.checkBoxCollections.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCollections.Location = new System.Drawing.Point(28, 151);
            this.checkBoxCollections.Name = "checkBoxCollections";
            this.checkBoxCollections.Size = new System.Drawing.Size(77, 17);
            this.checkBoxCollections.TabIndex = 5;
            this.checkBoxCollections.Text = "Collections";
            this.checkBoxCollections.UseVisualStyleBackColor = true;
            this.checkBoxCollections.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxIncludeProcHygDetail
            // 
            this.checkBoxIncludeProcHygDetail.AutoSize = true;
            this.checkBoxIncludeProcHygDetail.Checked = true;
            this.checkBoxIncludeProcHygDetail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeProcHygDetail.Location = new System.Drawing.Point(48, 125);
            this.checkBoxIncludeProcHygDetail.Name = "checkBoxIncludeProcHygDetail";
            this.checkBoxIncludeProcHygDetail.Size = new System.Drawing.Size(137, 17);
            this.checkBoxIncludeProcHygDetail.TabIndex = 4;
            this.checkBoxIncludeProcHygDetail.Text = "Include Hygienist Detail";
            this.checkBoxIncludeProcHygDetail.UseVisualStyleBackColor = true;
            this.checkBoxIncludeProcHygDetail.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxIncludeProcDentDetail
            // 
            this.checkBoxIncludeProcDentDetail.AutoSize = true;
            this.checkBoxIncludeProcDentDetail.Checked = true;
            this.checkBoxIncludeProcDentDetail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIncludeProcDentDetail.Location = new System.Drawing.Point(48, 99);
            this.checkBoxIncludeProcDentDetail.Name = "checkBoxIncludeProcDentDetail";
            this.checkBoxIncludeProcDentDetail.Size = new System.Drawing.Size(127, 17);
            this.checkBoxIncludeProcDentDetail.TabIndex = 3;
            this.checkBoxIncludeProcDentDetail.Text = "Include Dentist Detail";
            this.checkBoxIncludeProcDentDetail.UseVisualStyleBackColor = true;
            this.checkBoxIncludeProcDentDetail.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxProduction
            // 
            this.checkBoxProduction.AutoSize = true;
            this.checkBoxProduction.Checked = true;
            this.checkBoxProduction.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxProduction.Location = new System.Drawing.Point(28, 73);
            this.checkBoxProduction.Name = "checkBoxProduction";
            this.checkBoxProduction.Size = new System.Drawing.Size(77, 17);
            this.checkBoxProduction.TabIndex = 2;
            this.checkBoxProduction.Text = "Production";
            this.checkBoxProduction.UseVisualStyleBackColor = true;
            this.checkBoxProduction.CheckedChanged += new System.EventHandler(this.checkBoxProduction_CheckedChanged);
            // 
            // checkBoxApptNote
            // 
            this.checkBoxApptNote.AutoSize = true;
            this.checkBoxApptNote.Checked = true;
            this.checkBoxApptNote.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxApptNote.Location = new System.Drawing.Point(28, 47);
            this.checkBoxApptNote.Name = "checkBoxApptNote";
            this.checkBoxApptNote.Size = new System.Drawing.Size(111, 17);
            this.checkBoxApptNote.TabIndex = 1;
            this.checkBoxApptNote.Text = "Appointment Note";
            this.checkBoxApptNote.UseVisualStyleBackColor = true;
            this.checkBoxApptNote.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxHuddleSummary
            // 
            this.checkBoxHuddleSummary.AutoSize = true;
            this.checkBoxHuddleSummary.Checked = true;
            this.checkBoxHuddleSummary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxHuddleSummary.Location = new System.Drawing.Point(7, 21);
            this.checkBoxHuddleSummary.Name = "checkBoxHuddleSummary";
            this.checkBoxHuddleSummary.Size = new System.Drawing.Size(132, 17);
            this.checkBoxHuddleSummary.TabIndex = 0;
            this.checkBoxHuddleSummary.Text = "Daily Huddle Summary";
            this.checkBoxHuddleSummary.UseVisualStyleBackColor = true;
            this.checkBoxHuddleSummary.CheckedChanged += new System.EventHandler(this.checkBoxHuddleSummary_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label2);
            this.groupBox6.Controls.Add(this.comboBoxSendTo);
            this.groupBox6.Controls.Add(this.checkBoxTomorrowsAppts);
            this.groupBox6.Controls.Add(this.checkBoxTodaysAppts);
            this.groupBox6.Controls.Add(this.checkBoxRouteSlip);
            this.groupBox6.Controls.Add(this.checkBoxCoverPage);
            this.groupBox6.Controls.Add(this.label1);
            this.groupBox6.Controls.Add(this.numericUpDownNumCopies);
            this.groupBox6.Location = new System.Drawing.Point(12, 420);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(248, 162);
            this.groupBox6.TabIndex = 8;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Select Report Options";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(172, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "to Batch for:";
            // 
            // comboBoxSendTo
            // 
            this.comboBoxSendTo.FormattingEnabled = true;
            this.comboBoxSendTo.Items.AddRange(new object[] {
            "Route Slip",
            "Patient Visit Form"});
            this.comboBoxSendTo.Location = new System.Drawing.Point(62, 83);
            this.comboBoxSendTo.Name = "comboBoxSendTo";
            this.comboBoxSendTo.Size = new System.Drawing.Size(106, 21);
            this.comboBoxSendTo.TabIndex = 4;
            this.comboBoxSendTo.SelectedIndexChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxTomorrowsAppts
            // 
            this.checkBoxTomorrowsAppts.AutoSize = true;
            this.checkBoxTomorrowsAppts.Location = new System.Drawing.Point(34, 134);
            this.checkBoxTomorrowsAppts.Name = "checkBoxTomorrowsAppts";
            this.checkBoxTomorrowsAppts.Size = new System.Drawing.Size(147, 17);
            this.checkBoxTomorrowsAppts.TabIndex = 7;
            this.checkBoxTomorrowsAppts.Text = "Tomorrow\'s Appointments";
            this.checkBoxTomorrowsAppts.UseVisualStyleBackColor = true;
            this.checkBoxTomorrowsAppts.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxTodaysAppts
            // 
            this.checkBoxTodaysAppts.AutoSize = true;
            this.checkBoxTodaysAppts.Checked = true;
            this.checkBoxTodaysAppts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTodaysAppts.Location = new System.Drawing.Point(34, 110);
            this.checkBoxTodaysAppts.Name = "checkBoxTodaysAppts";
            this.checkBoxTodaysAppts.Size = new System.Drawing.Size(130, 17);
            this.checkBoxTodaysAppts.TabIndex = 6;
            this.checkBoxTodaysAppts.Text = "Today\'s Appointments";
            this.checkBoxTodaysAppts.UseVisualStyleBackColor = true;
            this.checkBoxTodaysAppts.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // checkBoxRouteSlip
            // 
            this.checkBoxRouteSlip.AutoSize = true;
            this.checkBoxRouteSlip.Checked = true;
            this.checkBoxRouteSlip.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRouteSlip.Location = new System.Drawing.Point(12, 86);
            this.checkBoxRouteSlip.Name = "checkBoxRouteSlip";
            this.checkBoxRouteSlip.Size = new System.Drawing.Size(51, 17);
            this.checkBoxRouteSlip.TabIndex = 3;
            this.checkBoxRouteSlip.Text = "&Send";
            this.checkBoxRouteSlip.UseVisualStyleBackColor = true;
            this.checkBoxRouteSlip.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            this.checkBoxRouteSlip.Click += new System.EventHandler(this.checkBoxRouteSlip_CheckedChanged);
            // 
            // checkBoxCoverPage
            // 
            this.checkBoxCoverPage.AutoSize = true;
            this.checkBoxCoverPage.Checked = true;
            this.checkBoxCoverPage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCoverPage.Location = new System.Drawing.Point(12, 62);
            this.checkBoxCoverPage.Name = "checkBoxCoverPage";
            this.checkBoxCoverPage.Size = new System.Drawing.Size(216, 17);
            this.checkBoxCoverPage.TabIndex = 2;
            this.checkBoxCoverPage.Text = "&Include Cover Page of Options Selected";
            this.checkBoxCoverPage.UseVisualStyleBackColor = true;
            this.checkBoxCoverPage.CheckedChanged += new System.EventHandler(this.CoverPage_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Number Of &Copies:";
            // 
            // numericUpDownNumCopies
            // 
            this.numericUpDownNumCopies.Location = new System.Drawing.Point(111, 27);
            this.numericUpDownNumCopies.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumCopies.Name = "numericUpDownNumCopies";
            this.numericUpDownNumCopies.Size = new System.Drawing.Size(43, 20);
            this.numericUpDownNumCopies.TabIndex = 1;
            this.numericUpDownNumCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNumCopies.ValueChanged += new System.EventHandler(this.numericUpDownNumCopies_ValueChanged);
            this.numericUpDownNumCopies.Enter += new System.EventHandler(this.UpDownNumCopies_Enter);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.radioIncludeDSTime);
            this.groupBox7.Controls.Add(this.radioExcludeDSTime);
            this.groupBox7.Location = new System.Drawing.Point(267, 506);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(233, 76);
            this.groupBox7.TabIndex = 10;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "&Unfilled Hours Calculations";
            // 
            // radioIncludeDSTime
            // 
            this.radioIncludeDSTime.AutoSize = true;
            this.radioIncludeDSTime.Location = new System.Drawing.Point(13, 46);
            this.radioIncludeDSTime.Name = "radioIncludeDSTime";
            this.radioIncludeDSTime.Size = new System.Drawing.Size(177, 17);
            this.radioIncludeDSTime.TabIndex = 1;
            this.radioIncludeDSTime.TabStop = true;
            this.radioIncludeDSTime.Text = "Include Double-Scheduled Time";
            this.radioIncludeDSTime.UseVisualStyleBackColor = true;
            this.radioIncludeDSTime.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // radioExcludeDSTime
            // 
            this.radioExcludeDSTime.AutoSize = true;
            this.radioExcludeDSTime.Checked = true;
            this.radioExcludeDSTime.Location = new System.Drawing.Point(13, 22);
            this.radioExcludeDSTime.Name = "radioExcludeDSTime";
            this.radioExcludeDSTime.Size = new System.Drawing.Size(180, 17);
            this.radioExcludeDSTime.TabIndex = 0;
            this.radioExcludeDSTime.TabStop = true;
            this.radioExcludeDSTime.Text = "Exclude Double-Scheduled Time";
            this.radioExcludeDSTime.UseVisualStyleBackColor = true;
            this.radioExcludeDSTime.CheckedChanged += new System.EventHandler(this.EventSomethingChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.BackgroundImage = global::RptDailyHuddle.Properties.Resources.icon_help_with_circle;
            this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHelp.Location = new System.Drawing.Point(10, 590);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(28, 28);
            this.btnHelp.TabIndex = 11;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._listBoxHygienists);
            this.groupBox2.Location = new System.Drawing.Point(140, 198);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(120, 220);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Selected &Hygienists";
            // 
            // _listBoxHygienists
            // 
            this._listBoxHygienists.AllChecked = true;
            this._listBoxHygienists.AllowGroups = false;
            this._listBoxHygienists.AllowNoItemSelection = true;
            this._listBoxHygienists.ColumnName = "Hygenists";
            this._listBoxHygienists.Dock = System.Windows.Forms.DockStyle.Fill;
            this._listBoxHygienists.InactiveChecked = false;
            this._listBoxHygienists.Location = new System.Drawing.Point(3, 16);
            this._listBoxHygienists.Name = "_listBoxHygienists";
            this._listBoxHygienists.ShowAll = true;
            this._listBoxHygienists.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listBoxHygienists.ShowInactiveProviderButton = false;
            this._listBoxHygienists.ShowSearch = false;
            this._listBoxHygienists.Size = new System.Drawing.Size(114, 201);
            this._listBoxHygienists.TabIndex = 1;
            this._listBoxHygienists.SelectionChanged += new System.EventHandler(this.ListBoxDentistHygienists_SelectionChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._errorProvider.ContainerControl = this;
            this._errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("_errorProvider.Icon")));
            this._errorProvider.RightToLeft = true;
            // 
            // DailyHuddleDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 628);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.btnHelp);
            this.MinimumSize = new System.Drawing.Size(518, 654);
            this.Name = "DailyHuddleDlg";
            this.ShowIcon = true;
            this.Text = "Daily Huddle Report";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DailyHuddleDlg_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DailyHuddleDlg_FormClosed);
            this.Load += new System.EventHandler(this.DailyHuddleDlg_Load);
            this.Controls.SetChildIndex(this.btnHelp, 0);
            this.Controls.SetChildIndex(this.groupBox6, 0);
            this.Controls.SetChildIndex(this.groupBox5, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.groupBox4, 0);
            this.Controls.SetChildIndex(this.groupBox7, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.cancelButton, 0);
            this.Controls.SetChildIndex(this.OKButton, 0);
            this.Controls.SetChildIndex(this.saveThemeButton, 0);
            this.Controls.SetChildIndex(this.manageThemeButton, 0);
            this.Controls.SetChildIndex(this.saveReserveButton, 0);
            this.Controls.SetChildIndex(this.manageReserveButton, 0);
            this.Controls.SetChildIndex(this.themeComboBox, 0);
            this.Controls.SetChildIndex(this.themesLabel, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumCopies)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
