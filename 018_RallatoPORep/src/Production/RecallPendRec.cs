/*
 * Maps one row of the RecallPending table, keyed by recall id and patient id, with change tracking
 * in every property setter. Records compare by PatientId alone. GetPendingRecallsForPatientEx
 * depends on that ordering: it binary-searches a caller-supplied collection sorted by patient,
 * widens the hit to the whole run of equal ids with GetTopIndex and GetBottomIndex, and copies
 * that slice into a new collection. The copy then goes through
 * RemoveRecordsWithoutPositiveDueDates before it is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Persist = Rallato.Persist;

namespace Rallato.PORep.Production
{
    [Persist::TableMapping("RecallPending")]
    public class RecallPendRec : Persist::Persistent, IComparable<RecallPendRec>
    {
        #region Private Variables
        private short  _recallId;
        private int    _patientId;
        private int    _guarId;
        private int    _appointmentId;
        private DateTime _dueDate;
        private DateTime _priorWorkDate;
        #endregion

        public RecallPendRec() : base() { }

        public RecallPendRec(Persist::Core.Connection con, int patId, short recallId) : base()
        {
            // The key values go in as recallId first, then patId, which is the order the two
            // KeyColumn properties are declared in.
            Load<RecallPendRec>(new object[] { recallId, patId }, con);
        }

        #region Public Properties
        [Persist::ColumnMapping("RecallId"), Persist::KeyColumn]
        public short RecallId
        {
            get { return _recallId; }
            set
            {
                // A setter only marks the record when the value really changes, so assigning the
                // current value leaves Dirty and KeyValueChanged untouched. Key columns also raise
                // KeyValueChanged.
                if (_recallId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _recallId = value;
                }
            }
        }

        [Persist::ColumnMapping("PatId"), Persist::KeyColumn]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                if (_patientId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [Persist::ColumnMapping("GuarId")]
        public int GuarId
        {
            get { return _guarId; }
            set
            {
                if (_guarId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _guarId = value;
                }
            }
        }

        [Persist::ColumnMapping("apptid")]
        public int AppointmentId
        {
            get { return _appointmentId; }
            set
            {
                if (_appointmentId != value)
                {
                    Dirty = true;
                    _appointmentId = value;
                }
            }
        }

        [Persist::ColumnMapping("duedate")]
        public DateTime DueDate
        {
            get { return _dueDate; }
            set
            {
                if (_dueDate != value)
                {
                    Dirty = true;
                    _dueDate = value;
                }
            }
        }

        [Persist::ColumnMapping("priordate")]
        public DateTime PriorWorkDate
        {
            get { return _priorWorkDate; }
            set
            {
                if (_priorWorkDate != value)
                {
                    Dirty = true;
                    _priorWorkDate = value;
                }
            }
        }
 
        #endregion
        public static Persist::EntityCollection<RecallPendRec> GetPendingRecallsForPatientEx(Persist::EntityCollection<RecallPendRec> guesPatRecords, int patientId)
        {
            // A null input collection, or a patient with no records, gives this empty collection
            // back rather than null.
            Persist::EntityCollection<RecallPendRec> tmpCollection = Persist::EntityCollection<RecallPendRec>.EmptyCollection();
            int matchingStart = -1;
            RecallPendRec searchRecord = new RecallPendRec();
            int guarID = patientId; 

            if (guesPatRecords == null) { return tmpCollection; }

            // The template has only PatientId set, which is enough because CompareTo looks at
            // nothing else. The search therefore lands on any one of the records for that patient,
            // not necessarily the first.
            searchRecord.PatientId = guarID;

            matchingStart = guesPatRecords.BinarySearch(searchRecord);

            // A negative result, or one past the end, means no record for this patient, and the
            // collection stays empty.
            if (matchingStart >= 0 && matchingStart < guesPatRecords.Count)
            {
                // The hit is widened in both directions to the full run. Example: for patient ids
                // [3,5,5,5,7] with a hit at 2, GetTopIndex walks 2,1,0 and returns 1 at the 3;
                // GetBottomIndex walks 2,3,4 and returns 3 at the 7. Indexes 1..3 are then copied.
                int topIndex = GetTopIndex(guesPatRecords, guarID, matchingStart);
                int bottomIndex = GetBottomIndex(guesPatRecords, guarID, matchingStart);

                for (int x = topIndex; x <= bottomIndex; x++)
                {
                    tmpCollection.Add(guesPatRecords[x]);
                }
            }

            // Filtering works on the copied slice, so entries removed here are taken out of
            // tmpCollection only, not out of guesPatRecords.
            RemoveRecordsWithoutPositiveDueDates(tmpCollection);

            return tmpCollection;
        }

        private static void RemoveRecordsWithoutPositiveDueDates(Persist::EntityCollection<RecallPendRec> tmpCollection)
        {
            foreach (RecallPendRec record in tmpCollection)
            {
                if (record._dueDate.DayOfYear <= 0)
                {
                    tmpCollection.Remove(record);
                }
            }
        }

        private static int GetTopIndex(Persist::EntityCollection<RecallPendRec> records, 
            int guarId, 
            int startIndex)
        {
            for (int x = startIndex; x>=0; x--)
            {
                if (records[x].PatientId != guarId)
                {
                    // The first index above a different patient id is the top of the run. If the
                    // loop reaches index 0 without a mismatch, the run starts at 0.
                    return x + 1;
                }
            }
            return 0;
        }

        private static int GetBottomIndex(Persist::EntityCollection<RecallPendRec> records, 
            int guarId, 
            int startIndex)
        {
            for (int x = startIndex; x < records.Count; x++)
            {
                if (records[x].PatientId != guarId)
                {
                    return x - 1;
                }
            }
            // No mismatch before the end means the run reaches the last element.
            return (records.Count-1);
        }

        #region IComparable<RecallPendRec> Members
        /// <summary>
        /// This is an explicit interface implementation, so it is reached only through
        /// IComparable&lt;RecallPendRec&gt;, as sorting and binary search use it. Two records for
        /// the same patient compare equal whatever their RecallId, and that equality is what lets
        /// the run-widening helpers find neighbours.
        /// </summary>
        int System.IComparable<RecallPendRec>.CompareTo(RecallPendRec other)
        {
            int retVal = 0;

            if (this.PatientId > other.PatientId)
                retVal = 1;
            else if (this.PatientId < other.PatientId)
                retVal = -1;
            else
                 retVal = 0;

            return retVal;
        }

        #endregion
    }
}
