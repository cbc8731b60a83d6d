using System;
using System.Collections.Generic;
using System.Text;
using Rallato.Common.Interfaces.Settings;
using Rallato.XMLEngine;
using Rallato.Common.RecurringTasks;
using Rallato.Common.PartnerComponents;
using System.Windows.Forms;
using Rallato.ReportBase;



namespace RptPracticeDiagnostic
{
    /// <summary>
    /// This el was created for recurring tasks.  A previous el was built that didned have any of the looping or saving structured needed to work within the framework.
    /// El's in the compiled folder
    /// </summary>
    public class KPISettingManager : IRecurringTaskRegisterable, IRecurringTaskManager, ISettingsManagerEx
    {
        /// <summary>
        /// Created once per process and reached through TheInstance. The constructor is private, so
        /// no other instance can exist.
        /// </summary>
        private static KPISettingManager _theInstance = new KPISettingManager();
        private KPIOption _currentTheme;
        private List<IThemeEx> _default;

        private KPISettingManager() { }

        public static KPISettingManager TheInstance
        {
            get { return _theInstance;}
        }

        #region ISettingsManagrEx
        public IThemeEx CurrentTheme
        {
            get
            {
                // Built lazily from a clone of the first default, so changes to CurrentTheme never
                // reach the cached default entry.
                if (_currentTheme == null)
                {
                    GetDefaultThemes(); //build the defaults so when qe take the clone it exists
                    _currentTheme = (KPIOption)((ICloneable)_default[0]).Clone();
                }
                return _currentTheme;
            }
            set
            {
                _currentTheme = (KPIOption)value;
            }
        }

        public List<IThemeEx> GetDefaultThemes()
        {
            // The list is built once and then cached. It always holds exactly one entry, so
            // _default[0] is valid after this call.
            if (_default == null)
            {
                _default = new List<IThemeEx>();

                _default.Add(KPIOption.DefaultTheme);
            }
            return _default;
        }
        #endregion

        #region ISettingsManager
        public string ThemeKey
        {
            get { return "KPIReport"; }
        }

        /// <summary>
        /// ISettingsManager item - grants access to all the functionality of the ISettingManager.  Allow or not allow external access
        /// </summary>
        public EThemeManagerFlavor Flavor
        {
            get { return EThemeManagerFlavor.ModuleColorScheme; }
        }

        public Type ThemeClassType
        {
            get { return typeof(KPIOption); }
        }

        public bool  GetRunSettingsString(byte[] lastSettings, out byte[] settingsData, out string lineDescription)
        {
            settingsData = null;
            lineDescription = string.Empty;

            //the last settings might not ever get saved by the settings manager, so if there are no last settings just do the
            //default
            if (lastSettings != null)
            {
                //lets load what ever the last theme was
                XLMGenerator gen = new XLMGenerator();
                this.CurrentTheme = (KPIOption)gen.ToClass(typeof(KPIOption), System.Text.ASCIIEncoding.Default.GetString(lastSettings));

            }
            else
            {
                this.CurrentTheme = KPIOption.DefaultTheme;
            }

            DatabaseData database = new DatabaseData();

            //need to make sure that the headers available from the database were loaded or the user's selections won't be retained correctly
            database.LoadDialogData();

            KPIReportForm dlg = new KPIReportForm(database);
            // Only OK produces settings data and returns true. Cancel leaves settingsData null and
            // lineDescription empty.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                XLMGenerator gen = new XLMGenerator();
                // Serialized to XML and encoded with the system default encoding, which ProcessTask
                // later decodes these bytes with.
                settingsData = ASCIIEncoding.Default.GetBytes(gen.ToXML(dlg.CurrentKPIOption));

                lineDescription = dlg.CurrentKPIOption.ThemeName; 
                return true;
            }
            return false;
        }
        #endregion

