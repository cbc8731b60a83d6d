using System;
using System.Linq;
using System.Text;
using Rallato.Common.PartnerComponents;
using Rallato.Common.RecurringTasks;
using Rallato.Persist.Common;
using Rallato.Common.Misc;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Rallato.PORep.RecurringTask;
using Rallato.RTask.Engine;
using Xunit;

namespace Rallato.RTask.Engine.Tests
{
    /// <summary>
    /// The scheduler's jobs against the practice database stand-in: each test registers a template of
    /// its own, with a daily queue and a task in it, and removes them again.
    /// </summary>
    public class TaskSchedulerJobTests
    {
        internal static TaskTemplateRecord RegisterTemplate(string name)
        {
            var template = new TaskTemplateRecord
            {
                GUID = Guid.NewGuid().ToString(),
                MachineName = "~GLOBAL~",
                AssemblyName = "Rallato.RTask.Engine.dll",
                AssemblyDirectory = AppDomain.CurrentDomain.BaseDirectory,
                ClassName = "Rallato.RTask.Engine.HiddenTasks.HeatlhHistoryCleanRunner",
                ComponentType = EPartnerComponentType.BackgroundTask,
                Title = name,
                Additionalinfo = Encoding.ASCII.GetBytes("<TaskXLMData><Description>" + name + " template</Description><Category>Test</Category><Version>1</Version><Priority>50</Priority></TaskXLMData>")
            };
            Assert.True(template.Insert((IConnection)null));
            return template;
        }

        internal static RecurringTaskQueueRecord DailyQueue(string name)
        {
            var queue = new RecurringTaskQueueRecord { Description = name };
            queue.PatternData = new RecurringTaskQueueRecord.RecurrancePatternData { RecurrencePattern = ERecurrancePattern.DailyNDays, OccursEveryNItterations = 1 };
            Assert.True(queue.Insert());
            return RecurringTaskQueueRecord.LoadByDescription(name).Single();
        }

        [Fact]
        public void PendingTaskIsListedForTodayAndItsRunStopsAtTheSignatureCheck()
        {
            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            TaskTemplateRecord template = RegisterTemplate(name);
            RecurringTaskQueueRecord queue = DailyQueue(name);
            var task = new RecurringTaskRecord { TemplateGUID = template.GUID, QueueId = queue.QueueId, Description = name + " task" };
            try
            {
                Assert.True(task.Insert());
                DateTime today = ServerTime.GetServerTime(null).Date;

                SchedulerDisplayData listed = new TaskScheduler().GetTasksForDay(today).Single(t => t.QueueId == queue.QueueId);
                Assert.Equal(name + " template", listed.TemplateName);
                Assert.Equal(name + " task", listed.TemplateDetails);
                Assert.Equal(50, listed.Priority);

                // The template's assembly must pass the signature check before it is loaded: here it is
                // refused, so no task manager is made: the run fails, is logged with its error and counts one
                // consecutive failure.
                TaskScheduler.RunPendingTasks();
                Assert.Equal(1, new RecurringTaskRecord(task.TaskId).ConsecutiveFails);
                using (var con = Rallato.Persist.Core.Manager.GetNewConnection())
                {
                    var log = con.ExecuteSQLQuerySelect<RTaskErrorLog>(RTaskErrorLog.LastEntryByLogName, new SPParamTuple("@name", name)).Single();
                    Assert.Equal(ELogStatus.Fail_WithErrorMessages, log.Status);
                }
            }
            finally
            {
                task.Delete((IConnection)null);
                queue.Delete((IConnection)null);
                template.Delete((IConnection)null);
            }
        }
    

        [Fact]
        public void ScheduledPurgeTaskRunsThroughTheEngineAndLogsItsRun()
        {
            // From just behind the signature check: the task's manager is 100's appointment purge, handed
            // to the engine's runner as RTaskBroker.RunTaskNow does once the template's assembly is loaded.
            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var manager = new Rallato.ApptBook.API.PurgeAppointmentManager();
            Assert.True(manager.GetMonthEndRunSettingsString(DateTime.Today.AddYears(-200), out byte[] settings, out string line));
            TaskTemplateRecord template = RegisterTemplate(name);
            RecurringTaskQueueRecord queue = DailyQueue(name);
            var task = new RecurringTaskRecord { TemplateGUID = template.GUID, QueueId = queue.QueueId, Description = line, SettingsBytes = settings };
            try
            {
                Assert.True(task.Insert());
                var data = new Rallato.POAssist.RecurringTasks.ScheduledTaskData(new RecurringTaskRecord(task.TaskId), new Rallato.POAssist.RecurringTasks.RTaskQueue(queue), template);
                Assert.True(new DirectTaskRunner(data, name, manager, true).RunTask());
                using (var con = Manager.GetNewConnection())
                {
                    var log = con.ExecuteSQLQuerySelect<RTaskErrorLog>(RTaskErrorLog.LastEntryByLogName, new SPParamTuple("@name", name)).Single();
                    // The run's log (the task's description, then the purge's own lines) goes with it.
                    Assert.Equal(ELogStatus.Success_With_Warnings, log.Status);
                    Assert.Contains(log.GetLogDetails(), d => d.Details == "Purge Successful");
                }
            }
            finally
            {
                task.Delete((IConnection)null);
                queue.Delete((IConnection)null);
                template.Delete((IConnection)null);
            }
        }
    }
}
