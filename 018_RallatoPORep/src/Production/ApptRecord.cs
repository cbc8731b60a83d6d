/*
 * Maps one appointment row of the Appt table to an object through the Rallato.Persist attribute
 * layer. Column attributes bind each property to a column, and the filter attributes on the class
 * define the named WHERE clauses that the static Select methods run through
 * EntityCollection.LoadByFilter. Each mapped setter marks the record Dirty only when the value
 * actually changes. A nested note record is loaded lazily by ApptNote and is removed by the Delete
 * override. Lab case status comes from a native library and is turned into display text, and
 * appointments sort by date and then by time of day.
 */
using System;
using System.Text;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Common.Appointment;

using System.Runtime.InteropServices;

namespace Rallato.PORep.Production
{
    /// <summary>
    /// Each filter pairs a name with SQL whose ? placeholders are filled in order from the
    /// arguments given to LoadByFilter. Where a parameter name repeats, as in BetweenDates, the
    /// values still bind in order: first the lower bound, then the upper. The Status filters match
    /// fixed codes: BrokenApptByPatientId and BetweenBrokenDates take only 100, BetweenWCallDates
    /// only 101, and WCallOrBrokenApptByPatientId both.
    /// </summary>
    [TableMappingAttribute("Appt")]
    [DefineFilterAttribute("GreaterThanDate",
        "apptdate >= ?",
        "@apptdate")]
    [DefineFilterAttribute("BetweenDates",
                            "apptdate >= ? AND apptdate <= ? ",
                            new string[] { "@apptdate", "@apptdate" })]
    [DefineFilterAttribute("GreaterThanDateByPatId",
                "ApptDate >= ? AND PatId = ?",
                new string[] { "@ApptDate", "@PatId" })]
    [DefineFilterAttribute("WCallOrBrokenApptByPatientId",
        "Status >= 100 AND Status <= 101 AND PatId = ?",
        "@PatId")]
    [DefineFilterAttribute("FlagGreaterThanDate",
                    "ApptDate >= ? AND Apptflag = ?",
                    new string[] { "@ApptDate", "@Apptflag" })]
    [DefineFilterAttribute("BrokenApptByPatientId",
                    "Status = 100 AND PatId = ?",
                    "@PatId")]
    [DefineFilterAttribute("BetweenBrokenDates",
                    "status = 100 AND brokendate >= ? AND brokendate <= ?",
                    new string[] { "@brokendate", "@brokendate" })]
    [DefineFilterAttribute("BetweenWCallDates",
                    "Status = 101 AND BrokenDate >= ? AND BrokenDate <= ?",
                    new string[] { "@BrokenDate", "@BrokenDate" })]
    public class ApptRecord : Persistent, IComparable<ApptRecord>
    {
        // Filter names used by the Select methods; each must match a DefineFilterAttribute name
        // exactly. Three Select methods pass their filter name as a literal string instead, so
        // renaming a filter means updating those literals too.
        const string SELBY_GTE_DATE = "GreaterThanDate";
        const string SELBY_DATERANGE = "BetweenDates";
        const string SELBY_BROKEN_DATERANGE = "BetweenBrokenDates";
        const string SELBY_GTD_PATID = "GreaterThanDateByPatId";
        const string SELBY_BROKENAPPT_PATID = "BrokenApptByPatientId";

        int _appointmentId;
        DateTime _date;
        short _rscType;
        short _rscType2;
        string _operatoryId;
        string _providerId;
        string _patientName;
        int _patientId;
        string _phone;
        string _appointReason;
        short _appointLen;
        decimal _amount;
        DateTime _brokenDate;
        // Hour and minute are stored as separate byte columns, and the Time property combines
        // them.
        byte _timeHr;
        byte _timeMin;
        byte _apptflag;
        bool _labCaseAppt;
        short _class;
        short _timeBlock;
        short _status;
        short _apptType;

        short m_refByType;
        int m_referralId;

