/*
 * Maps rows of the RecallPending table onto objects through the Persistent base class, whose Load
 * and LoadByFilter calls are driven by the filter attributes and the named constants below.
 * Setters mark the record Dirty only when a value changes, and the two key columns also set
 * KeyValueChanged. RecallType, ApptDate and ProviderId are display values that load related
 * RecallTypeRecord or ApptRecord rows on demand, and RecallType and ProviderId cache what they
 * load. GetPendingRecallsForPatientEx can pick one patient's rows out of a collection already
 * sorted by patient ID, using BinarySearch together with GetTopIndex and GetBottomIndex.
 */
using System;
using System.Collections.Generic;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;


namespace Rallato.PORep
{
    /// <summary>
    /// Each filter name is one of the constants below. LOAD_BY_PATIENTID and
    /// SEL_FILL_APPOINTMENT_LIST select on the same PatId condition, and the date range is
    /// inclusive at both ends.
    /// </summary>
    [DefineFilter(LOAD_BY_PATIENTID, whereClause:"PatId = ?", parameterList:"@PatId")]
    [DefineFilter(LOAD_BY_RECALLID_PATIENTID, whereClause:"RecallId = ? AND PatId = ?", parameterList:new string [] { "@RecallId", "@PatId"})]
    [DefineFilter(SEL_FILL_APPOINTMENT_LIST, whereClause:"PatId = ?", parameterList:"@patId")]
    [DefineFilter(LOAD_BY_DATE_RANGE, whereClause:"Duedate >= ? AND Duedate <= ?", parameterList:new string [] {"@fromDate", "@toDate"})]
    [TableMapping("RecallPending")]
    public class RecallPendingRecord : Persistent, IMetaDataCollection, System.IComparable<RecallPendingRecord>
    {
        #region Natural Keys
        internal const string LOAD_BY_PATIENTID = "LoadByPatientId";
        internal const string LOAD_BY_RECALLID_PATIENTID = "LoadByRecallIdAndPatientId";
        internal const string SEL_FILL_APPOINTMENT_LIST = "FillAppointmentList";
        internal const string LOAD_BY_DATE_RANGE = "LoadByDueDate";
        #endregion
        #region PersistentRecords

        private Int16 _recallId;

        private Int32 _patientId;

        private Int32 _guarantorId;

        private Int32 _appointmentId;

        private System.DateTime _createDate;

        private System.DateTime _dueDate;

        private System.DateTime _priorWorkDate;

        private Int16 _provType;

        private string _providerId;

        private Int16 _appointmentTime;

        private Int16 _status;
        // Cache for the RecallType display text, not a mapped column; null means it has not been
        // loaded yet.
        private string _recallType = null;
        // Cache behind the ProviderId display property, filled from the appointment record or by
        // the setter; it is not mapped and never marks the record dirty.
        private string _apptproviderId = null;
        // Selects the CompareTo key: patient ID when true, due date when false. CompareTo reads
        // only this instance's flag, not the other record's, so set it on the list's records
        // before sorting.
        public bool _sortByPatId;

    #endregion

    #region Constructors

        // Loads nothing, so every field keeps its default; GetPendingRecallsForPatientEx uses such
        // an instance as a search probe.
        public RecallPendingRecord()
        {// used by sorting

        }
        
        // Loads the row whose composite key is (recallId, patientId), passing no connection.
        public RecallPendingRecord(Int16 recallId, Int32 patientId)
        {
            this.Load(new object[] { recallId, patientId });
        }

        public RecallPendingRecord(IConnection con, Int16 recallId, Int32 patientId)
        {
            this.Load(new object[] { recallId, patientId }, con);
        }
    #endregion

    #region Properties
        [KeyColumn(),
        ColumnMapping("RecallId")]
        public Int16 RecallId
        {
            get { return _recallId; }
            set
            {
                // Assigning the same value is a no-op. A real change sets both Dirty and
                // KeyValueChanged because RecallId is part of the key.
                if (_recallId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _recallId = value;
                }
            }
        }
    
        [KeyColumn(),
        ColumnMapping("PatId")]
        public Int32 PatientId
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
    
        // Non-key columns only set Dirty on change, unlike RecallId and PatientId.
        [ColumnMapping("guarid")]
        public Int32 GuarantorId
        {
            get { return _guarantorId; }
            set
            {
                if (_guarantorId != value)
                {
                    Dirty = true;
                    _guarantorId = value;
                }
            }
        }
    
        [ColumnMapping("apptid")]
        public Int32 AppointmentId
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
    
        [ColumnMapping("setdate")]
        public System.DateTime CreateDate
        {
            get { return _createDate; }
            set
            {
                if (_createDate != value)
                {
                    Dirty = true;
                    _createDate = value;
                }
            }
        }
    
