/*
 * Wraps a RecallPendingRecord with an id, a patient and a settable due date. Type is held on this
 * object only: it is set by the two-argument constructor and is null otherwise.
 */
using System;
using Rallato.POAssist.Repository;
using Rallato.PORep;

namespace Pelnero.Family.Models
{
    public class RecallPending : PersistentWrapperBase<RecallPendingRecord>
    {
        public RecallPending(RecallPendingRecord record)
        {
            Record = record;
        }

        public RecallPending(RecallPendingRecord record, string type):this(record)
        {
            Type = type;
        }

        public int Id => Record.RecallId;

        public int PatientId => Record.PatientId;

        public string Type { get; private set; }

        public DateTime DueDate
        {
            get { return Record.DueDate; }
            set { Record.DueDate = value; }
        }
    }
}
