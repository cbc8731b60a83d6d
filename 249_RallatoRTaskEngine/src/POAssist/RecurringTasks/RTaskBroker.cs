using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Broker;
using Rallato.Common.Misc;
using Rallato.Common.RecurringTasks;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.RecurringTask;
using Rallato.RTask.Engine;

namespace Rallato.POAssist.RecurringTasks
{
    /// <summary>
    /// The recurring task broker: the background task templates registered for this machine, the task queues
    /// and their scheduled tasks as the database holds them, and the changes to them, told to the views that
    /// subscribe. It lives in the engine's assembly because its runs go through the engine's DirectTaskRunner,
    /// and the engine's RecurringTaskBroker builds on it.
    /// </summary>
    public class RTaskBroker : BaseIntegrationBroker
    {
        protected List<IScheduledTaskData> _allTasks = new List<IScheduledTaskData>();
        protected List<IRTaskQueue> _existingQueues = new List<IRTaskQueue>();
        protected List<IScheduledTaskData> _tempTasks = new List<IScheduledTaskData>();
        private List<TaskTemplateRecord> _taskTemplates = new List<TaskTemplateRecord>();

        public RTaskBroker()
        {
            LoadCaches();
        }

        public List<TaskTemplateRecord> TaskTemplates => _taskTemplates;

        public List<IRTaskQueue> Queues => _existingQueues;