        #region IRecurringTaskManager
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool returnValue = false;
            // Null data runs no report and returns false.
            if (settingsData != null)
            {
                //load the theme into an instance to use
                XLMGenerator gen = new XLMGenerator();
                this.CurrentTheme = (KPIOption)gen.ToClass(typeof(KPIOption), ASCIIEncoding.Default.GetString(settingsData));
                KPIOption theme = (KPIOption)this.CurrentTheme;


                DatabaseData db = new DatabaseData();
                db.LoadDialogData();

                db.m_filterOptions = theme;
                // Overrides any saved day with today, so each scheduled run reports on the day it
                // executes.
                theme.SpecificDay = System.DateTime.Today;

                // No form is passed, and displayMessages is false, so report errors go to the
                // console instead of a message box.
                KPISettingManager.CreateAdvisorReport(null, db, theme, false);
                returnValue = true;
            }
            return returnValue;
        }
         #endregion

        #region IDTXLifeManager
        public bool CheckUserRights()
        {
            return true;
        }
        #endregion


        #region static_functions
        /// <summary>
        /// Creates the advisor report.  It pushes the filter options into the database data, loads the data
        /// and then displays the advisor report.
        /// </summary>
        /// <param name="kpiDlg"></param>
        public static void CreateAdvisorReport(KPIReportForm kpiDlg, DatabaseData databaseData, KPIOption databaseFilterOptions, bool displayMessages)
        {
            // The status form shows progress during loading. Cancelling at either checkpoint
            // throws, which also skips the final ClearMemory.
            ReportStatusForm statusForm = new ReportStatusForm();
            statusForm.SetupAndShow(kpiDlg, 
                "Starting Time - " + DateTime.Now.ToString(), false, 18, true);

            //Adding a status form because it could be 30 to 60 seconds before anything happens
            if (statusForm.ShowProgress("Setting All Options - " + DateTime.Now.ToString()) == false)
                throw new System.Exception("Operation canceled");

            statusForm.MarkProcessProgressComplete();

            //The start and end dates for the DB load need to be initialized
            if (statusForm.ShowProgress("Initialize Structures And Dates - " + DateTime.Now.ToString()) == false)
                throw new System.Exception("Operation canceled");
            // Must run before LoadDatabaseData, because the load depends on the start and end
            // dates set here.
            databaseData.InitStructuresAndDates(databaseFilterOptions);

            statusForm.MarkProcessProgressComplete();

            if (databaseData.LoadDatabaseData(statusForm) == true)
            {
                //do the calcs within a try catch block so we still get a displayed message for any errors that occur.
                try
                {
                    KeyPerformanceRunner mainRunner = new KeyPerformanceRunner(databaseData.m_allProviders, databaseData);
                    // The status form is finished before the preview opens. After that, the report
                    // errors caught below are reported as messages instead of through the status
                    // form.
                    statusForm.Finish(kpiDlg);
                    mainRunner.PreviewKeyPerformanceReport();
                    mainRunner.ClearMemory();
                }
                catch (Exception e)
                {
                    if (displayMessages == true)
                        MessageBox.Show(e.Message);
                    else
                        Console.WriteLine(e.Message);
                }
            }

            //free up the memory in the database delete any memory saved from transactions within running the engine before saving
            databaseData.ClearMemory();
        }
        #endregion

        #region IRecurringTaskregisterable
        public string Title
        {
            get { return "Practice Advisor"; }
        }

        public string GUID
        {
            // Identifies this task to the recurring-task framework. Changing it unlinks tasks that
            // were already scheduled.
            get { return "4F940218-D90C-476A-A6BE-5F3F7E1E1A52"; }
        }

        public System.Drawing.Bitmap IconImage
        {
            get { return Properties.Resources.Practice_Advisor_32; }
        }

        public string Description
        {
            get { return "Schedule a Practice Advisor report"; }
        }

        public string Category
        {
            get { return "Management Reports"; }
        }

        public decimal Version
        {
            get { return 1M; }
        }

        public short Priority
        {
            get { return 5; }
        }
        #endregion

    }
}