        // Name of the native library that GetApptLabCaseStatus is imported from. P/Invoke resolves
        // it when the import is first called, not when the class loads.
        internal const string LCDMDLL = "LCMdll.dll";

        // Writes ANSI text into the caller's buffer and returns a numeric code, which
        // LabCaseStatus maps to display text.
        [DllImport(LCDMDLL, CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi, EntryPoint = "GetApptLabCaseStatus")]
        static extern int GetApptLabCaseStatus(int ApptId,
            [MarshalAs(UnmanagedType.LPStr)]StringBuilder szStatusText);

        #region private sub-class

        // Note row stored in FullNotes and keyed by NoteID; NoteType is supplied as a constant
        // column parameter, not as a property.
        [TableMapping("FullNotes"), ConstantColumnParameter("NoteType", (byte)2)] //type 2 = appt notes
        public class AppointmentNoteRecord : Persistent
        {
            int _noteID;
            string _text;

            public AppointmentNoteRecord()
            {
            }

            /// <summary>
            /// Loads the note whose key equals the given id. ApptRecord passes its own appointment
            /// id here, so an appointment's note is looked up with the appointment id as the
            /// NoteID.
            /// </summary>
            public AppointmentNoteRecord(int noteID)
            {
                Load<AppointmentNoteRecord>(noteID);
            }

            [ColumnMapping("NoteID"), KeyColumn]
            public int NoteId
            {
                get { return this._noteID; }
                set
                {
                    // A key change sets KeyValueChanged as well as Dirty, unlike the plain column
                    // setters.
                    if (this._noteID != value)
                    {
                        KeyValueChanged = true;
                        this.Dirty = true;
                        this._noteID = value;
                    }
                }
            }

            [ColumnMapping("NoteText")]
            public string Text
            {
                get { return this._text; }
                set
                {
                    if (this._text != value)
                    {
                        this.Dirty = true;
                        this._text = value;
                    }
                }
            }
        }

        #endregion

        // Created lazily by ApptNote on first read or write, then kept for the record's lifetime.
        // Delete removes it only when it holds a nonzero NoteId.
        AppointmentNoteRecord _noteRecord;

        #region Constructors
        public ApptRecord()
        { }

        // Loads the appointment with the given id, passing a null connection through to Load.
        public ApptRecord(int appointmentId)
            : this(appointmentId, null)
        { }

        // Populates this record from the row with the given id; the one-argument constructor
        // reaches it with a null connection.
        public ApptRecord(int appointmentId, IConnection con)
        {
            Load<ApptRecord>(appointmentId, con);
        }

        #endregion

        #region Accessors
        // AutoNumber marks the id as generated on insert. The setter still flags KeyValueChanged
        // and Dirty when the value changes.
        [ColumnMapping("ApptId"), AutoNumber]
        public int AppointmentId
        {
            get { return this._appointmentId; }
            set
            {
                if (this._appointmentId != value)
                {
                    KeyValueChanged = true;
                    this.Dirty = true;
                    this._appointmentId = value;
                }
            }
        }

        [ColumnMapping("ApptDate")]
        public DateTime Date
        {
            get { return this._date; }
            set
            {
                if (this._date != value)
                {
                    this.Dirty = true;
                    this._date = value;
                }
            }
        }

        [ColumnMapping("RscType")]
        public short RscType
        {
            get { return this._rscType; }
            set
            {
                if (this._rscType != value)
                {
                    this.Dirty = true;
                    this._rscType = value;
                }
            }
        }

        [ColumnMapping("RscType2")]
        public short RscType2
        {
            get { return this._rscType2; }
            set
            {
                if (this._rscType2 != value)
                {
                    this.Dirty = true;
                    this._rscType2 = value;
                }
            }
        }

        [ColumnMapping("OpId")]
        public string OperatoryId
        {
            get { return this._operatoryId; }
            set
            {
                if (this._operatoryId != value)
                {
                    this.Dirty = true;
                    this._operatoryId = value;
                }
            }
        }

