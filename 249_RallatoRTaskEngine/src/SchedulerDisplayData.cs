/*
 * Holds one scheduled run of a task for display and ordering: the run date, template description
 * and priority are fixed at construction, while the task id, queue id and details are read from
 * the wrapped task on each access.
 */
using System;
using Rallato.Common.RecurringTasks;

namespace Rallato.RTask.Engine
{
    public class SchedulerDisplayData
    {
        public SchedulerDisplayData(IScheduledTaskData task, string templateDescription, int templatePriority, DateTime runDate)
        {
            Task = task;
            TemplateName = templateDescription;
            RunDate = runDate;
            Priority = templatePriority;
        }

        private IScheduledTaskData Task { get; set; }

        public int TaskId { get { return Task.TaskId; } }

        public int QueueId { get { return Task.QueueId; } }

        public string TemplateName { get; private set; }
        public DateTime RunDate { get; private set; }
        public string TemplateDetails { get { return Task.Description; } }

        public int Priority { get; private set; }
    }
}
