using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Persist.Core;
using Rallato.SettingsEngine;

namespace Rallato.RTask.Engine.Controls
{
    /// <summary>
    /// The form that lists the tasks scheduled to run within the next year.
    /// </summary>
    public partial class UpcommingTasksForm : Form, ISettingEngineAware
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpcommingTasksForm"/> class.
        /// </summary>
        private UpcommingTasksForm()
        {
            InitializeComponent();
        }

        public static void Launch()
        {
            // The server time bounds the list to one year from now.
            DateTime currentTime = Connection.GetTheServerTime();
            DateTime maxYearAhead = currentTime.AddYears(1);
            TaskScheduler schedule = new TaskScheduler(null);
            // get all the tasks
            List<SchedulerDisplayData> tasks = schedule.GetScheduledTasks(currentTime, maxYearAhead);
            UpcommingTasksForm form = new UpcommingTasksForm();
            // The column AspectNames must match SchedulerDisplayData properties: RunDate,
            // TemplateName and TemplateDetails.
            form._welvavelControl.SetObjects(tasks);
            form.ShowDialog();
        }

        #region ISettingEngineAware Members

        /// <summary>
        /// Applies the saved settings.
        /// </summary>
        /// <param name="info">The info.</param>
        ///<param name="settings">The settings.</param>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }

        /// <summary>
        /// Gets the save settings.
        /// </summary>
        /// <returns></returns>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo(this, true, false);
            return settings;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Handles the Load event of the UpcommingTasksForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UpcommingTasksForm_Load(object sender, System.EventArgs e)
        {
            // The form layout is restored from the local UpcommingTasks setting file, and
            // FormClosing saves it back to the same file.
            SettingsEngine.SettingsEngine.ApplySettingFile(this, "UpcommingTasks", ESettingFileType.User, "");
        }

        /// <summary>
        /// Handles the FormClosing event of the UpcommingTasksForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void UpcommingTasksForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SettingsEngine.SettingsEngine.GenerateSettingFile(this, "UpcommingTasks", ESettingFileType.User, "");
        }
        #endregion
    }
}