        [ColumnMapping("ProvId")]
        public string ProviderId
        {
            get { return this._providerId; }
            set
            {
                if (this._providerId != value)
                {
                    this.Dirty = true;
                    this._providerId = value;
                }
            }
        }

        [ColumnMapping("patname")]
        public string PatientName
        {
            get { return this._patientName; }
            set
            {
                if (this._patientName != value)
                {
                    this.Dirty = true;
                    this._patientName = value;
                }
            }
        }

        [ColumnMapping("PatId")]
        public int PatientId
        {
            get { return this._patientId; }
            set
            {
                if (this._patientId != value)
                {
                    this.Dirty = true;
                    this._patientId = value;
                }
            }
        }

        [ColumnMapping("phone"), FormatAsPhone]
        public string Phone
        {
            get { return this._phone; }
            set
            {
                if (this._phone != value)
                {
                    this.Dirty = true;
                    this._phone = value;
                }
            }
        }

        [ColumnMapping("apptreason")]
        public string AppointReason
        {
            get { return this._appointReason; }
            set
            {
                if (this._appointReason != value)
                {
                    this.Dirty = true;
                    this._appointReason = value;
                }
            }
        }

        [ColumnMapping("ApptLen")]
        public short AppointLen
        {
            get { return this._appointLen; }
            set
            {
                if (this._appointLen != value)
                {
                    this.Dirty = true;
                    this._appointLen = value;
                }
            }
        }

        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get { return this._amount; }
            set
            {
                if (this._amount != value)
                {
                    this.Dirty = true;
                    this._amount = value;
                }
            }
        }

        [ColumnMapping("BrokenDate")]
        public DateTime BrokenDate
        {
            get { return this._brokenDate; }
            set
            {
                if (this._brokenDate != value)
                {
                    this.Dirty = true;
                    this._brokenDate = value;
                }
            }
        }

        [ColumnMapping("Apptflag")]
        public byte Flag
        {
            get { return this._apptflag; }
            set
            {
                if (this._apptflag != value)
                {
                    this.Dirty = true;
                    this._apptflag = value;
                }
            }
        }

        // Raw hour byte behind Time. Time writes through this property and the minute property, so
        // a change made through Time also marks the record Dirty.
        [ColumnMapping("TimeHr")]
        public byte _TimeHr_UseTimeInstead 
        {
            get { return this._timeHr; }
            set
            {
                if (this._timeHr != value)
                {
                    this.Dirty = true;
                    this._timeHr = value;
                }
            }
        }

        [ColumnMapping("TimeMin")]
        public byte _TimeMin_UseTimeInstead 
        {
            get { return this._timeMin; }
            set
            {
                if (this._timeMin != value)
                {
                    this.Dirty = true;
                    this._timeMin = value;
                }
            }
        }

        // Not mapped to a column; it is built from the hour and minute bytes, so seconds are
        // dropped and only the Hours component is kept. Setting 14:35:20 stores TimeHr 14 and
        // TimeMin 35, which reads back as 14:35:00. A value of one day and two hours stores hour
        // 2.
        public TimeSpan Time
        {
            get { return new TimeSpan(this._TimeHr_UseTimeInstead, this._TimeMin_UseTimeInstead, 0); }
            set { _TimeHr_UseTimeInstead = (byte)value.Hours; _TimeMin_UseTimeInstead = (byte)value.Minutes; }
        }

        [ColumnMapping("labcaseappt")]
        public bool LabCaseAppt
        {
            get { return this._labCaseAppt; }
            set
            {
                if (this._labCaseAppt != value)
                {
                    this.Dirty = true;
                    this._labCaseAppt = value;
                }
            }
        }

        [ColumnMapping("Status")]
        public short Status
        {
            get { return this._status; }
            set
            {
                if (this._status != value)
                {
                    this.Dirty = true;
                    this._status = value;
                }
            }
        }

