/*
 * Runs a recurring task from task data already held in memory, keeping that task so its settings
 * and description can feed the base runner. InitializeRunMembers picks the settings source: the
 * base behavior when there is no manager, the in-memory task for id 0, or a freshly loaded stored
 * record for any other id.
 */
using Rallato.Common.RecurringTasks;
using Rallato.PORep.RecurringTask;

namespace Rallato.RTask.Engine
{
    public class DirectTaskRunner: Managers.TaskRunner
    {
        public DirectTaskRunner(IScheduledTaskData task, string templateName, IRecurringTaskManager manager, bool isRunNow = false)
            :base(task.TaskId)
        {
            this.TaskManager = manager;
            Task = task;
            TaskId = task.TaskId;
            TaskName = templateName;
            IsRunTaskNow = isRunNow;
        }

        public IScheduledTaskData Task { get; private set; }

        protected override bool InitializeRunMembers()
        {
            if (TaskManager == null)
                return base.InitializeRunMembers();

            // An id of 0 means no stored record is read, so settings and the log description come
            // straight from Task.
            if (TaskId == 0)
            {
                TaskSettings = Task.TaskSettings;
                InitializeLog(Task.Description);
            }
            else
            {
                var task = new RecurringTaskRecord(TaskId);
                TaskSettings = task.SettingsBytes;
                InitializeLog(task.Description);
            }
            return true;
        }
    }
}
