/*
 * Maps one task row that belongs to a queue through QueueId. Each task carries a template
 * identifier, suspended and run-once flags, a consecutive-failure count and an opaque settings
 * byte array. InsertRecurringTaskRecord creates a task on a given connection and reports any
 * failure as false. LoadForQueue lists a queue's tasks, and
 * RecurringTaskQueueRecord.ValidateForDelete uses it to block deleting a queue that still has
 * tasks.
 */
using System;
using Rallato.Persist;
using Rallato.Common.RecurringTasks;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.RecurringTask
{
    [TableMapping("rtask")]
    [DefineFilter("BYQUEUEID", "queueid = ?", "@queueid")]
    public class RecurringTaskRecord : Persistent
    {

        private const string BY_QUEUEID = "BYQUEUEID";

        private Int32 _taskid;
        private string _templateguid;
        private Int32 _queueId ;
        private Boolean _taskissuspended;
        private Boolean _runonce;
        private Int16 _consecutiveFails ;
        private string _description;
        private byte[] _settingsstring;

        public RecurringTaskRecord()
        {

        }

        public RecurringTaskRecord(Int32 taskid)
        {
            this.Load<RecurringTaskRecord>(taskid);
        }
        
        /// <summary>
        /// A change sets KeyValueChanged as well as Dirty, which separates a key change from an
        /// ordinary field edit.
        /// </summary>
        [ColumnMapping("Taskid")]
        [AutoNumber]
        public Int32 TaskId { get { return _taskid; } set { if (_taskid != value) { KeyValueChanged = true; Dirty = true; _taskid = value;} } }
        
        [ColumnMapping("Templateguid")]
        public String TemplateGUID
        {
            get
            {
                return _templateguid;
            }

            set
            {
                if (_templateguid != value)
                {
                    Dirty = true;
                    _templateguid = value;
                }
            }
        }

        [ColumnMapping("QueueId")]
        public Int32 QueueId
        {
            get
            {
                return _queueId;
            }

            set
            {
                if (_queueId != value)
                {
                    Dirty = true;
                    _queueId = value;
                }
            }
        }

        [ColumnMapping("Taskissuspended")]
        public Boolean TaskIsSuspended
        {
            get
            {
                return _taskissuspended;
            }

            set
            {
                if (_taskissuspended != value)
                {
                    Dirty = true;
                    _taskissuspended = value;
                }
            }
        }

        [ColumnMapping("Runonce")]
        public Boolean RunOnce
        {
            get
            {
                return _runonce;
            }

            set
            {
                if (_runonce != value)
                {
                    Dirty = true;
                    _runonce = value;
                }
            }
        }

        [ColumnMapping("Description")]
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
            }
        }

        [ColumnMapping("ConsecutiveFails")]
        public Int16 ConsecutiveFails
        {
            get
            {
                return _consecutiveFails;
            }

            set
            {
                if (_consecutiveFails != value)
                {
                    Dirty = true;
                    _consecutiveFails = value;
                }
            }
        }

        [ColumnMapping("Settingsstring")]
        public byte[] SettingsBytes
        {
            get
            {
                return _settingsstring;
            }

            set
            {
                // Compares array references, not contents. A different array with equal bytes
                // still sets Dirty, while editing the stored array in place does not.
                if (_settingsstring != value)
                {
                    Dirty = true;
                    _settingsstring = value;
                }
            }
        }

        /// <summary>
        /// New tasks start suspended and not run-once, with ConsecutiveFails left at its default of
        /// zero. It returns Insert's own result, and any exception is written to the console and
        /// returns false.
        /// </summary>
        public static Boolean InsertRecurringTaskRecord(Connection con, Int32 queueId, byte[] settingsData, String description, String taskTemplateGUID)
        {
            Boolean retVal = false;
            try
            {
                RecurringTaskRecord rtaskRecord = new RecurringTaskRecord();
                rtaskRecord.QueueId = queueId;
                rtaskRecord.RunOnce = false;
                rtaskRecord.SettingsBytes = settingsData;
                rtaskRecord.Description = description;
                rtaskRecord.TaskIsSuspended = true;
                rtaskRecord.TemplateGUID = taskTemplateGUID;
                retVal = rtaskRecord.Insert(con);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to Create Task Record");
                Console.WriteLine(ex.Message);
                retVal = false;
            }
            return retVal;
        }

        public static EntityCollection<RecurringTaskRecord> LoadForQueue(Int32 queueId)
        {
            return LoadForQueue(queueId, null);
        }

        /// <summary>
        /// Returns every task whose queueid equals the argument, suspended or not. An empty
        /// collection means the queue has no tasks, which is what allows the queue to be deleted.
        /// </summary>
        public static EntityCollection<RecurringTaskRecord> LoadForQueue(Int32 queueId, IConnection con)
        {
            return EntityCollection<RecurringTaskRecord>.LoadByFilter(con, BY_QUEUEID, queueId);
            
        }
    }
}
