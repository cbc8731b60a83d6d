using System;
using System.Drawing;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.XMLEngine;
using RptDailyHuddle.Properties;

namespace RptDailyHuddle
{
    /// <summary>
    /// Connects the huddle options to the settings UI and to the recurring task scheduler. Settings
    /// move between them as XML bytes.
    /// </summary>
    public class HuddleSettingManager : IRecurringTaskRegisterable, IRecurringTaskManager, ISettingsManager
    {
        private HuddleOptions _startupTheme;
        private HuddleOptions _default;

        public HuddleSettingManager()
        {
            IsTaskMode = false;
        }

        // Everything in this class is inherited from the ISettings interface, and is pretty self-evident.
        // The later arguments form an onion layer of functionality, so until you add them you won't get
        // much help. GetSettingsString is your friend, as it allows arbitrary customization of the
        // interface the HCC provides as a UI.
        #region ISettingsManager Members

        public bool IsTaskMode
        {
            get;
            private set;
        }

        public ITheme CurrentTheme
        {
            get
            {
                if (_startupTheme == null)
                {
                    // The first read falls back to the shared default instance, so changes made
                    // through this property also change the cached default.
                    _startupTheme = (HuddleOptions)GetDefaultTheme();
                }
                return _startupTheme;
            }
            set
            {
                _startupTheme = (HuddleOptions)value;
            }
        }

        public ITheme GetDefaultTheme()
        {
            if (_default == null)
            {
                _default = HuddleOptions.DefaultTheme;
            }
            return _default;
        }

        /// <summary>
        /// _default is set only by GetDefaultTheme, so this throws if called before that or before
        /// CurrentTheme is first read.
        /// </summary>
        public string GetDefaultThemeName()
        {
            return _default.ThemeName;
        }

        public bool GetRunSettingsString(byte[] lastSettings, out byte[] settingsData, out string lineDescription)
        {
            // Set before the dialog opens so the dialog knows it is configuring a scheduled task.
            // It is reset only on cancel or failure.
            IsTaskMode = true;
            settingsData = null;
            lineDescription = string.Empty;

            if (lastSettings != null)
            {
                XLMGenerator gen = new XLMGenerator();
                // Decoded with the system default encoding, the same encoding used when the settings
                // are saved below.
                string rawString = System.Text.Encoding.Default.GetString(lastSettings);
                CurrentTheme = (HuddleOptions)gen.ToClass(typeof(HuddleOptions), rawString);
            }
            else
            {
                // A fresh default is used here, not the cached _default, so edits in the dialog do
                // not touch the cached copy.
                CurrentTheme = HuddleOptions.DefaultTheme;
            }

            //pass console data in lieu of opening clin (for task server rendering)
            if (DailyHuddleDlg.Launch(true, false))
            {
                // ok the options were set, so return them, along with a simple human readable line description
                // for the scheduler list
                XLMGenerator gen = new XLMGenerator();
                // The bytes saved for the scheduler are what ProcessTask later decodes.
                settingsData = System.Text.Encoding.Default.GetBytes(gen.ToXML(CurrentTheme));
                lineDescription = CurrentTheme.ThemeName;

                return true; // success
            }

            // failure: dlg threw an error or it was canceled
            IsTaskMode = false;
            return false;
        }

        // we just threw up a previous version of our dlgBox, so we are in "task mode"
        // This is the order that they get run:
        // 1. Reset and do any dlgbox.dispose and garbage collection you need to
        // 2. Unpack the settingsData and verify it is as you expect
        // 3. Generate the report in a thread that is owned by you instead of the main dlg object (ReportBasePlus is your friend here)
        // 4. You can throw calls into the logger as you need to
        // 5. You may want to ping stillAliveCallback now and again
        // 6. Do not yell at the user if you can avoid it. They are not really around. Go to the log or send an email
        // 7. Do not update the main UI thread or you will crash task mode
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool result = false;
            if (settingsData != null)
            {
                XLMGenerator gen = new XLMGenerator();
                CurrentTheme = (HuddleOptions)gen.ToClass(typeof(HuddleOptions), System.Text.Encoding.Default.GetString(settingsData));
            
                // Today's date is set on every run because HuddleDate is not serialized.
                HuddleOptions options = (HuddleOptions)CurrentTheme;
                DatabaseData datasource = new DatabaseData();

                datasource.LoadDialogData();

                datasource.m_filterOptions = options;
                options.HuddleDate = DateTime.Today;

                // A null owner and false are passed because no dialog is open in task mode. A null
                // settingsData skips the run and reports false.
                result = DailyHuddleDlg.CreateReport(null, false, options, datasource);
            }
            return result;
        }

        // are we live and ready to generate? There will need to be some database connectivity, usually -
        // and visitors cannot generate. Return true for full users (not LOD only, you will never see
        // these plugins in LOD mode)
        public bool CheckUserRights()
        {
            return true;
        }

        public string GUID
        {
            // Fixed identity for the scheduler. Changing it would orphan tasks that are already
            // saved.
            get { return "59A50A0E-CE26-4014-8671-A1BF20CBD407"; }
        }

        public string Title
        {
            get
            {
                return "Daily Huddle";
            }            
        }

        public Bitmap IconImage
        {
            get
            {
                return Resources.Daily_Huddle_32;
            }
        }

        public string Description
        {
            get { return "Schedule a Daily Huddle report"; }
        }

        public string Category
        {
            get
            {
                return "Management Reports";
            }
        }

        public decimal Version
        {
            get
            {
                return 1;
            }
        }

        public short Priority
        {
            get
            {
                return 5;
            }
        }

        #endregion
    }
}
