using System;
using System.Drawing;
using Rallato.Common.Misc;
using Rallato.Common.RecurringTasks;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.RecurringTask;

namespace Rallato.POAssist.RecurringTasks
{
    /// <summary>
    /// A scheduled task (an admin.rtask row) as the scheduler shows it: its template's title, icon and priority,
    /// its queue's name, and the status and time of the last log entry of its template.
    /// </summary>
    public class ScheduledTaskData : IScheduledTaskData
    {
        private readonly TaskTemplateRecord _template;
        private IRTaskQueue _queue;

        public ScheduledTaskData(RecurringTaskRecord record, IRTaskQueue queue, TaskTemplateRecord template)
        {
            Record = record;
            _queue = queue;
            _template = template;
        }

        public RecurringTaskRecord Record { get; private set; }

        public string Description
        {
            get { return Record.Description; }
            set { Record.Description = value; }
        }

        public Bitmap Glyph => _template?.IconImage;

        public bool IsSuspended
        {
            get { return Record.TaskIsSuspended; }
            set { Record.TaskIsSuspended = value; }
        }

        public string QueueName => _queue?.Description ?? string.Empty;

        public bool RunOnce
        {
            get { return Record.RunOnce; }
            set { Record.RunOnce = value; }
        }

        public int TaskId => Record.TaskId;

        public string TemplateGUID => Record.TemplateGUID;

        public string Title => _template?.Title ?? string.Empty;

        public int QueueId => Record.QueueId;

        public int Priority => _template?.Priority ?? 0;

        public byte[] TaskSettings
        {
            get { return Record.SettingsBytes; }
            set { Record.SettingsBytes = value; }
        }

        public short ConsecutiveFails
        {
            get { return Record.ConsecutiveFails; }
            set { Record.ConsecutiveFails = value; }
        }

        public ELogStatus LogStatus { get; private set; }

        public DateTime? LastRun { get; private set; }

        /// <summary>
        /// Moves the task to another queue and saves it (on the caller's transaction when one is given).
        /// </summary>
        public bool ChangeQueueId(int queueId, IConnection con)
        {
            Record.QueueId = queueId;
            return Record.Update(con);
        }

        internal void SetQueue(IRTaskQueue queue)
        {
            _queue = queue;
        }

        /// <summary>
        /// Reads the last log entry that a run of this task's template wrote (the runners log under its title).
        /// </summary>
        public void RefreshLog()
        {
            LogStatus = ELogStatus.None;
            LastRun = null;
            if (_template == null)
                return;
            using (Connection con = Manager.GetNewConnection())
            {
                var entries = con.ExecuteSQLQuerySelect<RTaskErrorLog>(RTaskErrorLog.LastEntryByLogName, new SPParamTuple("@name", _template.Title));
                if (entries.Count > 0)
                {
                    LogStatus = entries[0].Status;
                    LastRun = entries[0].CreateTimestamp;
                }
            }
        }
    }
}
