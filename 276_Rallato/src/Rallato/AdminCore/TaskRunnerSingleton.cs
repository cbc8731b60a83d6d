/*
 * Starts the nightly runner executable once a day at a configured minute after midnight, using a
 * one-minute timer. The start minutes come from TaskStartTime (150 when missing or not a number)
 * and the last run from LastTaskRunDate, stored as a short date in the current culture. When the
 * start time has passed on a day later than the last run, the date is stored and a thread checks
 * the executable's signature and launches it with the argument NIGHTMAN. Unlike the backup runner,
 * no day-of-week mask is checked.
 */
using System;
using System.Diagnostics;

namespace Rallato.AdminCore
{
    /*
     A Singleton Task Runner class.  Will implement a 1 minute timer and launch the nightly task runner
    once per day, at the configured start time.
     */

    public static class TaskRunnerSingleton
    {
        /// <summary>
        /// Thread of the latest launch; a new one is started only when this one is null or
        /// finished.
        /// </summary>
        private static System.Threading.Thread _taskRunThread;
        internal const string TASK_RUN_OFF = "OFF";
        /// <summary>
        /// File name joined to the ExePath registry setting to find the executable.
        /// </summary>
        private const string RUNNER_DLL = @"RTask.RUNNER.exe";
        /// <summary>
        /// Last run date plus the start minutes, or the moment of the latest launch; ShouldWeRunNow
        /// needs its date to be before today.
        /// </summary>
        static DateTime _lastDateTimeRun;
        static string _assemblyPath;
        static bool _inited = false;
        private const int TICKS_PER_MIN = 60000;

        // create 60 second timer countdown
        static private System.Timers.Timer MinuteTimer { get; set; }

        public static void InitRunner()
        {
            try
            {
                // Guard so repeated calls from RecurringTaskScheduler and
                // GetCurrentTaskEngineRunTime add no extra timers.
                if (!_inited)
                {
                    // figure out when the last run was...
                    _lastDateTimeRun = GetLastRunTime();

                    // find the assembly physical path
                    _assemblyPath = RallatoRegistry.ExePath;

                    // create 60 second timer countdown
                    MinuteTimer = new System.Timers.Timer { AutoReset = true, Interval = TICKS_PER_MIN };
                    MinuteTimer.Elapsed += TimerExpired;
                    _inited = true;
                    MinuteTimer.Start();
                    EventLogger.WriteToLog("Recurring Tasks Scheduler Initialized");
                }
            }
            catch(Exception e)
            {
                EventLogger.WriteToLog("Failed to initialize the Task Scheduler: " + e.Message);
            }
        }

        private static DateTime GetLastRunTime()
        {
            // Kept if anything below throws, so a run is still allowed today once the start time
            // passes.
            DateTime lastRunDateTime = DateTime.Today.AddDays(-1);  // Default to running yesterday in case something bad happens

            try
            {
                string sLastDateTimeRun = RallatoRegistry.GetAppSettingsString("General", "LastTaskRunDate", string.Empty);
                if (string.IsNullOrWhiteSpace(sLastDateTimeRun))
                {
                    // With no stored date, today is written, so a first start does not run until
                    // the next day.
                    sLastDateTimeRun = DateTime.Today.ToShortDateString();
                    RallatoRegistry.WriteAppSettings("General", "LastTaskRunDate", sLastDateTimeRun, true);
                }
                // Parsed with the current culture, the same one ToShortDateString used to write
                // it.
                lastRunDateTime = DateTime.Parse(sLastDateTimeRun);
                lastRunDateTime = lastRunDateTime.AddMinutes(GetMinutesFromMidnight().Value);
            }
            catch (Exception e)
            {
                // if there was an exception, assign the date to yesterday (with today's time) just to make sure it runs today...
                RallatoRegistry.WriteAppSettings("General", "LastTaskRunDate", lastRunDateTime.ToShortDateString(), true);
                // The catch also writes yesterday's date, so the next start reads a valid date.
                EventLogger.WriteToLog("Unable to parse the last run date defaulting to yesterday. " + e.Message);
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
                    ret = new TimeSpan(0, 0, minutesFromMidnight.Value, 0);
                }
            }
            catch (Exception e)
            {
                EventLogger.WriteToLog("Unable to get recurring scheduled task start time : " + e.Message);
            }

            return ret;
        }

        private static bool ShouldWeRunNow()
        {
            // Is it the next day yet?
            if (_lastDateTimeRun.Date < DateTime.Today)
            {
                // Example: with 150 minutes, at 03:00 now minus 150 minutes is 00:30 today, so it
                // runs; at 02:00 it is 23:30 the day before, so it waits.
                int? iTaskStart = GetMinutesFromMidnight();
                if (iTaskStart != null)
                {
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
        /// will kill the thread running the tasks if it's been running for more than 10 hours.
        /// </summary>
        private static void KillThreadIfItsHung()
        {
            if (IsActivelyRunning())
            {
                // Measured from the latest launch recorded in _lastDateTimeRun.
                if (Math.Abs(DateTime.Now.Subtract(_lastDateTimeRun).TotalHours) > 10)
                {
                    EventLogger.WriteToLog("Existing RTask Thread aborted.");
                    _taskRunThread.Abort();
                    _taskRunThread = null;
                }
            }
        }
        static void TimerExpired(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (ShouldWeRunNow())
                {
                    KillThreadIfItsHung();
                    if (!IsActivelyRunning())
                    {
                        _taskRunThread = new System.Threading.Thread(TreadStart);
                        _taskRunThread.SetApartmentState(System.Threading.ApartmentState.STA);
                        // Stored before the thread starts, so the next tick and any restart today
                        // see today as already run.
                        _lastDateTimeRun = DateTime.Now;
                        RallatoRegistry.WriteAppSettings("General", "LastTaskRunDate", _lastDateTimeRun.ToShortDateString(), true);
                        _taskRunThread.Start();
                    }
                }
            }
            catch
            {
                Console.WriteLine("A failure occurred executing task");
            }
            
        }

        static int? GetMinutesFromMidnight()
        {
            int? ret = null;
            try
            {
                // 150 minutes after midnight is 02:30.
                int defaultStartMinutes = 150;
                int iTaskStart;
                // A missing key returns the default string and an unparsable value is replaced by
                // the default, so null comes back only if an exception is logged.
                if (!int.TryParse(RallatoRegistry.GetAppSettingsString("General", "TaskStartTime",
                    defaultStartMinutes.ToString()), out iTaskStart))
                {
                    iTaskStart = defaultStartMinutes;
                }
                ret = iTaskStart;
            }
            catch (Exception e)
            {
                EventLogger.WriteToLog("Unable to get recurring scheduled task start time : " + e.Message);
            }

            return ret;
        }

        private static void TreadStart()
        {
            try
            {
                string exeFileName = System.IO.Path.Combine(_assemblyPath, RUNNER_DLL);
                string errMsg;
                bool developerCert;

                // atomize our check on whether the executable is properly signed (like requested in DTXADMIN-2501)
                if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned(exeFileName, false, out errMsg, out developerCert))
                {
                    // A developer certificate still passes; its message is logged and the runner
                    // is started anyway.
                    if (developerCert)
                    {
                            EventLogger.WriteToLog(errMsg);
                    }

                    Process.Start(exeFileName, "NIGHTMAN");
                }
                else
                {
                    // A failed signature check logs the reason and launches nothing.
                    EventLogger.WriteToLog(errMsg);
                    return;
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("There was an Exception running the nightly tasks : " + ex.Message);
            }
        }

    }

}