        [ColumnMapping("duedate")]
        public System.DateTime DueDate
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
    
        [ColumnMapping("priordate")]
        public System.DateTime PriorWorkDate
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
    
        [ColumnMapping("provtype")]
        public Int16 ProvType
        {
            get { return _provType; }
            set
            {
                if (_provType != value)
                {
                    Dirty = true;
                    _provType = value;
                }
            }
        }
        /// <summary>
        /// whether appt id is not 0 then return provider id assosiated with appointment (display)
        /// </summary>
        public string ProviderId
        {
          // With a positive appointment ID and nothing cached, reads the ApptRecord and caches its
          // provider ID. A null provider ID leaves the cache null, so the next read queries again.
          // Without an appointment, the cached or set value is returned, possibly null.
          get {
                if (_appointmentId > 0)
                {
                    if (_apptproviderId == null)
                    {
                        ApptRecord Apprec = new ApptRecord(_appointmentId);
                        if (Apprec.ProviderId != null)
                            _apptproviderId = Apprec.ProviderId;
                    }

                    return _apptproviderId;
                }
                else
                    return _apptproviderId;
          }
          // Null is ignored, so the cached value cannot be cleared through this setter.
          set 
            { 
                if(value != null)
                    _apptproviderId = value;
            }
        }
        // The stored provid column, kept separate from the appointment-based ProviderId shown in
        // the grid.
        [ColumnMapping("provid")]
        public string RecPendingProviderId
        {
            get { return _providerId; }
            set
            {
                if (_providerId != value)
                {
                    Dirty = true;
                    _providerId = value;
                }
            }
        }
    
        [ColumnMapping("ApptTime")]
        public Int16 AppointmentTime
        {
            get { return _appointmentTime; }
            set
            {
                if (_appointmentTime != value)
                {
                    Dirty = true;
                    _appointmentTime = value;
                }
            }
        }
    
