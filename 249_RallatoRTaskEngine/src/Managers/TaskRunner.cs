using System;
using Rallato.Common.RecurringTasks;
using Rallato.PORep.RecurringTask;

namespace Rallato.RTask.Engine.Managers
{
    /// <summary>
    /// The manager for reviewing and running a tasks.  These are the ones
    /// that correspond directly to a Task Template.
    /// </summary>
    public class TaskRunner : TaskRunnerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskRunner"/> class.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        public TaskRunner(int taskId)
        {
            TaskId = taskId;
        }

        /// <summary>
        /// Gets or sets the task identifier.
        /// </summary>
        /// <value>
        /// The task identifier.
        /// </value>
        protected int TaskId { get; set; }

        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        /// <value>
        /// The name of the task.
        /// </value>
        protected string TaskName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this task should run 
        /// now regardless of schedule.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is run task now; otherwise, <c>false</c>.
        /// </value>
        public bool IsRunTaskNow { get; set; }

        /// <summary>
        /// Gets the task manager.
        /// </summary>
        /// <value>
        /// The task manager.
        /// </value>
        public IRecurringTaskManager TaskManager { get; protected set; }

        /// <summary>
        /// Gets the task settings.
        /// </summary>
        /// <value>
        /// The task settings.
        /// </value>
        public byte[] TaskSettings { get; protected set; }

        /// <summary>
        /// Runs the task.  The concrete classes that implement this will have
        /// different means of running the task.
        /// </summary>
        /// <returns></returns>
        public virtual bool RunTask()
        {
            DateTime startTime = DateTime.Now;
            // ExecuteTheTask catches its own exceptions, so a task log row is written even when
            // the task failed or timed out.
            bool results = ExecuteTheTask();
            DateTime endTime = DateTime.Now;
            if (!RTaskErrorLog.CreateTaskLog(results, TaskName, startTime, endTime, _logger.Serialize()))
                Console.WriteLine("Unable to write log for task.");
            return results;
        }

        /// <summary>
        /// Initializes the run members.
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitializeRunMembers()
        {
            bool result = false;
            try
            {
                RecurringTaskRecord rtRecord = new RecurringTaskRecord(TaskId);
                // A TaskId of zero means no recurring task record was found, so nothing is
                // initialized and the result stays false.
                if (rtRecord.TaskId != 0)
                {
                    // A template registered for this machine takes precedence. If it is not valid,
                    // the machine-independent template for the same GUID is used.
                    TaskTemplateRecord template = new TaskTemplateRecord(rtRecord.TemplateGUID, Environment.MachineName);
                    if (!template.IsValid)
                        template = new TaskTemplateRecord(rtRecord.TemplateGUID);
                    if (template.IsValid)
                    {
                        TaskName = template.Title;
                        TaskSettings = rtRecord.SettingsBytes;
                        TaskManager = template.GetTaskTemplateInstance();
                        result = true;
                    }
                    // The log is started even when the template is invalid, so later log writes
                    // have a description line.
                    InitializeLog(rtRecord.Description);
                }
            }
            catch (Exception ex)
            {
                // A load failure only returns false, and the caller then skips the run.
                Console.WriteLine("Unable to load task manager. : " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <returns></returns>
        private bool ExecuteTheTask()
        {
            bool results = false;
            try
            {
                if (InitializeRunMembers())
                {
                    // The timer has to be running while the task works so that a stalled task
                    // raises TimeoutException.
                    _timer.Start();
                    // The run-now path is used only when the manager supports it and IsRunTaskNow
                    // is set. Otherwise the normal scheduled ProcessTask runs.
                    if (TaskManager is IRecurringTaskManagerRunNow && IsRunTaskNow)
                        results = ((IRecurringTaskManagerRunNow)TaskManager).ProcessTaskNow(TaskSettings, LogInfo, CheckPulse);
                    else
                        results = TaskManager.ProcessTask(TaskSettings, LogInfo, CheckPulse);
                    // If the task throws, this is skipped and the timer keeps running.
                    _timer.Stop();
                }
            }
            catch (TimeoutException ex)
            {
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
