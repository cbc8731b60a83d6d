/*
 * Runs a caller-supplied action once per day at a time of day stored in the registry, checking
 * every minute from a timer. The schedule lives in three registry values derived from one section
 * and value name: minutes after midnight, a day-of-week bitmask and the last run date. A missing
 * time or day mask is filled with a default and written back. On each tick the scheduler picks a
 * full run on scheduled days or a critical-only run on other days, and starts the action on its
 * own thread. It records the run date first, so later ticks that day do nothing. InitScheduler
 * must be called before Pause or Resume, and Close or Dispose stops the timer.
 */
using System;
using System.Diagnostics;
using TallaZa.Interfaces;
using TallaZa.WcfService;
using System.Timers;
using System.Threading;
using System.Globalization;

namespace TallaZa.BusinessLogic
{
    public class ServiceTaskScheduler : IServiceTaskScheduler, IDisposable
    {
        private readonly ILogger Logger;
        private readonly IRegistryHelper RegistryHelper;

        /// <summary>
        /// Last run dates are stored as month/day/year with the invariant culture, so parsing does
        /// not depend on the machine's locale.
        /// </summary>
        private const string LAST_RUN_DATE_FORMAT = "MM/dd/yyyy";
        /// <summary>
        /// Used as the timer interval, which System.Timers.Timer measures in milliseconds, so the
        /// timer fires once a minute.
        /// </summary>
        private const int TICKS_PER_MIN = 60000;
        /// <summary>
        /// Minutes after midnight written back when no time is stored; 180 means 03:00.
        /// </summary>
        private const int DEFAULT_UPDATE_TIME = 180;

        private readonly Action<bool> actionToExecute;

        private readonly string scheduleRegSectionName;
        private readonly string scheduleRegValueName;
        private readonly string scheduleDaysRegValueName;
        private readonly string scheduleRegLastRunValueName;

        private Thread taskRunThread;
        /// <summary>
        /// Date and time of the last run as held in memory. Only its date is compared with today,
        /// and the hung-thread check measures hours from it.
        /// </summary>
        private DateTime lastDateTimeRun;
        private System.Timers.Timer minuteTimer;
        private bool initialized;
        private bool disposed;

        /// <summary>
        /// The disposed flag makes a second call return at once, so closing twice does nothing.
        /// With disposing false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Close();
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public ServiceTaskScheduler(IocContainer container, 
                                    string scheduleRegSectionName, 
                                    string scheduleRegValueName, 
                                    Action<bool> action)
        {
            this.Logger = container.ResolveLogger();
            this.RegistryHelper = container.ResolveRegistryHelper();
            this.actionToExecute = action;
            this.scheduleRegSectionName = scheduleRegSectionName;
            this.scheduleRegValueName = scheduleRegValueName;
            // Derives the other value names by removing every occurrence of Time from the given
            // name. ScheduledUpdatesTime gives LastScheduledUpdatesRunDate and
            // ScheduledUpdatesDays.
            this.scheduleRegLastRunValueName = "Last" + scheduleRegValueName.Replace("Time", "") + "RunDate";
            this.scheduleDaysRegValueName = scheduleRegValueName.Replace("Time", "") + "Days";
        }