        [ColumnMapping("ApptType")]
        public short ApptType
        {
            get { return this._apptType; }
            set
            {
                if (this._apptType != value)
                {
                    this.Dirty = true;
                    this._apptType = value;
                }
            }
        }

        [ColumnMapping("TimeBlock")]
        public short TimeBlock
        {
            get { return this._timeBlock; }
            set
            {
                if (this._timeBlock != value)
                {
                    this.Dirty = true;
                    this._timeBlock = value;
                }
            }
        }


        [ColumnMapping("ApptClass")]
        public short Class
        {
            get { return this._class; }
            set
            {
                if (this._class != value)
                {
                    this.Dirty = true;
                    this._class = value;
                }
            }
        }

        [ColumnMapping("RefByType")]
        public short RefByType
        {
            get { return this.m_refByType; }
            set
            {
                if (this.m_refByType != value)
                {
                    this.Dirty = true;
                    this.m_refByType = value;
                }
            }
        }

        [ColumnMapping("RefId")]
        public int ReferralId
        {
            get { return m_referralId; }
            set
            {
                if (this.m_referralId != value)
                {
                    this.Dirty = true;
                    this.m_referralId = value;
                }
            }
        }


        #endregion

        #region Actions

        // Deletes with a null connection and runs the same note cleanup as the override.
        public bool Delete()
        {
            return Delete(null);
        }

        // The note is deleted only after the appointment row deletion succeeds, and only when a
        // note with a nonzero NoteId is held. The note deletion's result does not affect the
        // return value, which reflects the appointment alone.
        public override bool Delete(IConnection con)
        {
            if (base.Delete(con))
            {
                if (_noteRecord != null && _noteRecord.NoteId != 0)
                {
                    _noteRecord.Delete(con);
                    
                }
                return true;
            }
            return false;
        }

        public override bool Insert(IConnection con = null)
        {
            if (base.Insert(con))
            {
                if (_noteRecord != null)
                {
                    throw new NotImplementedException("Saving the Appointment Note has not been implemented.");
                }
                return true;
            }
            return false;
        }

        // Any read or write loads the note keyed by the current appointment id, so on a record
        // whose AppointmentId is still 0 the lookup uses id 0. A note text of null reads as an
        // empty string. Setting the text marks only the note record Dirty, not the appointment.
        public string ApptNote
        {
            get
            {
                string retVal = string.Empty;
                if (_noteRecord == null)
                {
                    _noteRecord = new AppointmentNoteRecord(this._appointmentId);
                }
                if (_noteRecord != null && _noteRecord.Text != null)
                {
                    retVal = _noteRecord.Text;
                }
                return retVal;
            }

            set
            {
                if (_noteRecord == null)
                {
                    _noteRecord = new AppointmentNoteRecord(this._appointmentId);
                }
                _noteRecord.Text = value;
            }
        }
        #endregion
        
        #region LabCaseStatus
        // Converts the id with Convert.ToInt32, which throws OverflowException for ids outside the
        // int range. The buffer starts with capacity 100, and its contents are copied into
        // szStatusText after the call. The native function's code is returned unchanged.
        public static int GetLabCaseStatusForAppt(long ApptId, ref string szStatusText)
        {
            StringBuilder sb = new StringBuilder(100);
            int retVAl = GetApptLabCaseStatus(Convert.ToInt32(ApptId), sb);
            szStatusText = sb.ToString();
            return retVAl;

        }