        [ColumnMapping("status")]
        public Int16 Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    Dirty = true;
                    _status = value;
                }
            }
        }
    
    #endregion
        /// <summary>
        /// this will query the recall types for the selected record. 
        /// Its a public method so that it can be used in the XML templates to display the record data
        /// </summary>
        public string RecallType
        {
            get
            {
                // A string.Empty miss from LoadRecallType is cached, but a null Name leads to
                // another query on the next read.
                if (_recallType == null)
                {
                    _recallType = LoadRecallType(_recallId, _patientId);
                }
                return _recallType;
            }
        }

        public string ApptDate
        {
          get {
                string showtime = null;
                // Builds display text with no caching, so each read loads the appointment again.
                // The result is a marker for a zero ID, a marker for a missing date
                // (DateTime.MinValue), or the date joined with the appointment time's hours and
                // minutes.
                if (AppointmentId == 0)
                {
                    showtime = "[No Appointment]";
                }
                else
                {
                    ApptRecord record = new ApptRecord(AppointmentId);
                    if (record.Date != DateTime.MinValue)
                    {
                        // Seconds are dropped; only the hours and minutes of record.Time are
                        // carried over, and the result uses the current culture's short date and
                        // time patterns.
                        DateTime apptDateTime = new DateTime(record.Date.Year, record.Date.Month, record.Date.Day,
                          record.Time.Hours, record.Time.Minutes, 0);
                        showtime = apptDateTime.ToShortDateString() + ", " + apptDateTime.ToShortTimeString();
                    }
                    else
                        showtime = "<Unscheduled Appt>";
                }

                return showtime;
              }
        }

        /// <summary>
        /// Loads the name of the recall, if no patId, default to line item with patid(0) else bring up default setting.
        /// </summary>
        /// <param name="recallId">Row ID</param>
        /// <param name="patientId">Pat ID</param>
        public string LoadRecallType(Int16 recallId, Int32 patientId)
        {
            // A record whose PatId is non-zero counts as a patient-specific type, and its name is
            // returned. Otherwise, for a non-zero patientId, the name of the default row with
            // patient ID 0 is returned. With patientId 0 and a loaded PatId of 0, neither branch
            // returns a name and the result is string.Empty.
            RecallTypeRecord recallTypeRecord = new RecallTypeRecord(recallId, patientId);
            if ((recallTypeRecord != null) && (recallTypeRecord.PatId != 0))
            {
                return recallTypeRecord.Name;
            }
            else if (patientId != 0)
            {
                RecallTypeRecord recallTypeRecord2 = new RecallTypeRecord(recallId, 0);
                if (recallTypeRecord2 != null)
                {
                    return recallTypeRecord2.Name;
                }
            }
            return string.Empty;
        }

        public string LoadAppointmentTime( Int32 apptId)
        {
            // Copies the appointment's provider into _providerId directly, which skips the setter,
            // so Dirty is not set. Returns SortableTime as text for an existing appointment;
            // otherwise it returns a zero TimeSpan, which formats as 00:00:00.
            ApptRecord apptRecord = new ApptRecord(apptId);
            if (apptRecord.AppointmentId > 0)
            {
                _providerId = apptRecord.ProviderId;
                return apptRecord.SortableTime.ToString();
            }
            else
            {
                TimeSpan timeSpan = new TimeSpan();
                return timeSpan.ToString();
            }

        }
        // Uses the same PatId condition as LOAD_BY_PATIENTID but on the supplied connection, with
        // no due-date pass afterwards.
        public static EntityCollection<RecallPendingRecord> GetFillAppointmentList(Connection con, int patientId)
        {
            EntityCollection<RecallPendingRecord> itemCollection =
                EntityCollection<RecallPendingRecord>.LoadByFilter(con,
                   SEL_FILL_APPOINTMENT_LIST, patientId);
            return itemCollection;
        }

        // Both bounds are inclusive in the filter's where clause.
        public static EntityCollection<RecallPendingRecord> GetLoadByDueDate(Connection con, DateTime begingingRange,DateTime endingRange)
        {
            EntityCollection<RecallPendingRecord> itemCollection =
                EntityCollection<RecallPendingRecord>.LoadByFilter(con,
                    LOAD_BY_DATE_RANGE, begingingRange, endingRange);
            return itemCollection;
        }

        // Loads through LoadByFilter without an explicit connection, then removes records based on
        // the due date's DayOfYear.
        public static EntityCollection<RecallPendingRecord> GetPendingRecallsForPatient(int patientId)
        {
            EntityCollection<RecallPendingRecord> recallList =
               EntityCollection<RecallPendingRecord>.LoadByFilter(
                  LOAD_BY_PATIENTID, patientId);

            foreach (RecallPendingRecord outer in recallList)
            {
                if (outer._dueDate.DayOfYear <= 0)
                {
                    recallList.Remove(outer);
                }
            }

            return recallList;
        }

        // Connection overload that returns the filter result as loaded, without the DayOfYear pass
        // of the other overload.
        public static EntityCollection<RecallPendingRecord> GetPendingRecallsForPatient(IConnection connection, int patientId)
        {
            EntityCollection<RecallPendingRecord> recallList = EntityCollection<RecallPendingRecord>.LoadByFilter(connection,
                  LOAD_BY_PATIENTID, patientId);
            return recallList;
        }

        // Narrows to one recall type for the patient on the given connection, then applies the
        // same DayOfYear pass.
        public static EntityCollection<RecallPendingRecord> GetPendingRecallsForRecallIdAndPatient(IConnection con, Int16 recallId, int patientId)
        {
            EntityCollection<RecallPendingRecord> recallList =
               EntityCollection<RecallPendingRecord>.LoadByFilter(con,
                  LOAD_BY_RECALLID_PATIENTID, recallId, patientId);
            foreach (RecallPendingRecord outer in recallList)
            {
                if (outer._dueDate.DayOfYear <= 0)
                {
                    recallList.Remove(outer);
                }
            }
            return recallList;
        }
        /// <summary>
        /// If you pass in null for the collection, then this will make a database call 
        /// </summary>
        public static EntityCollection<RecallPendingRecord> GetPendingRecallsForPatientEx(EntityCollection<RecallPendingRecord> guesPatRecords, int patientId)
        {
            // Starts empty, so a collection with no matching patient yields an empty result rather
            // than null.
            EntityCollection<RecallPendingRecord> items = EntityCollection<RecallPendingRecord>.EmptyCollection();
            RecallPendingRecord record = new RecallPendingRecord();
            int targetValue = patientId;

            if (guesPatRecords != null)
            {
                // Only PatientId is set on the probe. guesPatRecords must be ordered by patient
                // ID, and a negative index means no match.
                record.PatientId = targetValue;
                int index = guesPatRecords.BinarySearch(record);
                //The problem with the BinarySearch is that it can return multiple elements that match the target value or could return an index to an item not exactly matching the target 
                if ((index >= 0) && (index < guesPatRecords.Count))
                {
                    // BinarySearch can land anywhere inside a run of equal patient IDs, so the run
                    // is widened both ways. For IDs [3, 5, 5, 5, 8] with a hit at index 2,
                    // GetTopIndex stops at index 0 and returns 1, GetBottomIndex stops at index 4
                    // and returns 3, and items 1 to 3 are copied.
                    int topIndex = GetTopIndex(guesPatRecords, targetValue, index);
                    int bottomIndex = GetBottomIndex(guesPatRecords, targetValue, index);
                    for (int i = topIndex; i <= bottomIndex; i++)
                    {
                        items.Add(guesPatRecords[i]);
                    }
                }
                
            }
            else
            {
                items = EntityCollection<RecallPendingRecord>.LoadByFilter(LOAD_BY_PATIENTID, patientId);
            }
            // Applies the DayOfYear rule to both sources, the searched collection and the database
            // load.
            items.RemoveAll(item => item._dueDate.DayOfYear <= 0);
            
            return items;
        }
        // Walks back from startIndex to the first entry of the patId run; returns 0 when the run
        // reaches the start of the list.
        private static int GetTopIndex(EntityCollection<RecallPendingRecord> records, int patId, int startIndex)
        {
            for (int i = startIndex; i >= 0 ; i--)
            {
                if (records[i].PatientId != patId)
                {
                    return i + 1;
                }
            }
            return 0;
        }
        // Walks forward from startIndex to the last entry of the patId run; returns Count - 1 when
        // the run reaches the end.
        private static int GetBottomIndex(EntityCollection<RecallPendingRecord> records, int patId, int startIndex)
        {
            for (int i = startIndex; i < records.Count ; i++)
            {
                if (records[i].PatientId != patId)
                {
                    return i - 1;
                }
            }
            return (records.Count - 1);
        }
        // Grid metadata is supplied only for the RallatoUtlraGrid type. Any other type gets null.
        public object QueryMetaData(EMetaDataType type)
        {
            DUGMetaData retVal = null;
            if (type == EMetaDataType.RallatoUtlraGrid)
            {
                retVal = new DUGMetaData();
                // Columns bind by property name. ApptDate sits in column group 1 on band row 1,
                // spans two column groups and is centred, while the other three stay in group 0 on
                // band row 0.
                retVal.Add( new DUGMetaDataElement( "RecallType", "Continuing Care", columnHidden: EDefaultColumnState.Undefined, intColumnOrder: 0, intWidth: 100, intColumnGroup: 0, intBandRow: 0));
                retVal.Add( new DUGMetaDataElement( "DueDate", "Due Date", columnHidden: EDefaultColumnState.Undefined, intColumnOrder: 1, intWidth: 80, intColumnGroup: 0, intBandRow: 0));
                retVal.Add(new DUGMetaDataElement("ApptDate", "Appointment", columnHidden: EDefaultColumnState.Undefined, intColumnOrder: 140, intWidth:1, intColumnGroup: 1, intBandRow: 1, columnGroupSpan: 2, HorizontalAlignement: EColumnHAlign.Center));
                retVal.Add( new DUGMetaDataElement( "ProviderId", "Prov", columnHidden: EDefaultColumnState.Undefined, intColumnOrder: 3 , intWidth: 40, intColumnGroup: 0, intBandRow: 0));
            }

            return retVal;
        }

        int IComparable<RecallPendingRecord>.CompareTo(RecallPendingRecord other)
        {
            // Orders by due date unless this instance's _sortByPatId is set, in which case it
            // orders by patient ID; equal keys return 0. A null other throws
            // NullReferenceException on either path.
            int result = 0;
            if (!_sortByPatId)
            {
                if (this.DueDate > other.DueDate)
                    result = 1;
                else if (this.DueDate < other.DueDate)
                    result = -1;
                else
                    result = 0;
            }
            else
            {
                if (this.PatientId > other.PatientId)
                    result = 1;
                else if (this.PatientId < other.PatientId)
                    result = -1;
                else
                    result = 0;
            }
            return result;
        }

        public bool ReadRecallType(IConnection con, out RecallTypeRecord recTypeRecord, Int16 recallId, Int32 patientId)
        {
            // Tries the patient's own row first; success is judged by a non-zero RecallId on the
            // loaded record.
            bool retVal = false;
            recTypeRecord = new RecallTypeRecord(recallId, patientId, con);
            if (recTypeRecord.RecallId != 0)
                retVal = true;
            if (patientId != 0 && !retVal)
            {
                // Falls back to the default row with patient ID 0 and stamps the caller's
                // patientId on it, which marks the copy Dirty and KeyValueChanged through the
                // PatId setter. E.g. patient 42 with no own row, but a default for the recall,
                // returns true with PatId 42.
                recTypeRecord = new RecallTypeRecord(recallId, 0, con);
                recTypeRecord.PatId = patientId;
            }
            if (recTypeRecord.RecallId != 0)
                retVal = true;
            return retVal;
        }
    }
}
