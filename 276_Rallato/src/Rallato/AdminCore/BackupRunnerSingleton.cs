/*
 * Launches the backup executable at most once per day: a one-minute timer checks the registry
 * schedule (start minutes after midnight, a BackupDays mask and the last run date) and, when due,
 * starts a thread that checks the executable's signature and runs it. InitRunner must succeed
 * before PauseRunner or ResumeRunner, which use the timer it creates. Scheduler writes new
 * settings between those two calls, and ResumeRunner reloads the last run date so the next tick
 * uses it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using Rallato.AdminCore.Interface;

namespace Rallato.AdminCore
{
    /*
     A Singleton Task Runner class.  Will implement a 1 minitue timer and launch MkDbCopy.exe
    at the appropriate time, according to the user's backup settings.
     */

    public static class BackupRunnerSingleton
    {
        /// <summary>
        /// Thread of the most recent launch; its liveness is checked before another is started, and
        /// KillThreadIfItsHung aborts it.
        /// </summary>
        private static System.Threading.Thread _taskRunThread;
        /// <summary>
        /// BackupStartTime value, compared case-insensitively, that turns scheduled backups off;
        /// Scheduler.UnscheduleBackup writes it.
        /// </summary>
        internal const string BACKUP_OFF = "OFF";
        /// <summary>
        /// Not read here; Scheduler uses it as the default for a missing BackupStartTime to detect
        /// that no schedule has been stored yet.
        /// </summary>
        internal const string BACKUP_NO_SCHEDULE = "UNKNOWN";
        /// <summary>
        /// Always used with the invariant culture, so the stored date parses the same way whatever
        /// the machine's culture.
        /// </summary>
        internal const string LAST_BACKUP_RUN_DATE_FORMAT = "MM/dd/yyyy";
        private const string BACKUP_EXE = @"MkDbCopy.exe";
        private const int TICKS_PER_MIN = 60000;
        /// <summary>
        /// Last run date plus the scheduled start minutes, or the moment of the latest launch;
        /// ShouldWeRunNow compares its date with today.
        /// </summary>
        static DateTime _lastDateTimeRun;
        static string _assemblyPath;
        static bool _inited = false;

        // create 60 second timer countdown
        static private System.Timers.Timer MinuteTimer { get; set; }

        public static void InitRunner()
        {
            try
            {
                // Guard so repeated calls, such as from each Scheduler constructor and from
                // GetCurrentTaskEngineRunTime, add no more timers or Elapsed handlers.
                if (!_inited)
                {
                    // figure out when the last run was...
                    _lastDateTimeRun = GetLastRunTime();

                    // find the assembly physical path
                    FileInfo info = new FileInfo(typeof(BackupRunnerSingleton).Assembly.Location);
                    _assemblyPath = info.DirectoryName;

                    MinuteTimer = new System.Timers.Timer { AutoReset = true, Interval = TICKS_PER_MIN };
                    MinuteTimer.Elapsed += TimerExpired;
                    _inited = true;
                    MinuteTimer.Start();
                    EventLogger.WriteToLog("Backup Scheduler Initialized");
                }
            }
            catch(Exception e)
            {
                EventLogger.WriteToLog("Failed to initialize the Backup Scheduler: " + e.Message);
            }
        }

        private static DateTime GetLastRunTime()
        {
            // Fallback if parsing throws; a missing LastBackupRunDate also gives today, so either
            // way no backup runs before tomorrow.
            DateTime lastRunDateTime = DateTime.Today;
            try
            {
                lastRunDateTime = DateTime.ParseExact(
                    RallatoRegistry.GetAppSettingsString("General", "LastBackupRunDate", DateTime.Today.ToString(LAST_BACKUP_RUN_DATE_FORMAT, CultureInfo.InvariantCulture)),
                    LAST_BACKUP_RUN_DATE_FORMAT,
                    CultureInfo.InvariantCulture);

                int? minutesFromMidnight = GetMinutesFromMidnight();
                if (minutesFromMidnight.HasValue)
                {
                    lastRunDateTime = lastRunDateTime.AddMinutes(minutesFromMidnight.Value);
                }
            }
            catch (Exception e)
            {
                EventLogger.WriteToLog("Unable to parse the last backup run date defaulting to yesterday. " + e.Message);
            }

            return lastRunDateTime;
        }

        public static TimeSpan? GetCurrentTaskEngineRunTime()
        {
            InitRunner();
            TimeSpan? ret = null;
            try
            {
                int? minutesFromMidnight = GetMinutesFromMidnight();
                if (minutesFromMidnight.HasValue)
                {
                    // Minutes go straight into the minutes field, so 150 gives 02:30; null means
                    // backups are off.
                    ret = new TimeSpan(0, 0, minutesFromMidnight.Value, 0);
                }
            }
            catch (Exception e)
            {
                EventLogger.WriteToLog("Unable to get backup scheduled start time : " + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Maps a DayOfWeek to its flag so it can be tested against the stored mask; an unknown
        /// value maps to the empty mask, which matches no day.
        /// </summary>
        static DaysOfTheWeekMask ConvertDayOfWeekToBitmask(DayOfWeek dow)
        {
            switch (dow)
            {
                case DayOfWeek.Sunday:
                    return DaysOfTheWeekMask.Sunday;
                case DayOfWeek.Monday:
                    return DaysOfTheWeekMask.Monday;
                case DayOfWeek.Tuesday:
                    return DaysOfTheWeekMask.Tuesday;
                case DayOfWeek.Wednesday:
                    return DaysOfTheWeekMask.Wednesday;
                case DayOfWeek.Thursday:
                    return DaysOfTheWeekMask.Thursday;
                case DayOfWeek.Friday:
                    return DaysOfTheWeekMask.Friday;
                case DayOfWeek.Saturday:
                    return DaysOfTheWeekMask.Saturday;
                default:
                    return default(DaysOfTheWeekMask);
            }
        }


        private static bool ShouldWeRunNow()
        {
            // should backup?
            int? iTaskStart = GetMinutesFromMidnight();
            // Runs only when a start time is set and nothing has run today, since _lastDateTimeRun
            // takes today's date once a launch happens.
            if (iTaskStart != null && _lastDateTimeRun.Date != DateTime.Today)
            {
                // see if this is an appropriate day of the week...
                DaysOfTheWeekMask dowToday = ConvertDayOfWeekToBitmask(DateTime.Today.DayOfWeek);
                // Today's flag must be set in the BackupDays mask; an empty mask blocks every day.
                if ((GetBackupDaysOfTheWeek() & dowToday) != default(DaysOfTheWeekMask))
                {
                    // Shifting now back by the start minutes stays on today only once the start
                    // time has passed: with start 150, at 03:00 the result is 00:30 today (run),
                    // at 02:00 it is 23:30 the day before (wait).
                    DateTime dtStart = DateTime.Now.AddMinutes(-iTaskStart.Value);
                    return (dtStart.Date == DateTime.Today);
                }
            }
            return false;
        }

        private static bool IsActivelyRunning()
        {
            return (_taskRunThread != null && _taskRunThread.IsAlive);
        }

        /// <summary>
        /// will kill the thread running the backup if it's been running for more than 10 hours.
        /// </summary>
        private static void KillThreadIfItsHung()
        {
            if (IsActivelyRunning())
            {
                // Measured from the last start; Math.Abs makes a last start more than 10 hours in
                // the future count as well.
                if (Math.Abs(DateTime.Now.Subtract(_lastDateTimeRun).TotalHours) > 10)
                {
                    EventLogger.WriteToLog("Existing Backup Thread aborted.");
                    _taskRunThread.Abort();
                    _taskRunThread = null;
                }
            }
        }

        /// <summary>
        /// Timer callback, raised every minute; any exception is caught and only written to the
        /// console.
        /// </summary>
        private static void TimerExpired(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (ShouldWeRunNow())
                {
                    // A thread still alive after 10 hours is aborted first, so a stuck launch does
                    // not block later days.
                    KillThreadIfItsHung();
                    if (!IsActivelyRunning())
                    {
                        _taskRunThread = new System.Threading.Thread(TreadStart);
                        _taskRunThread.SetApartmentState(System.Threading.ApartmentState.STA);
                        // The run time is recorded and persisted before the thread starts, so
                        // later ticks today and a restart later today both see today as done.
                        _lastDateTimeRun = DateTime.Now;
                        WriteLastBackupRunDate(_lastDateTimeRun);
                        _taskRunThread.Start();
                    }
                }
            }
            catch
            {
                Console.WriteLine("A failure occurred executing backup");
            }
            
        }

        /// <summary>
        /// returns the days of the week that the backup schedule is to be done...
        /// </summary>
        /// <returns></returns>
        public static DaysOfTheWeekMask GetBackupDaysOfTheWeek()
        {
            // Stays the empty mask unless the stored value parses; an exception is logged and also
            // gives the empty mask.
            DaysOfTheWeekMask weekMask = default(DaysOfTheWeekMask);
            try
            {
                // get the backup days...
                int iTaskStart;
                // A missing or unparsable value gives 0, which is no day bit and means no backup day.
                int.TryParse(RallatoRegistry.GetAppSettingsString("General", "BackupDays", 0.ToString()), out iTaskStart);
                weekMask = (DaysOfTheWeekMask)(short)iTaskStart;
            }
            catch (Exception e)
            {
                EventLogger.WriteToLog("Unable to get backup scheduled days : " + e.Message);
            }
            return weekMask;
        }

        /// <summary>
        /// gets the minutes from midnight that the backup schedule says it ought to be done...
        /// </summary>
        /// <returns></returns>
        static int? GetMinutesFromMidnight()
        {
            int? ret = null;
            try
            {
                // get the backup time...
                string strTimeSettings = RallatoRegistry.GetAppSettingsString("General", "BackupStartTime", BACKUP_OFF);
                // OFF, in any letter case, leaves the result null, which makes ShouldWeRunNow
                // return false.
                if (string.Compare(strTimeSettings, BACKUP_OFF, true, CultureInfo.InvariantCulture) != 0)
                {
                    int iTaskStart;
                    // If the value is not a number, TryParse leaves 0, so the start becomes
                    // midnight.
                    int.TryParse(strTimeSettings, out iTaskStart);
                    ret = iTaskStart;
                }
            }
            catch (Exception e)
            {
                EventLogger.WriteToLog("Unable to get backup scheduled start time : " + e.Message);
            }
            return ret;
        }

        private static void TreadStart()
        {
            try
            {
                string exeFileName = System.IO.Path.Combine(_assemblyPath, BACKUP_EXE);
                string errMsg;
                bool developerCert;

                // atomize our check on whether the executable is properly signed (like requested in DTXADMIN-2501)
                if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(exeFileName, false, out errMsg, out developerCert))
                {
                    // The file passed the check but carries a developer certificate; the message
                    // is logged and the launch still happens.
                    if (developerCert)
                    {
                            EventLogger.WriteToLog(errMsg);
                    }

                    Process.Start(exeFileName);
                }
                else
                {
                    // A file that fails the signature check is not started; only the reason is
                    // logged.
                    EventLogger.WriteToLog(errMsg);
                    return;
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("There was an Exception running the backup : " + ex.Message);
            }
        }

        /// <summary>
        /// shuts the backup scheduler off...
        /// </summary>
        public static void PauseRunner()
        {
            // Requires InitRunner to have created MinuteTimer; otherwise this throws.
            if (MinuteTimer.Enabled)
            {
                MinuteTimer.Stop();
            }
        }

        /// <summary>
        /// call this when the data for scheduling has been written...
        /// probably to be done after pausing the runner
        /// </summary>
        public static void ResumeRunner()
        {
            // Reloads the last run time from the registry, so a LastBackupRunDate written while
            // paused takes effect before the next tick.
            _lastDateTimeRun = GetLastRunTime();
            if (!MinuteTimer.Enabled)
            {
                MinuteTimer.Start();
            }
        } 

        /// <summary>
        /// write out the date the backup last ran...
        /// </summary>
        /// <param name="lastRunDate"></param>
        public static void WriteLastBackupRunDate(DateTime lastRunDate)
        {
            // Only the date part is stored, in the LocalMachine hive; GetLastRunTime later adds
            // the start minutes back.
            RallatoRegistry.WriteAppSettings("General", "LastBackupRunDate", lastRunDate.ToString(LAST_BACKUP_RUN_DATE_FORMAT, CultureInfo.InvariantCulture), true);
        }
    }

}
