using System;
using System.Linq;
using System.Reflection;
using Rallato.Controls.Welvavel;
using Rallato.Persist.Common;
using Rallato.PORep.RecurringTask;
using Rallato.RTask.Engine.Forms;
using Rallato.RTask.Engine.Managers;
using Xunit;

namespace Rallato.RTask.Engine.Tests
{
    /// <summary>
    /// The recurring task window (needs a display: the tests run under Xvfb).
    /// </summary>
    public class RecurringTaskFormJobTests
    {
        [Fact]
        public void DroppingAScheduledTaskOnAnotherQueuesTaskMovesItThere()
        {
            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            TaskTemplateRecord template = TaskSchedulerJobTests.RegisterTemplate(name);
            RecurringTaskQueueRecord first = TaskSchedulerJobTests.DailyQueue(name + "a");
            RecurringTaskQueueRecord second = TaskSchedulerJobTests.DailyQueue(name + "b");
            var moved = new RecurringTaskRecord { TemplateGUID = template.GUID, QueueId = first.QueueId, Description = name + " moved" };
            var target = new RecurringTaskRecord { TemplateGUID = template.GUID, QueueId = second.QueueId, Description = name + " target" };
            try
            {
                Assert.True(moved.Insert());
                Assert.True(target.Insert());
                using (var form = new RecurringTaskForm())
                {
                    var broker = (RecurringTaskBroker)typeof(RecurringTaskForm).GetField("_broker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    var list = (WelvavelControl)typeof(RecurringTaskForm).GetField("_scheduledTaskWelvavel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    var tasks = broker.Queues.SelectMany(q => ((Rallato.POAssist.RecurringTasks.RTaskQueue)q).Tasks).ToList();
                    var source = tasks.Single(t => t.TaskId == moved.TaskId);
                    var onto = tasks.Single(t => t.TaskId == target.TaskId);

                    var args = new ModelDropEventArgs { DataObject = new OLVDataObject(list, new[] { source }), TargetModel = onto };
                    Invoke(form, "QueuesWelvavel_ModelCanDrop", args);
                    Assert.Equal(System.Windows.Forms.DragDropEffects.Move, args.Effect);
                    Invoke(form, "QueuesWelvavel_ModelDropped", args);
                }
                Assert.Equal(second.QueueId, new RecurringTaskRecord(moved.TaskId).QueueId);
            }
            finally
            {
                moved.Delete((IConnection)null);
                target.Delete((IConnection)null);
                first.Delete((IConnection)null);
                second.Delete((IConnection)null);
                template.Delete((IConnection)null);
            }
        }

        private static void Invoke(RecurringTaskForm form, string handler, ModelDropEventArgs args)
        {
            typeof(RecurringTaskForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, args });
        }
    }
}