        public string LabCaseStatus()
        {
            // Starting from In-House means that text is returned when the native call throws, for
            // instance when the library cannot be loaded. In that case szStatusText is never
            // reassigned, and the exception is written to the console rather than rethrown.
            string szStatusText = "In-House";
            try
            {
                int retVAl = GetLabCaseStatusForAppt(this.AppointmentId, ref szStatusText);

                // Code 1 gives Needed only for lab case appointments and empty text otherwise.
                // Codes 2 to 4 map to their text whatever LabCaseAppt is, and any other code,
                // including 0, gives empty text. So on success the text from the native buffer is
                // always replaced; for example, code 3 gives Received.
                if (retVAl == 1 && (!this.LabCaseAppt))
                    szStatusText = string.Empty;
                else
                {
                    switch (retVAl)
                    {
                        case (1): //pending
                            szStatusText = "Needed";
                            break;
                        case (2):
                            szStatusText = "Shipped";
                            break;
                        case (3):
                            szStatusText = "Received";
                            break;
                        case (4):
                            szStatusText = "In-House";
                            break;
                        default:
                            szStatusText = string.Empty;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("An error occurred getting the status: " + ex.Message);
            }
            return szStatusText;

        }

        #endregion
        
        #region Selects

        // Each select passes its arguments in the same order as the ? placeholders of its filter
        // and returns the matching rows as a collection of records.
        public static EntityCollection<ApptRecord> SelectByGreaterThanDate(DateTime date)
        {
            return EntityCollection<ApptRecord>.LoadByFilter(SELBY_GTE_DATE, date);
        }

        public static EntityCollection<ApptRecord> SelectByWCallOrBrokenApptByPatientId(int patientId)
        {
            return EntityCollection<ApptRecord>.LoadByFilter("WCallOrBrokenApptByPatientId", patientId);
        }

        // The enum value is passed as the parameter for the Apptflag byte column; converting it is
        // left to LoadByFilter.
        public static EntityCollection<ApptRecord> FlagGreaterThanDate(DateTime beginDate,
             EApptScheduleFlags flag)
        {
            return EntityCollection<ApptRecord>.LoadByFilter("FlagGreaterThanDate", beginDate, flag);
        }

        // Both bounds are inclusive, since the filter uses >= and <=. A beginDate later than
        // endDate matches no rows.
        public static EntityCollection<ApptRecord> BetweenDates(DateTime beginDate, DateTime endDate)
        {
            return EntityCollection<ApptRecord>.LoadByFilter(SELBY_DATERANGE, beginDate, endDate);
        }

        public static EntityCollection<ApptRecord> SelectByBrokenApptByPatientId(int patientId)
        {
            return EntityCollection<ApptRecord>.LoadByFilter(SELBY_BROKENAPPT_PATID, patientId);
        }

        public static EntityCollection<ApptRecord> SelectByGreaterThanDateAndPatId(DateTime date, int patientId)
        {
            return EntityCollection<ApptRecord>.LoadByFilter(SELBY_GTD_PATID, date, patientId);
        }

        // The range applies to BrokenDate, not the appointment date, and is limited to Status 100;
        // BetweenWCallDates below does the same for Status 101.
        public static EntityCollection<ApptRecord> BetweenBrokenDates(DateTime beginBrokenDate, DateTime endBrokenDate)
        {
            return EntityCollection<ApptRecord>.LoadByFilter(SELBY_BROKEN_DATERANGE, beginBrokenDate, endBrokenDate);
        }

        public static EntityCollection<ApptRecord> BetweenWCallDates(DateTime beginBrokenDate, DateTime endBrokenDate)
        {
            return EntityCollection<ApptRecord>.LoadByFilter("BetweenWCallDates", beginBrokenDate, endBrokenDate);
        }

        #endregion

        #region IComparable<ApptRecord> Members

        // Explicit implementation, so it is reached only through IComparable<ApptRecord>, for
        // example by List.Sort with the default comparer. Date is compared first and Time only
        // breaks ties: two appointments on the same Date at 9:00 and 10:30 sort by Time. A null
        // other throws NullReferenceException.
        int IComparable<ApptRecord>.CompareTo(ApptRecord other)
        {
            int retVal = this.Date.CompareTo(other.Date);

            if (0 == retVal)
                retVal = this.Time.CompareTo(other.Time);

            return retVal;
        }
        #endregion
    }
}
