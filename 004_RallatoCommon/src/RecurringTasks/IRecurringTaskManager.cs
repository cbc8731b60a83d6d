namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// Wcf connector for a remote wcf service execution
    /// </summary>
    public interface IRecurringTaskManager
    {
        /// <summary>
        /// Some tasks migh want to show settings at scheduled time. For instance, if deactivate insurance plans runs monthly, you might want to run and show a list of insured and unscheduled.
        /// </summary>
        /// <param name="lastSettingsData">The last settings that ran for this task, or null if first run</param>
        /// <param name="settingsData">potentiall new settings data</param>
        /// <param name="lineDescription">line description to show in later list</param>
        /// <returns><SPAN class=keyword>false</SPAN> if error, <SPAN class=keyword>true</SPAN> otherwise</returns>
        bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription);
        /// <summary>
        /// process the task
        /// </summary>
        /// <param name="settingsData">settings for the task - this is the data from the above SettingString. 
        /// It may have been altered from the original settings if an interactive dialog was used to alter the setting
        /// </param>
        /// <param name="addLogEntryCallback">callback function to use for logging</param>
        /// <param name="stillAliveCallback">Check-in function - .process monitor</param>
        /// <returns>true if success</returns>
        bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback);

        /// <summary>
        /// Tells whether the current user may run this task.
        /// </summary>
        bool CheckUserRights();
    }
}
