/*
 * Finds the recurring tasks due in a date range and runs the ones due on the server's current day.
 * GetScheduledTasks expands each queue found in the range into one SchedulerDisplayData per active
 * task. RunPendingTasks sorts those by priority and runs each through a TaskRunner. It keeps a
 * consecutive-failure count on each task's stored record and moves a queue's next run date forward
 * one day once every pending task in that queue has succeeded. Hidden task templates are run
 * separately by RunHiddenTasks.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Core;
using Rallato.PORep.RecurringTask;
using System;
using Rallato.POAssist.RecurringTasks;
using Rallato.RTask.Engine.Managers;
using Rallato.Common.RecurringTasks;
using Brivino.Logging;
using System.Diagnostics;
using Rallato.PORep.Misc;

namespace Rallato.RTask.Engine
{
    public class TaskScheduler
    {
        /// <summary>
        /// Source of queues and templates, and the place a queue's next run date is stored.
        /// </summary>
        private RTaskBroker _broker;

        public TaskScheduler(RTaskBroker broker = null)
        {
            if(broker == null)
                _broker = new RTaskBroker();
            else
                _broker = broker;
        }

        public List<SchedulerDisplayData> GetScheduledTasks(DateTime startTime, DateTime endTime)
        {
            var retVal = new List<SchedulerDisplayData>();
            using(var conn = Manager.GetNewConnection())
            {
                // Item1 of each pair is the run date given to every entry built from it, and Item2
                // is the queue id whose tasks are listed.
                var queueIds = RecurringTaskQueueRecord.GetQueueIdsInDateRange(startTime, endTime);

               // Run-once tasks are listed only at their first occurrence in the range, and later
               // pairs holding the same task id are skipped. Other tasks are listed once for each
               // pair they appear under.
               var onceOnlyIds = new List<int>();
                foreach(var pair in queueIds)
                {
                    foreach(var task in FindTasksByQueueId(pair.Item2))
                    {
                        if(!task.IsSuspended)
                            if(!onceOnlyIds.Contains(task.TaskId))
                            {
                                var schedulerData = new
                                    SchedulerDisplayData(task, _broker.FindTemplateByGUID(task.TemplateGUID).Description, 
                                    GetTemplatePriority(task.TemplateGUID),
                                    pair.Item1);

                                retVal.Add(schedulerData);
                                if(task.RunOnce)
                                    onceOnlyIds.Add(task.TaskId);

                            }
                    }
                }
            }
            return retVal;
        }

        private List<IScheduledTaskData> FindTasksByQueueId(int queueId)
        {
            // A queue that is missing or is not an RTaskQueue yields an empty list, so it
            // contributes no entries.
            return (_broker.FindQueueById(queueId) as RTaskQueue)?.Tasks ?? new List<IScheduledTaskData>();
        }

        private int GetTemplatePriority(string templateGUID)
        {
            var priority = _broker.FindTemplateByGUID(templateGUID).Priority;
            // A priority of 0 is treated as 100, so templates without a set priority sort after
            // the others. For example, priorities 0, 1 and 5 sort as 1, 5, 100.
            if (priority == 0)
            {
                priority = 100;
            }
            return priority;
        }
        public List<SchedulerDisplayData> GetTasksForDay(DateTime date)
        {
            // Passes the same value as both start and end, so which runs are included depends on
            // how GetQueueIdsInDateRange treats that range.
            return GetScheduledTasks(date, date);
        }

        /// <summary>
        /// Gets a list of tasks that are scheduled with a run date of "today" or earlier
        /// then it runs the task
        /// </summary>
        public static void RunPendingTasks()
        {
            Console.WriteLine("[T]Running pending tasks: " + Environment.StackTrace);

            var completedTasks = new List<SchedulerDisplayData>();
            var taskScheduler = new TaskScheduler();
            // Due tasks are judged by the server's clock rather than the local one, and this same
            // value is the base for the next run date set below.
            DateTime serverTime = Connection.GetTheServerTime();
            var pendingTasks = taskScheduler.GetTasksForDay(serverTime);
            // Ascending order puts priority 1 first. List.Sort is not stable, so tasks with equal
            // priority have no guaranteed order among themselves.
            pendingTasks.Sort((x, y) => x.Priority.CompareTo(y.Priority));

            Console.WriteLine(String.Format("[T]Found {0} tasks that are currently pending.", pendingTasks.Count));
            foreach (var task in pendingTasks)
            {             
                Console.WriteLine(String.Format("[T]Starting task[{0}:{1}]  Time:{2}", task.TemplateName, task.TemplateDetails, DateTime.Now));
                if (!new TaskRunner(task.TaskId).RunTask())
                {
                    IncrementConsecutiveFails(task);
                    // A failed priority 1 task ends the whole run: no later task is started and no
                    // further queue dates are advanced.
                    if (task.Priority == 1)
                    {
                        //end processing; a critical month end task failed
                        return;
                    }
                }
                else
                {

                    ClearConsectiveFails(task);
                    completedTasks.Add(task);
                    System.Threading.Thread.Sleep(1000);
                }

                Console.WriteLine(String.Format("[T]Completed task[{0}:{1}]  Time:{2}",task.TemplateName, task.TemplateDetails,DateTime.Now));

                // This is checked after every task, whether it succeeded or failed. A queue's date
                // moves on when its last pending entry succeeds, and a queue with any failed entry
                // keeps its date for this run.
                if (AreAllTasksInQueueRun(task, pendingTasks, completedTasks))
                    {
                    // The next run date is one day after the server time read at the start,
                    // however long the run took.
                    taskScheduler.SetNextRunDateForTaskQueue(task, serverTime.AddDays(1));
                    }
            }
        }

        public static void RunHiddenTasks()
        {
            Console.WriteLine("[T]Running hidden tasks  Stack: " + Environment.StackTrace);

            // Hidden templates are run from their template records in priority order, without the
            // failure counting or queue date handling used for pending tasks.
            var scheduledTasks = HiddenTaskTemplateRecord.LoadAvailableTemplates(null);
            scheduledTasks.Sort((x, y) => x.Priority.CompareTo(y.Priority));

            foreach(var task in scheduledTasks)
            {
               
                HiddenTaskRunner taskRunner = new HiddenTaskRunner(task);
                taskRunner.ExecuteTheTask();
            }
        }

        private static void IncrementConsecutiveFails(SchedulerDisplayData task)
        {
            var taskRecord = new RecurringTaskRecord(task.TaskId);
            taskRecord.ConsecutiveFails += 1;

            // The third consecutive failure, and any after it, suspends the task and sets the
            // RTASK TASKAUTOSUSPEND option to 1. Counts of 1 and 2 only update the counter.
            if (taskRecord.ConsecutiveFails >= 3)
            {
                //Auto suspend the task
                taskRecord.TaskIsSuspended = true;
                OptionsRecord.SetOptionsValue("RTASK", "TASKAUTOSUSPEND", 1);
            }

            // Persists the counter and any suspension in a single update.
            taskRecord.Update();
        }

        static private void ClearConsectiveFails(SchedulerDisplayData task)
        {
            var taskRecord = new RecurringTaskRecord(task.TaskId);
            // Writes only when there is a count to reset, so a task that keeps succeeding causes
            // no update.
            if (taskRecord.ConsecutiveFails != 0)
            {
                taskRecord.ConsecutiveFails = 0;
                taskRecord.Update();
            }
        }

        private static bool AreAllTasksInQueueRun(SchedulerDisplayData justRunTask, List<SchedulerDisplayData> allTasks,
            List<SchedulerDisplayData> runTasks)
        {
            // Compares counts, not identities. For example, a queue with three pending entries is
            // finished once three of its entries are in the completed list, and repeated entries
            // for the same task count separately.
            var allTasksInQueue = allTasks.Where(guy => guy.QueueId == justRunTask.QueueId);
            var runTasksInQueue = runTasks.Where(dude => dude.QueueId == justRunTask.QueueId);
            return allTasksInQueue.Count() == runTasksInQueue.Count();
        }

        private bool SetNextRunDateForTaskQueue(SchedulerDisplayData task, DateTime asOfDate)
        {
            // Returns true once the broker call returns.
            _broker.SetNextRunDateForQueue(task.QueueId, asOfDate);
            return true;
        }

    }
}
