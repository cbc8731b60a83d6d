using System;
using Rallato.Common.RecurringTasks;
using Rallato.PORep.RecurringTask;

namespace Rallato.RTask.Engine.Managers
{
    /// <summary>
    /// The manager for reviewing and running our hidden tasks.
    /// </summary>
    public class HiddenTaskRunner : TaskRunnerBase
    {
        private HiddenTaskTemplateRecord _hiddenTemplateRecord;

        /// <summary>
        /// Initializes a new instance of the <see cref="HiddenTaskRunner"/> class.
        /// </summary>
        /// <param name="rec">The rec.</param>
        public HiddenTaskRunner(HiddenTaskTemplateRecord rec)
        {
            _hiddenTemplateRecord = rec;
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <returns></returns>
        public bool ExecuteTheTask()
        {
            // Set to true only when the task runs to completion without an exception.
            bool results = false;
            try
            {
                if (_hiddenTemplateRecord != null)
                {
                    DateTime startTime = DateTime.Now;
                    InitializeLog(_hiddenTemplateRecord.Title);
                    // The base timer raises a timeout unless the task calls CheckPulse within the
                    // configured interval.
                    _timer.Start();
                    _hiddenTemplateRecord.GetTaskTemplateInstance().ProcessTask(LogInfo, CheckPulse);
                    _timer.Stop();
                    results = true;
                    DateTime endTime = DateTime.Now;
                    // The log is always recorded as successful here, because only exceptions show
                    // a failure.
                    if (!RTaskErrorLog.CreateTaskLog(true, _hiddenTemplateRecord.Title, startTime, endTime, _logger.Serialize()))
                        Console.WriteLine("Unable to write log for task.");
                }
            }
            catch (TimeoutException ex)
            {
                // A timeout is logged to the detail log, but no task log entry is written on this
                // path.
                LogInfo(ELogLevel.Error, ex.Message);
                Console.WriteLine(ex.Message);
            }
            catch (Exception ex)
            {
                LogInfo(ELogLevel.Error, ex.Message);
                Console.WriteLine("An unexpected exception was thrown while trying to execute a task. : " + ex.Message);
            }
            return results;
        }
    }
}