        public void InitScheduler()
        {
            try
            {
                // The initialized flag turns repeated calls into no-ops until Close resets it. The
                // last run time is loaded before the timer starts, so the first tick already has
                // it.
                if (!this.initialized)
                {
                    lastDateTimeRun = GetLastRunTime();
                    // AutoReset keeps the timer firing every minute. Elapsed is raised on a
                    // thread-pool thread, so TimerExpired runs off the caller's thread.
                    this.minuteTimer = new System.Timers.Timer { AutoReset = true, Interval = TICKS_PER_MIN };
                    this.minuteTimer.Elapsed += new ElapsedEventHandler(TimerExpired);
                    this.initialized = true;
                    this.minuteTimer.Start();
                    Logger.WriteEntry("Scheduler Initialized", EventLogEntryType.Information);
                }
            }
            catch(Exception e)
            {
                Logger.WriteEntry("Failed to initialize the Scheduler: " + e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Stops the minute timer without discarding it. The timer exists only after InitScheduler
        /// and before Close.
        /// </summary>
        public void PauseScheduler()
        {
           if (this.minuteTimer.Enabled)
           {
              this.minuteTimer.Stop();
           }
        }

        public void ResumeScheduler()
        {
           // Reloads the last run time first, so a run date written while paused, for example
           // through WriteLastScheduleRunDate, is honoured.
           lastDateTimeRun = GetLastRunTime();

           if (this.minuteTimer.Enabled == false)
           {
              this.minuteTimer.Start();
           }
        }

        /// <summary>
        /// Disposes and drops the timer and clears the initialized flag, so a later InitScheduler
        /// builds a new timer. A task thread that is already running is left alone.
        /// </summary>
        public void Close()
        {
           if (this.minuteTimer != null)
           {
              this.minuteTimer.Dispose();
              this.minuteTimer = null;
           }
           this.initialized = false;
        }

        private DateTime GetLastRunTime()
        {
            DateTime result; 
            try
            {
                string lastDateTimeRun = RegistryHelper.GetProductRegistryValue(this.scheduleRegSectionName, this.scheduleRegLastRunValueName);
                // An empty value is treated as today and written back. On a first start, today is
                // therefore recorded as the last run and the first run happens the following day.
                if (string.IsNullOrWhiteSpace(lastDateTimeRun))
                {
                    lastDateTimeRun = DateTime.Today.ToString(LAST_RUN_DATE_FORMAT, CultureInfo.InvariantCulture);
                    this.WriteLastScheduleRunDate(DateTime.Today);
                    Logger.WriteEntry("No previously run date found, defaulting to today", EventLogEntryType.Information);
                }
                // On success the stored date gets the scheduled minutes added: a stored day with
                // 180 gives 03:00 on that day. Only the date part is later compared with today.
                if (DateTime.TryParseExact(lastDateTimeRun, LAST_RUN_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                {
                    int? minutesFromMidnight = GetMinutesFromMidnight();
                    if (minutesFromMidnight.HasValue)
                    {
                        result = result.AddMinutes(minutesFromMidnight.Value);
                    }
                }
                else
                {
                    // A value that does not match MM/dd/yyyy falls back to yesterday, which lets a
                    // run happen today once the scheduled time is reached.
                    result = DateTime.Today.AddDays(-1);
                    Logger.WriteEntry("Unable to parse the last schedule run date defaulting to yesterday.", EventLogEntryType.Error);
                }
            }
            catch (Exception e)
            {
                result = DateTime.Today.AddDays(-1);
                Logger.WriteEntry("Unable to parse the last schedule run date defaulting to yesterday. " + e.Message, EventLogEntryType.Error);
            }

            return result;
        }

        /// <summary>
        /// Maps the framework's day enum onto the flags enum so it can be tested against the stored
        /// mask. An unknown value maps to 0, which matches no mask.
        /// </summary>
        private DaysOfTheWeekMask ConvertDayOfWeekToBitmask(DayOfWeek dow)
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
                    return 0;
            }
        }

        /// <summary>
        /// True only when a time is configured, nothing ran today, today's flag is in the day mask
        /// and the scheduled time of day has passed. Subtracting the minutes from now keeps the
        /// date at today only once that time is reached. With 180, at 02:30 the result falls on
        /// yesterday and the check fails; at 03:05 it is 00:05 today and the check passes.
        /// </summary>
        private bool ShouldWeRunNow()
        {
            int? minutesFromMidnight = GetMinutesFromMidnight();
            if (minutesFromMidnight.HasValue)
            {
                if (this.lastDateTimeRun.Date != DateTime.Today)
                {
                    DaysOfTheWeekMask todaysFlag = ConvertDayOfWeekToBitmask(DateTime.Today.DayOfWeek);

                    // A mask of 0, which an unparsable days value produces, never matches, so only
                    // the critical-only path can run.
                    if ((GetScheduleDaysOfTheWeek() & todaysFlag) != 0)
                    {
                        DateTime tempTime = DateTime.Now;
                        tempTime = tempTime.AddMinutes(minutesFromMidnight.HasValue ? -minutesFromMidnight.Value : default(int?).Value);

                        return tempTime.Date == DateTime.Today;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Makes the same time and last-run checks as ShouldWeRunNow but skips the day mask.
        /// TimerExpired asks this only after ShouldWeRunNow failed, so it starts a run when the
        /// only failed condition was today's day flag.
        /// </summary>
        private bool ShouldWeRunCriticalNow()
        {
           int? minutesFromMidnight = GetMinutesFromMidnight();
           if (minutesFromMidnight.HasValue)
           {
              if (this.lastDateTimeRun.Date != DateTime.Today)
              {
                 DateTime tempTime = DateTime.Now;
                 tempTime = tempTime.AddMinutes(minutesFromMidnight.HasValue ? -minutesFromMidnight.Value : default(int?).Value);

                 return tempTime.Date == DateTime.Today;
              }
           }
           return false;
        }

        private bool IsActivelyRunning()
        {
           return (this.taskRunThread != null && this.taskRunThread.IsAlive);
        }

        /// <summary>
        /// A task thread still alive more than 10 hours after lastDateTimeRun is treated as hung
        /// and aborted, so a new run can start. It is called only when the last run date is not
        /// today.
        /// </summary>
        private void KillThreadIfItsHung()
        {
           if (IsActivelyRunning())
           {
              if (Math.Abs(DateTime.Now.Subtract(this.lastDateTimeRun).TotalHours) > 10)
              {
                 Logger.WriteEntry("Existing Thread running scheduled task - aborted.", EventLogEntryType.Warning);
                 this.taskRunThread.Abort();
                 this.taskRunThread = null;
              }
           }
        }

        private void TimerExpired(object sender, ElapsedEventArgs e)
        {
            try
            { 
                // The full run is preferred, and the critical-only run is tried only when the full
                // run is not due.
                if (ShouldWeRunNow())
                {
                   KillThreadIfItsHung();

                   // If the previous run's thread is still alive and not old enough to abort, this
                   // tick starts nothing and the same check repeats next minute.
                   if (!IsActivelyRunning())
                   {
                      this.taskRunThread = new Thread(() => TreadStart(false));
                      // The apartment state has to be set before Start, because it cannot be
                      // changed once the thread is running.
                      taskRunThread.SetApartmentState(ApartmentState.STA);
                      // The run time is recorded in memory and in the registry before the thread
                      // starts. Later ticks today then see today's date and skip, even if the
                      // action fails or runs long.
                      lastDateTimeRun = DateTime.Now;
                      this.WriteLastScheduleRunDate(lastDateTimeRun);
                      this.taskRunThread.Start();
                   }
                }
                else if (ShouldWeRunCriticalNow())
                {
                   KillThreadIfItsHung();

                   if (!IsActivelyRunning())
                   {
                      this.taskRunThread = new Thread(() => TreadStart(true));
                      taskRunThread.SetApartmentState(ApartmentState.STA);
                      lastDateTimeRun = DateTime.Now;
                      this.WriteLastScheduleRunDate(lastDateTimeRun);
                      this.taskRunThread.Start();
                   }
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the tick itself are logged and swallowed, so the timer keeps
                // firing.
                Logger.WriteEntry("A failure occurred executing scheduled task: " +
                                  exception.Message + " \r\n\r\nStack Trace: " + exception.StackTrace,
                                  EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns the stored minutes after midnight. A blank value is replaced by
        /// DEFAULT_UPDATE_TIME and written back, and a value that does not parse as an integer
        /// becomes 0, which is midnight. Null comes back only if an exception escapes the block,
        /// and then neither run check passes.
        /// </summary>
        private int? GetMinutesFromMidnight()
        {
            int? minutesFromMidnight = null;
            try
            {
                string updateTimeString = RegistryHelper.GetProductRegistryValue(this.scheduleRegSectionName,
                                                                               this.scheduleRegValueName);
                if (!string.IsNullOrWhiteSpace(updateTimeString))
                {
                    int tempFM;
                    int.TryParse(updateTimeString, out tempFM);
                    minutesFromMidnight = tempFM;
                }
                else
                {
                   minutesFromMidnight = DEFAULT_UPDATE_TIME;
                   WriteScheduleRunTime(DEFAULT_UPDATE_TIME);
                   Logger.WriteEntry("No update schedule found, using default", EventLogEntryType.Information);
                }
            }
            catch (Exception e)
            {
                Logger.WriteEntry("Unable to get schedule start time : " + e.Message, EventLogEntryType.Error);
            }

            return minutesFromMidnight;
        }

        /// <summary>
        /// Reads the day bitmask, and a blank value becomes AllDays and is written back. The parsed
        /// integer is narrowed to short before the cast, so only its low 16 bits reach the mask.
        /// </summary>
        private DaysOfTheWeekMask GetScheduleDaysOfTheWeek()
        {
            DaysOfTheWeekMask daysOfTheWeek = 0;
            try
            {
                string daysString = RegistryHelper.GetProductRegistryValue(this.scheduleRegSectionName, this.scheduleDaysRegValueName);
                if (!string.IsNullOrWhiteSpace(daysString))
                {
                    int tempDays;
                    int.TryParse(daysString, out tempDays);
                    daysOfTheWeek = (DaysOfTheWeekMask)(short)tempDays;
                }
                else
                {
                    daysOfTheWeek = DaysOfTheWeekMask.AllDays;
                    WriteScheduleRunDays((short)daysOfTheWeek);
                    Logger.WriteEntry("No days schedule found, using default", EventLogEntryType.Information);
                }                
            }
            catch (Exception e)
            {
                Logger.WriteEntry("Unable to get schedule days : " + e.Message, EventLogEntryType.Error);
            }

            return daysOfTheWeek;
        }

        /// <summary>
        /// Runs on the task thread. Exceptions are caught here because an unhandled exception on a
        /// plain thread would end the process.
        /// </summary>
        private void TreadStart(bool isCriticalOnly)
        {
            try
            {
                actionToExecute.Invoke(isCriticalOnly);
            }
            catch (Exception exception)
            {
                Logger.WriteEntry("There was an Exception running the Scheduled Task: " +
                                  exception.Message + " \r\n\r\nStack Trace: " + exception.StackTrace, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Writes only the date part as MM/dd/yyyy, which is what GetLastRunTime parses; the time
        /// of day is dropped.
        /// </summary>
        public void WriteLastScheduleRunDate(DateTime lastRunDate)
        {
            this.RegistryHelper.SetProductRegistryValue(this.scheduleRegSectionName,
                                                   this.scheduleRegLastRunValueName,
                                                   lastRunDate.ToString(LAST_RUN_DATE_FORMAT, CultureInfo.InvariantCulture));
        }

        public void WriteScheduleRunTime(int runTime)
        {
            this.RegistryHelper.SetProductRegistryValue(this.scheduleRegSectionName,
                                                   this.scheduleRegValueName,
                                                   runTime.ToString());
        }

        /// <summary>
        /// Stored as a decimal integer string, which GetScheduleDaysOfTheWeek reads back.
        /// </summary>
        public void WriteScheduleRunDays(int runDays)
        {
            this.RegistryHelper.SetProductRegistryValue(this.scheduleRegSectionName,
                                                   this.scheduleDaysRegValueName,
                                                   runDays.ToString());
        }

    }
}
