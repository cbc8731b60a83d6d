/*
 * Keeps the backup schedule in the registry as start minutes after midnight, a BackupDays mask and
 * a last run date, for BackupRunnerSingleton to act on. Writes happen between PauseRunner and
 * ResumeRunner, so the timer does not tick on half-written settings and reloads the last run date
 * afterwards. When no schedule is stored yet, GetCurrentBackupSchedule takes it over from a weekly
 * Windows scheduled task, writes it to the registry and deletes that task. Creating a Scheduler
 * starts the backup timer.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Rallato.AdminCore.Interface;
using Rallato.TaskScheduler;
using System.IO;

namespace Rallato.AdminCore
{
    internal class Scheduler : IBackupScheduler
    {
        #region IBackupScheduler Members

        readonly string assemblyPath;

        /// <summary>
        /// Name of the Windows scheduled task that is looked for, taken over and deleted.
        /// </summary>
        readonly string BackupTaskName = "RallatoCreateCopyForBackup";
        readonly string SubFolderName = "Pelnero Dental";
        /// <summary>
        /// Task Scheduler version below which GetPelneroTaskFolder uses the root folder instead of
        /// a subfolder.
        /// </summary>
        readonly Version ver2 = new Version(1, 2);

        public Scheduler()
        {
            FileInfo info = new FileInfo(typeof(Scheduler).Assembly.Location);
            assemblyPath = info.DirectoryName;
            // InitRunner is guarded, so constructing many Scheduler objects still leaves one
            // timer.
            BackupRunnerSingleton.InitRunner();
        }

        public bool ScheduleBackup(TimeSpan TimeOfDay, Interface.DaysOfTheWeek days)
        {
            try
            {
                // We are going to explicitly make these changes reguardless of whether they pull down a TaskScheduler, so leave the task runner off.
                BackupRunnerSingleton.PauseRunner();

                // save the time and days off the week...
                RallatoRegistry.WriteAppSettings("General", "BackupStartTime", (int)TimeOfDay.TotalMinutes, true);
                // Stored as an int; BackupRunnerSingleton reads it back through a short cast.
                DaysOfTheWeekMask mask = days.GetDaysMask();
                RallatoRegistry.WriteAppSettings("General", "BackupDays", (int)mask, true);

                // normally, LastBackupDate is updated when the backup is initiated
                // but if the user just changed the time of day to the next entry
                // we want it to do the backup again for that next day...
                if (DateTime.Now.TimeOfDay.TotalMinutes < TimeOfDay.TotalMinutes)
                {
                    // Example: at 09:00 with a 22:00 start, 540 < 1320, so yesterday's date is
                    // stored and a backup can still run at 22:00 today.
                    BackupRunnerSingleton.WriteLastBackupRunDate(DateTime.Now.AddDays(-1));
                }
                else
                {
                    // At or after the start time today's date is stored, so the first backup waits
                    // for the next scheduled day.
                    BackupRunnerSingleton.WriteLastBackupRunDate(DateTime.Now);
                }

                // ResumeRunner reloads LastBackupRunDate, so the value just written is what the
                // runner uses.
                BackupRunnerSingleton.ResumeRunner();

                return true;
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("ScheduleBackup: " + ex.Message);
                // The timer is restarted even after a failure, so a failed write does not stop
                // scheduled backups; the method then returns false.
                BackupRunnerSingleton.ResumeRunner();
            }
            return false;
        }

        /// <summary>
        /// Returns the root folder on older Task Scheduler versions, otherwise the subfolder,
        /// creating it if missing; any exception is logged and gives null.
        /// </summary>
        private TaskFolder GetPelneroTaskFolder(TaskService ts)
        {
            try
            {
                if (ts.HighestSupportedVersion < ver2)
                {
                    return ts.RootFolder;
                }
                if (!TaskSubFolderExists(ts.RootFolder, SubFolderName))
                {
                    return ts.RootFolder.CreateFolder(SubFolderName);
                }
                return ts.RootFolder.SubFolders[SubFolderName];
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("GetPelneroTaskFolder" + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match on folder names.
        /// </summary>
        private bool TaskSubFolderExists(TaskFolder tf, string folderName)
        {
            foreach (TaskFolder sub in tf.SubFolders)
            {
                if (sub.Name == folderName)
                {
                    return true;
                }
            }
            return false;
        }


        private bool TaskExists(TaskCollection tc, string taskName)
        {
            foreach (Task task in tc)
            {
                if (task.Name == taskName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only BackupStartTime changes to OFF; the day mask and last run date stay, and the result
        /// is always true.
        /// </summary>
        public bool UnscheduleBackup()
        {
            RallatoRegistry.WriteAppSettings("General", "BackupStartTime", BackupRunnerSingleton.BACKUP_OFF, true);
            return true;
        }

        /// <summary>
        /// Returns true when the folder was found, whether or not the task existed; false when the
        /// folder is null or an exception was logged.
        /// </summary>
        private bool UnscheduleWindowsTaskBackup()
        {
            try
            {
                TaskService firstClass = new TaskService(null, null, null, null, true);
                TaskFolder pelneroFolder = GetPelneroTaskFolder(firstClass);
                if (pelneroFolder != null)
                {
                    if (TaskExists(pelneroFolder.Tasks, BackupTaskName))
                    {
                        pelneroFolder.DeleteTask(BackupTaskName);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("UnscheduleBackup: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Only a task whose first trigger is weekly is converted; any other task, no task, or an
        /// exception gives null.
        /// </summary>
        public BackupTaskSchedule GetCurrentWindowsTaskBackupSchedule()
        {
            BackupTaskSchedule schedule = null;
            try
            {
                TaskFolder pelneroFolder = GetPelneroTaskFolder(new TaskService());
                Task backupTask = pelneroFolder?.Tasks.FirstOrDefault(task => task.Name == BackupTaskName);
                if (backupTask != null)
                {
                    // An empty trigger list throws here, which the catch logs before null is
                    // returned.
                    Trigger t = backupTask.Definition.Triggers[0];
                    if (t.TriggerType == TaskTriggerType.Weekly)
                    {
                        if (t is WeeklyTrigger)
                        {
                            // create the object...
                            schedule = new BackupTaskSchedule();
                            // Only the time of day of the start boundary is kept, not its date.
                            schedule.TimeOfDay = t.StartBoundary.TimeOfDay;

                            Rallato.TaskScheduler.DaysOfTheWeek dow = (t as WeeklyTrigger).DaysOfWeek;
                            // Each day flag is tested with a bitwise AND against the trigger's day
                            // mask.
                            schedule.Days.Sunday = (((int)dow & (int)Rallato.TaskScheduler.DaysOfTheWeek.Sunday) != 0);
                            schedule.Days.Monday = (((int)dow & (int)Rallato.TaskScheduler.DaysOfTheWeek.Monday) != 0);
                            schedule.Days.Tuesday = (((int)dow & (int)Rallato.TaskScheduler.DaysOfTheWeek.Tuesday) != 0);
                            schedule.Days.Wednesday = (((int)dow & (int)Rallato.TaskScheduler.DaysOfTheWeek.Wednesday) != 0);
                            schedule.Days.Thursday = (((int)dow & (int)Rallato.TaskScheduler.DaysOfTheWeek.Thursday) != 0);
                            schedule.Days.Friday = (((int)dow & (int)Rallato.TaskScheduler.DaysOfTheWeek.Friday) != 0);
                            schedule.Days.Saturday = (((int)dow & (int)Rallato.TaskScheduler.DaysOfTheWeek.Saturday) != 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("GetCurrentWindowsTaskBackupSchedule " + ex.Message);
            }

            return schedule;
        }

        /// <summary>
        /// Three cases by the stored BackupStartTime: missing (read as UNKNOWN) takes over the
        /// Windows task, OFF returns an empty schedule, anything else is parsed as minutes with the
        /// stored days.
        /// </summary>
        public BackupTaskSchedule GetCurrentBackupSchedule()
        {
            BackupTaskSchedule schedule = new BackupTaskSchedule();
            try
            {
                // we want whatever our Registry has for our run time..
                string sStartTime = RallatoRegistry.GetAppSettingsString("General", "BackupStartTime", BackupRunnerSingleton.BACKUP_NO_SCHEDULE);
                if (string.Compare(sStartTime, BackupRunnerSingleton.BACKUP_NO_SCHEDULE, true,
                    CultureInfo.InvariantCulture) == 0)
                {
                    // take the schedule over from the Windows task, if there is one
                    try
                    {
                        // Paused while the taken-over settings are written; the finally block
                        // resumes the timer on every path.
                        BackupRunnerSingleton.PauseRunner();
                        schedule = GetCurrentWindowsTaskBackupSchedule();
                        if (schedule != null)
                        {
                            // get the bitmask for the dow...
                            DaysOfTheWeekMask dayOfTheWeek = schedule.Days.GetDaysMask();

                            BackupRunnerSingleton.WriteLastBackupRunDate(DateTime.Now);
                            // Days and start minutes are written in the same forms ScheduleBackup
                            // uses.
                            RallatoRegistry.WriteAppSettings("General", "BackupDays", (int)dayOfTheWeek, true);
                            RallatoRegistry.WriteAppSettings("General", "BackupStartTime", (int)schedule.TimeOfDay.TotalMinutes, true);

                            // normally, LastBackupDate is updated when the backup is initiated
                            // but if the user just changed the time of day to the next entry
                            // we want it to do the backup again for that next day...
                            if (DateTime.Now.TimeOfDay.TotalMinutes < schedule.TimeOfDay.TotalMinutes)
                            {
                                BackupRunnerSingleton.WriteLastBackupRunDate(DateTime.Now.AddDays(-1));
                            }
                            else
                            {
                                BackupRunnerSingleton.WriteLastBackupRunDate(DateTime.Now);
                            }

                            // Ok, we've got this, let us just delete this task and allow the server to handle it.
                            UnscheduleWindowsTaskBackup();
                        }
                        else
                        {
                            // With no weekly task to take over, OFF is stored, so later calls take
                            // the OFF branch instead of checking the Windows task again.
                            UnscheduleBackup();
                            schedule = new BackupTaskSchedule();
                        }
                    }
                    finally
                    {
                        BackupRunnerSingleton.ResumeRunner();
                    }
                    return schedule;
                }

                if (string.Compare(sStartTime, BackupRunnerSingleton.BACKUP_OFF, true,
                    CultureInfo.InvariantCulture) == 0)
                {
                    // Returned as constructed, with no time or days filled in here.
                    return schedule;
                }

                // get the backup time...
                try
                {
                    int iStartTime;
                    // A non-numeric value leaves 0, giving a start of 00:00.
                    int.TryParse(sStartTime, out iStartTime);
                    schedule.TimeOfDay = new TimeSpan(0, 0, iStartTime, 0);
                }
                catch (Exception e)
                {
                    EventLogger.WriteToLog("Unable to get backup scheduled start time : " + e.Message);
                    return schedule;
                }

                // The mask comes from the registry and is empty if BackupDays is missing or
                // unparsable.
                DaysOfTheWeekMask mask = BackupRunnerSingleton.GetBackupDaysOfTheWeek();
                schedule.Days.SetDays(mask);
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("GetCurrentBackupSchedule" + ex.Message);
            }

            return schedule;
        }

        #endregion
    }

}