        /// <summary>
        /// Reads the templates, the queues in display order and their tasks, then tells the views.
        /// </summary>
        public void LoadCaches()
        {
            _taskTemplates = TaskTemplateRecord.LoadAvailableTemplates(Environment.MachineName) ?? new List<TaskTemplateRecord>();
            _existingQueues = new List<IRTaskQueue>();
            _allTasks = new List<IScheduledTaskData>();
            foreach (RecurringTaskQueueRecord record in EntityCollection<RecurringTaskQueueRecord>.LoadAll().OrderBy(q => q.DisplayIndex))
            {
                var queue = new RTaskQueue(record);
                foreach (RecurringTaskRecord taskRecord in RecurringTaskRecord.LoadForQueue(record.QueueId))
                {
                    var task = new ScheduledTaskData(taskRecord, queue, FindTemplateByGUID(taskRecord.TemplateGUID));
                    task.RefreshLog();
                    queue.Tasks.Add(task);
                    _allTasks.Add(task);
                }
                _existingQueues.Add(queue);
            }
            Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.CacheLoadComplete, EEntityType.Unknown), new object[0]);
        }

        /// <summary>
        /// Tells the subscribed views, with each item as one entry of the data.
        /// </summary>
        public void Execute(SubscriptionKey key, object first, params object[] more)
        {
            // As a params call: an array handed alone is the data itself; the base's overload is named
            // through the base type, since this one would take the array as its first item again.
            more = more ?? new object[0];
            object[] data = more.Length == 0 && first is object[] ? (object[])first : new[] { first }.Concat(more).ToArray();
            ((BaseIntegrationBroker)this).Execute(key, data);
        }

        public IRTaskQueue FindQueueById(int queueId)
        {
            return _existingQueues.FirstOrDefault(q => q.QueueId == queueId);
        }

        /// <summary>
        /// The template registered for this machine, else the one registered for every machine.
        /// </summary>
        public TaskTemplateRecord FindTemplateByGUID(string guid)
        {
            TaskTemplateRecord template = _taskTemplates.FirstOrDefault(t => t.GUID == guid);
            if (template == null)
            {
                template = new TaskTemplateRecord(guid, Environment.MachineName);
                if (!template.IsValid)
                    template = new TaskTemplateRecord(guid);
            }
            return template;
        }

        protected IEnumerable<IRTaskQueue> GetListOfTasklessQueues()
        {
            return _existingQueues.Where(q => !_allTasks.Any(t => t.QueueId == q.QueueId)).ToList();
        }

        protected IRTaskQueue GetUnintializedQueue()
        {
            var record = new RecurringTaskQueueRecord();
            // Touching the pattern creates it, as a new queue's insert requires.
            record.PatternData = record.PatternData;
            return new RTaskQueue(record);
        }

        protected bool InsertQueue(RTaskQueue queue, bool executeSubscription, IConnection con)
        {
            if (!queue.Record.Insert(con))
                return false;
            _existingQueues.Add(queue);
            if (executeSubscription)
                Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Added, EEntityType.Unknown), queue);
            return true;
        }

        public bool UpdateQueue(IRTaskQueue queue, bool executeSubscription, IConnection con)
        {
            var rtaskQueue = queue as RTaskQueue;
            if (rtaskQueue == null || !rtaskQueue.Record.Update(con))
                return false;
            foreach (ScheduledTaskData task in rtaskQueue.Tasks.OfType<ScheduledTaskData>())
                task.SetQueue(rtaskQueue);
            if (executeSubscription)
                Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed, EEntityType.Unknown), queue);
            return true;
        }

        /// <summary>
        /// Saves a new task of the template in the queue (a queue id that is no queue's, as -1 for a task run at
        /// once, keeps it out of every queue) and gives it back; null when it could not be saved.
        /// </summary>
        protected IScheduledTaskData InsertTask(string description, int queueId, bool runOnce, byte[] settings, string templateGuid, bool executeSubscription, IConnection con = null)
        {
            var record = new RecurringTaskRecord
            {
                QueueId = queueId,
                RunOnce = runOnce,
                SettingsBytes = settings,
                Description = description,
                TaskIsSuspended = false,
                TemplateGUID = templateGuid
            };
            if (!record.Insert(con))
                return null;
            var queue = FindQueueById(queueId) as RTaskQueue;
            var task = new ScheduledTaskData(record, queue, FindTemplateByGUID(templateGuid));
            if (queue != null)
            {
                queue.Tasks.Add(task);
                _allTasks.Add(task);
            }
            if (executeSubscription)
                Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Added, EEntityType.Unknown), task);
            return task;
        }

        public bool UpdateTask(IScheduledTaskData task, IConnection con, bool executeSubscription = true)
        {
            var data = task as ScheduledTaskData;
            if (data == null || !data.Record.Update(con))
                return false;
            if (executeSubscription)
                Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed, EEntityType.Unknown), task);
            return true;
        }

        public bool DeleteTask(ScheduledTaskData task, IConnection con, bool executeSubscription = true)
        {
            // A task of the temporary queue has no row.
            if (task.TaskId != 0 && !task.Record.Delete(con))
                return false;
            _allTasks.Remove(task);
            (FindQueueById(task.QueueId) as RTaskQueue)?.Tasks.Remove(task);
            _tempTasks.Remove(task);
            if (executeSubscription)
                Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Deleted, EEntityType.Unknown), task);
            return true;
        }

        /// <summary>
        /// Deletes the queue with all its tasks in one transaction.
        /// </summary>
        public bool PurgeQueue(int queueId)
        {
            var queue = FindQueueById(queueId) as RTaskQueue;
            if (queue == null)
                return false;
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open(true);
                try
                {
                    foreach (ScheduledTaskData task in queue.Tasks.OfType<ScheduledTaskData>())
                    {
                        if (!task.Record.Delete(con))
                        {
                            con.Rollback();
                            return false;
                        }
                    }
                    if (!queue.Record.Delete(con))
                    {
                        con.Rollback();
                        return false;
                    }
                    con.Commit();
                }
                catch (Exception e)
                {
                    con.Rollback();
                    Console.WriteLine("There was an error deleting the queue : " + e.Message);
                    return false;
                }
            }
            _allTasks.RemoveAll(t => t.QueueId == queueId);
            _existingQueues.Remove(queue);
            Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Deleted, EEntityType.Unknown), queue);
            return true;
        }

        /// <summary>
        /// Moves the queue's next run to its next date after asOfDate.
        /// </summary>
        public bool SetNextRunDateForQueue(int queueId, DateTime asOfDate)
        {
            var record = new RecurringTaskQueueRecord(queueId);
            if (record.QueueId == 0)
                return false;
            record.NextRunDate = record.CalculateNextRunDate(asOfDate);
            return record.Update();
        }

        /// <summary>
        /// Runs the task at once through its template (after the template's rights check when asked). A run-once
        /// task that succeeded is deleted; the task's log status is read again.
        /// </summary>
        public bool RunTaskNow(object task, bool checkUserRights, bool executeSubscription, bool isRunNow)
        {
            var data = task as ScheduledTaskData;
            if (data == null)
                return false;
            TaskTemplateRecord template = FindTemplateByGUID(data.TemplateGUID);
            IRecurringTaskManager manager = template.GetTaskTemplateInstance();
            if (checkUserRights && manager != null && !manager.CheckUserRights())
                return false;
            bool success = new DirectTaskRunner(data, template.Title, manager, isRunNow).RunTask();
            if (success && data.RunOnce)
                DeleteTask(data, null, false);
            data.RefreshLog();
            if (executeSubscription)
                Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed, EEntityType.Unknown), data);
            return success;
        }

        /// <summary>
        /// Adds a task of the template, with the settings given, to the temporary queue: it is run with that
        /// queue and never saved.
        /// </summary>
        public void AddTaskTemplateToTemporaryQueue(string desc, byte[] settingsData, string guid)
        {
            var record = new RecurringTaskRecord { Description = desc, SettingsBytes = settingsData, TemplateGUID = guid, RunOnce = true };
            _tempTasks.Add(new ScheduledTaskData(record, null, FindTemplateByGUID(guid)));
        }

        public void RefreshLogs()
        {
            foreach (ScheduledTaskData task in _allTasks.OfType<ScheduledTaskData>())
                task.RefreshLog();
        }

        /// <summary>
        /// True when the last run of a scheduled task failed.
        /// </summary>
        public bool IsFailureDetectedInLogs()
        {
            return _allTasks.Any(t => t.LogStatus == ELogStatus.Fail || t.LogStatus == ELogStatus.Fail_WithErrorMessages
                || t.LogStatus == ELogStatus.Failure || t.LogStatus == ELogStatus.Error || t.LogStatus == ELogStatus.CriticalError);
        }
    }
}
