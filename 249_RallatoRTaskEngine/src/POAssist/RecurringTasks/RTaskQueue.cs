using System.Collections.Generic;
using Rallato.Common.RecurringTasks;
using Rallato.PORep.RecurringTask;

namespace Rallato.POAssist.RecurringTasks
{
    /// <summary>
    /// One queue of recurring tasks (an admin.rtaskqueue row) with the scheduled tasks it runs.
    /// </summary>
    public class RTaskQueue : IRTaskQueue
    {
        public RTaskQueue(RecurringTaskQueueRecord record)
        {
            Record = record;
        }

        public RecurringTaskQueueRecord Record { get; private set; }

        public List<IScheduledTaskData> Tasks { get; } = new List<IScheduledTaskData>();

        public string Description
        {
            get { return Record.Description; }
            set { Record.Description = value; }
        }

        public double DisplayIndex
        {
            get { return Record.DisplayIndex; }
            set { Record.DisplayIndex = value; }
        }

        public bool HasValidDBId => Record.QueueId != 0;

        public int QueueId => Record.QueueId;

        public IRecurrencePatternData PatternData
        {
            get { return Record.PatternData; }
            set { Record.PatternData = value; }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
