using System;
using System.Timers;
using Rallato.Common.RecurringTasks;
using Rallato.PORep.RecurringTask;
using Rallato.Shared.Nondb;
using Timer = System.Timers.Timer;

namespace Rallato.RTask.Engine.Managers
{
    /// <summary>
    /// The base class to handle common task running functionality.
    /// </summary>
    public class TaskRunnerBase
    {
        public static string SUCCESS_KEY = "SuccessState";
        public static string ERRORLOG_KEY = "ErrorLog";

        //5 minutes
        public const int PULSE_TIME_ELAPSED = 300000;

        protected DetailLogger _logger;
        protected Timer _timer;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskRunnerBase"/> class.
        /// </summary>
        public TaskRunnerBase()
        {
            // The timeout in milliseconds comes from the RTASKS TIMEOUT setting, with a default of
            // 300000 (5 minutes).
            int time = (int)RegFuncs.GetAppSettingsInt("RTASKS", "TIMEOUT", (uint)PULSE_TIME_ELAPSED);
            _timer = new Timer();
            _timer.Interval = time;
            _timer.Elapsed += Timer_Elapsed;
            // The log level comes from the RTASKS LogLevel setting, with a default of 2.
            ELogLevel level = (ELogLevel)RegFuncs.GetAppSettingsInt("RTASKS", "LogLevel", 2);
            _logger = new DetailLogger(level);
        }

        /// <summary>
        /// The tasks callback to tell us if all is going well and not in a loop.
        /// We need to reset the timer.  it's really the way events work.
        /// unless it's another thread there is no pre-emptive ways to break a thread without:
        /// Thread.Abort. which is dirty
        /// or
        /// CancellationTokensource a task thing.  The biggest issue is getting the task thread to pass that around
        /// in the generic dll.  Also they require a good unwinding which is the other issue.
        /// 
        /// The smart way would be to pass a KillThread callback.  The only way this was going to be implemented
        /// was if the thread was spun from the plugin dll.  But we don't control it very well and plugin might spin
        /// their own thread.  AND not expose it.  It also passed an incredable amount of risk for plugins to
        /// spin their own threads.
        /// </summary>
        protected void CheckPulse()
        {
            // Stopping and restarting restarts the countdown, so each pulse gives the task a full
            // interval again.
            _timer.Stop();
            // This pumps pending Windows messages while the task runs on this thread.
            System.Windows.Forms.Application.DoEvents();
            _timer.Start();
            TimedOut = false;
        }

        /// <summary>
        /// Initializes the log.
        /// </summary>
        /// <param name="description">The description.</param>
        protected void InitializeLog(string description)
        {
            _logger.Clear();
            // Hidden tasks write their heading at the finest trace level and template tasks at info
            // level, so hidden runs can be filtered out.
            ELogLevel tasksLogLevel = this is HiddenTaskRunner ? ELogLevel.Trace5 : ELogLevel.InfoDetail;
            _logger.AddLogEntry(tasksLogLevel, description);
        }

        /// <summary>
        /// Logs the info to the detail logger.
        /// </summary>
        /// <param name="logLevel">The log level.</param>
        /// <param name="logData">The log data.</param>
        protected void LogInfo(ELogLevel logLevel, string logData)
        {
            _logger.AddLogEntry(logLevel, logData);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the task stayed unresponsive for the timeout period.
        /// </summary>
        protected bool TimedOut { get; set; }

        /// <summary>
        /// Handles the Elapsed event of the Timer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/> instance
        /// containing the event data.</param>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // setup to timeout
            TimedOut = true;
            // This handler runs on the timer's callback thread, not the task's thread.
            _timer.Stop();
        }
    }
}
