/*
 * Maps rows of the Appthist table to appointment-history objects and builds new history rows from
 * live appointment records. Each mapped property sets Dirty only when its value really changes, so
 * the persistence base can tell which objects need saving. The conversion constructors copy an
 * appointment into the backing fields, turn numeric status and type codes into text through the
 * definition tables, and attach the appointment's note. The s_ properties format stored flags,
 * dates and times for display. Static helpers load history by parent appointment or pass writes to
 * stored procedures, returning 0 on success and 1 on failure.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.PORep.Misc;

namespace Rallato.PORep
{
    [TableMapping("Appthist"),DefineFilter("LoadByParentApptID", "parentApptId = ?", "@parentapptid"),DefineFilter("LoadByApptID", "ApptId = ?", "@apptid")]
    public partial class ApptHistRecord : Persistent
    {
        /// <summary>
        /// These strings must match the filter names in the DefineFilter attributes on the class,
        /// because LoadByFilter finds the filter by name.
        /// </summary>
        private const String SELBY_PARENTAPPTID = "LoadByParentApptID";
        private const String SELBY_APPTID = "LoadByApptID";
        /// <summary>
        /// Note category passed to FullNotesRecord when the conversion constructors fetch an
        /// appointment's note.
        /// </summary>
        private const int NOTE_APPT = 2;

        private int _apptid;
        /// <summary>
        /// This is the auto-numbered key, so a change sets KeyValueChanged as well as Dirty. The
        /// conversion constructors leave it at 0, meaning no number has been assigned yet.
        /// </summary>
        [ColumnMapping("Apptid"), AutoNumber]
        public int Apptid
        {
            get { return _apptid; }
            set
            {
                if (_apptid != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                    _apptid = value;
                }
            }
        }

        private int _parentapptid;
        /// <summary>
        /// This setter, like all the plain setters below, changes nothing when given the current
        /// value, so an unchanged object stays clean.
        /// </summary>
        [ColumnMapping("Parentapptid")]
        public int Parentapptid
        {
            get { return _parentapptid; }
            set
            {
                if (_parentapptid != value)
                {
                    Dirty = true;
                    _parentapptid = value;
                }
            }
        }

        private DateTime _modifieddate;
        [ColumnMapping("Modifieddate")]
        public DateTime Modifieddate
        {
            get { return _modifieddate; }
            set
            {
                if (_modifieddate != value)
                {
                    Dirty = true;
                    _modifieddate = value;
                }
            }
        }

        private int _modifiedtime;
        /// <summary>
        /// s_Modifiedtime reads this value as milliseconds since midnight.
        /// </summary>
        [ColumnMapping("Modifiedtime")]
        public int Modifiedtime
        {
            get { return _modifiedtime; }
            set
            {
                if (_modifiedtime != value)
                {
                    Dirty = true;
                    _modifiedtime = value;
                }
            }
        }

        private int _patid;
        [ColumnMapping("Patid")]
        public int Patid
        {
            get { return _patid; }
            set
            {
                if (_patid != value)
                {
                    Dirty = true;
                    _patid = value;
                }
            }
        }
        private string _userid;
        [ColumnMapping("Userid")]
        public string Userid
        {
            get { return _userid; }
            set
            {
                if (_userid != value)
                {
                    Dirty = true;
                    _userid = value;
                }
            }
        }

        private string _provid;
        [ColumnMapping("Provid")]
        public string Provid
        {
            get { return _provid; }
            set
            {
                if (_provid != value)
                {
                    Dirty = true;
                    _provid = value;
                }
            }
        }
        private string _opid;
        [ColumnMapping("Opid")]
        public string Opid
        {
            get { return _opid; }
            set
            {
                if (_opid != value)
                {
                    Dirty = true;
                    _opid = value;
                }
            }
        }
        private string _staffid;
        [ColumnMapping("Staffid")]
        public string Staffid
        {
            get { return _staffid; }
            set
            {
                if (_staffid != value)
                {
                    Dirty = true;
                    _staffid = value;
                }
            }
        }

        private string _apptreason;
        [ColumnMapping("Apptreason")]
        public string Apptreason
        {
            get { return _apptreason; }
            set
            {
                if (_apptreason != value)
                {
                    Dirty = true;
                    _apptreason = value;
                }
            }
        }

        private short _apptlen;
        [ColumnMapping("Apptlen")]
        public short Apptlen
        {
            get { return _apptlen; }
            set
            {
                if (_apptlen != value)
                {
                    Dirty = true;
                    _apptlen = value;
                }
            }
        }
        private string _status;
        [ColumnMapping("Status")]
        public string Status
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
        private  byte _schedflag;
        /// <summary>
        /// s_ScheduleFlag shows 0, 1 and 2 as FIXED, OPEN and ASAP.
        /// </summary>
        [ColumnMapping("Schedflag")]
        public byte Schedflag
        {
            get { return _schedflag; }
            set
            {
                if (_schedflag != value)
                {
                    Dirty = true;
                    _schedflag = value;
                }
            }
        }
        private string _appttype;
        [ColumnMapping("Appttype")]
        public string Appttype
        {
            get { return _appttype; }
            set
            {
                if (_appttype != value)
                {
                    Dirty = true;
                    _appttype = value;
                }
            }
        }
        private DateTime _apptdate;
        [ColumnMapping("Apptdate")]
        public DateTime Apptdate
        {
            get { return _apptdate; }
            set
            {
                if (_apptdate != value)
                {
                    Dirty = true;
                    _apptdate = value;
                }
            }
        }

        private byte _timehr;
        /// <summary>
        /// Hour on a 24-hour clock as s_ApptTime reads it: values above 12 are shown minus 12, and
        /// 0 is shown as 12.
        /// </summary>
        [ColumnMapping("Timehr")]
        public byte Timehr
        {
            get { return _timehr; }
            set
            {
                if (_timehr != value)
                {
                    Dirty = true;
                    _timehr = value;
                }
            }
        }
        private byte _timemin;
        [ColumnMapping("Timemin")]
        public byte Timemin
        {
            get { return _timemin; }
            set
            {
                if (_timemin != value)
                {
                    Dirty = true;
                    _timemin = value;
                }
            }
        }
        private bool _labcaseappt;
        [ColumnMapping("Labcaseappt")]
        public bool Labcaseappt
        {
            get { return _labcaseappt; }
            set
            {
                if (_labcaseappt != value)
                {
                    Dirty = true;
                    _labcaseappt = value;
                }
            }
        }
        private byte _notechange;
        [ColumnMapping("Notechange")]
        public byte Notechange
        {
            get { return _notechange; }
            set
            {
                if (_notechange != value)
                {
                    Dirty = true;
                    _notechange = value;
                }
            }
        }
        private byte _createflag;
        [ColumnMapping("Createflag")]
        public byte Createflag
        {
            get { return _createflag; }
            set
            {
                if (_createflag != value)
                {
                    Dirty = true;
                    _createflag = value;
                }
            }
        }
        private byte _lastflag;
        [ColumnMapping("Lastflag")]
        public byte Lastflag
        {
            get { return _lastflag; }
            set
            {
                if (_lastflag != value)
                {
                    Dirty = true;
                    _lastflag = value;
                }
            }
        }
        private byte _deletedflag;
        [ColumnMapping("Deletedflag")]
        public byte Deletedflag
        {
            get { return _deletedflag; }
            set
            {
                if (_deletedflag != value)
                {
                    Dirty = true;
                    _deletedflag = value;
                }
            }
        }
        private DateTime _createddate;
        [ColumnMapping("Createddate")]
        public DateTime Createddate
        {
            get { return _createddate; }
            set
            {
                if (_createddate != value)
                {
                    Dirty = true;
                    _createddate = value;
                }
            }
        }
        private string _createduserid;
        [ColumnMapping("Createduserid")]
        public string Createduserid
        {
            get { return _createduserid; }
            set
            {
                if (_createduserid != value)
                {
                    Dirty = true;
                    _createduserid = value;
                }
            }
        }

        private string _note;
        [ColumnMapping("Note")]
        public string Note
        {
            get { return _note; }
            set
            {
                if (_note != value)
                {
                    Dirty = true;
                    _note = value;
                }
            }
        }

        #region User Defined methods
        /// <summary>
        /// Empty record for the persistence layer or callers to fill property by property.
        /// </summary>
        public ApptHistRecord()
            : base()
        {

        }
        /// <summary>
        /// Fills this instance from the row whose key is apptid, using the Load method of the
        /// persistence base.
        /// </summary>
        public ApptHistRecord(Int32 apptid)
        {
            Load<ApptHistRecord>(apptid);
        }

        /// <summary>
        /// Builds an unsaved history entry from an appointment by writing the backing fields
        /// directly. Because no setter runs, neither Dirty nor KeyValueChanged is raised here.
        /// Modifieddate takes the appointment date and Modifiedtime starts at 0. Userid is left
        /// unset, and every flag starts at 0. The status and type codes become text through two
        /// definition lookups, so each call loads those tables.
        /// </summary>
        public ApptHistRecord(ApptRecord ar)
        {
            _apptid = 0; //new one, none is assigned. 
            _parentapptid = ar.AppointmentId;
            _modifieddate = ar.ApptDate;
            _modifiedtime = 0;
            _patid = ar.PatientId;
            _provid = ar.ProviderId;
            _opid = ar.OpId;
            _staffid = ar.StaffId;
            _apptreason = ar.AppointReason;
            _apptlen = ar.ApptLen;
            _status = GetApptStatusString(ar.Status);
            _schedflag = ar.ApptFlag;
            _appttype = getApptTypeString(ar.ApptType);
            _apptdate = ar.ApptDate;
            _timehr = ar.TimeHr_USETIME;
            _timemin = ar.TimeMin_USETIME;
            _labcaseappt = ar.LabCaseAppt;
            _notechange = 0;
            _createflag = 0;
            _lastflag = 0;
            _deletedflag = 0;
            _createddate = ar.CreateDate;
            _createduserid = ar.CreatedByUserid;
            // A missing note is stored as an empty string rather than null, so Note is non-null
            // after either conversion constructor.
            FullNotesRecord apptNote = new FullNotesRecord(NOTE_APPT, ar.AppointmentId);
            if (apptNote.Notetext == null)
                _note = string.Empty;
            else
                _note = apptNote.Notetext;
        }

        /// <summary>
        /// Same mapping as the ApptRecord constructor, reading the matching members of
        /// AppointmentRecord, whose names differ slightly.
        /// </summary>
        public ApptHistRecord(AppointmentRecord ar)
        {
            _apptid = 0; //new one, none is assigned. 
            _parentapptid = ar.ApptId;
            _modifieddate = ar.ApptDate;
            _modifiedtime = 0;
            _patid = ar.PatientId;
            _provid = ar.ProviderId;
            _opid = ar.OpId;
            _staffid = ar.StaffId;
            _apptreason = ar.ApptReason;
            _apptlen = ar.ApptLength;
            _status = GetApptStatusString(ar.Status);
            _schedflag = ar.ApptFlag;
            _appttype = getApptTypeString(ar.ApptType);
            _apptdate = ar.ApptDate;
            _timehr = ar.TimeHr;
            _timemin = ar.TimeMin;
            _labcaseappt = ar.LabCaseAppt;
            _notechange = 0;
            _createflag = 0;
            _lastflag = 0;
            _deletedflag = 0;
            _createddate = ar.CreateDate;
            _createduserid = ar.CreatedByUserId;
            FullNotesRecord apptNote = new FullNotesRecord(NOTE_APPT, ar.ApptId);
            if (apptNote.Notetext == null)
                _note = string.Empty;
            else
                _note = apptNote.Notetext;
        }

        /// <summary>
        /// Copies every backing field, including the key and Userid, without going through the
        /// setters.
        /// </summary>
        public ApptHistRecord(ApptHistRecord useme)
        {
            _apptid = useme._apptid;
            _parentapptid = useme._parentapptid;
            _modifieddate = useme._modifieddate;
            _modifiedtime = useme._modifiedtime;
            _patid = useme._patid;
            _userid = useme._userid;
            _provid = useme._provid;
            _opid = useme._opid;
            _staffid = useme._staffid;
            _apptreason = useme._apptreason;
            _apptlen = useme._apptlen;
            _status = useme._status;
            _schedflag = useme._schedflag;
            _appttype = useme._appttype;
            _apptdate = useme._apptdate;
            _timehr = useme._timehr;
            _timemin = useme._timemin;
            _labcaseappt = useme._labcaseappt;
            _notechange = useme._notechange;
            _createflag = useme._createflag;
            _lastflag = useme._lastflag;
            _deletedflag = useme._deletedflag;
            _createddate = useme._createddate;
            _createduserid = useme._createduserid;
            _note = useme._note;
        }

        /// <summary>
        /// Loads by apptid in the same way as the single-argument constructor.
        /// </summary>
        public ApptHistRecord(Int32 parentapptid, Int32 apptid)
        {
            Load<ApptHistRecord>(apptid);
        }

        public String s_ScheduleFlag
        {
            get
            {
                StringBuilder sb = null;
                // Known flags map to fixed words. Any other value writes a console warning and
                // falls back to FIXED, so the result is never null.
                switch (this._schedflag)
                {
                    default:
                        Console.WriteLine("Unexpected flag encountered in AppointmentHistoryRecord.  Defaulting string to FIXED.");
                        sb = new StringBuilder("FIXED");
                        break;
                    case 0:
                        sb = new StringBuilder("FIXED");
                        break;
                    case 1:
                        sb = new StringBuilder("OPEN");
                        break;
                    case 2:
                        sb = new StringBuilder("ASAP");
                        break;
                }
                return sb.ToString();
            }
        }

        public String s_Createddate
        {
            get
            {
                return this._createddate.ToShortDateString();
            }
        }

        public String s_Modifieddate
        {
            get
            {
                return this._modifieddate.ToShortDateString();
            }
        }

        public String s_Modifiedtime
        {
            get
            {
                // Reduces milliseconds to whole minutes, dropping seconds, then splits them into
                // hours and minutes. For example, 45,000,000 ms is 750 minutes, which gives hours
                // 12 and minutes 30, shown as "12:30P". 32,400,000 ms is 540 minutes, shown as
                // "09:00A".
                int milliseconds = this._modifiedtime;
                int hours, hoursRemainder;
                StringBuilder builder = new StringBuilder();
                int totalMinutes = milliseconds / 1000 / 60;
                hoursRemainder = totalMinutes % 60;
                hours = totalMinutes / 60;
                // Hour 0 shows as 12, and hours 1 to 9 get a leading zero. Hours 13 and up have 12
                // subtracted and show without padding, so hour 15 gives "3". Hours 10 to 12 show
                // as they are.
                if (hours == 0)
                {
                    builder.Append("12");
                }
                else if (hours < 10)
                {
                    builder.Append("0" + hours.ToString());
                }
                else if (hours > 12)
                {
                    builder.Append(hours - 12);
                }
                else
                {
                    builder.Append(hours);
                }
                builder.Append(":");
                if (hoursRemainder < 10)
                {
                    builder.Append("0" + hoursRemainder.ToString());
                }
                else
                {
                    builder.Append(hoursRemainder);
                }
                // The suffix comes from the 24-hour value, so hour 12 is P and hour 0 is A.
                builder.Append((hours < 12) ? "A" : "P");
                return builder.ToString();
            }
        }
        public String s_Apptdate
        {
            get
            {
                // DateTime.MinValue marks an unset date and shows as an empty string, not as the
                // minimum date.
                if (this._apptdate == DateTime.MinValue)
                {
                    return string.Empty;
                }
                return this.Apptdate.ToShortDateString();
            }
        }

        public String s_ApptTime
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // An unset appointment date also blanks the time, so no time appears without a
                // date.
                if (this.s_Apptdate == string.Empty)
                {
                    sb.Append(string.Empty);
                }
                else
                {
                    // With Timehr 14 and Timemin 5 this builds "2:05pm". With Timehr 0 it builds
                    // "12:05am". Minutes under 10 are padded with a zero, and hours are never
                    // padded.
                    if (this._timehr == 0)
                    {
                        sb.Append("12:");
                    }
                    else sb.Append(this._timehr > 12 ? (this._timehr - 12).ToString() + ":" : this._timehr.ToString() + ":");
                    sb.Append(this._timemin < 10 ? "0" + this._timemin.ToString() : this._timemin.ToString());
                    sb.Append(this._timehr >= 12 ? "pm" : "am");
                }
                return sb.ToString();
            }
        }

        private string GetApptStatusString(Int32 status)
        {
            StringBuilder retval = new StringBuilder();
            if (status == 150)
            {
                retval.Append("<Cmpl>");
            }
            else if (status == 100)
            {
                retval.Append("Broken");
            }
            else if (status == 101)
            {
                retval.Append("W/Call");
            }
            else if (status == 0)
            {
                retval.Append("<none>");
            }
            else
            {
                AppendStatusesFromDefinitions(status, retval);
            }
            return retval.ToString();
        }

        private static void AppendStatusesFromDefinitions(int status, StringBuilder str)
        {
            // Loads the whole status-definition table on every call and uses the first entry whose
            // DefId equals the code. If nothing matches, nothing is appended.
            List<DefRsStatusRecord> statuses = (List<DefRsStatusRecord>)DefRsStatusRecord.LoadAll();
            foreach (DefRsStatusRecord t in statuses)
            {
                if (t.DefId == status)
                {
                    // A description of at most one character is used whole; longer ones drop their
                    // first character.
                    if (t.Description.Length <= 1)
                    {
                        str.Append(t.Description);
                        break;
                    }
                    // Descriptions of 2 to 6 characters lose only their first character. Longer
                    // ones keep the six characters after the first. For example, "#Confirmed"
                    // becomes "Confir", and each result is trimmed.
                    if (t.Description.Length > 0 && t.Description.Length <= 6)
                    {
                        str.Append((t.Description.Substring(1)).Trim());
                        break;
                    }
                    str.Append((t.Description.Substring(1, 6).Trim()));
                    break;
                }
            }
        }

        /// <summary>
        /// Scans the whole appointment-code table for the first DefId equal to the code and returns
        /// its description. An unknown code yields an empty string.
        /// </summary>
        private string getApptTypeString(Int32 type)
        {
            StringBuilder retval = new StringBuilder();
            List<DefApptCodeRecord> types = (List<DefApptCodeRecord>)DefApptCodeRecord.LoadAll();
            foreach (DefApptCodeRecord t in types)
            {
                if (t.DefId == type)
                {
                    retval.Append(t.Description);
                    break;
                }
            }
            return retval.ToString();
        }

        /// <summary>
        /// Uses the "parentApptId = ?" filter declared on the class, so it returns every history
        /// row for one appointment, or an empty collection.
        /// </summary>
        public static EntityCollection<ApptHistRecord> GetAppointmentsForParentApptid(Rallato.Persist.Common.IConnection con, int parentApptId)
        {
            return EntityCollection<ApptHistRecord>.LoadByFilter(con, SELBY_PARENTAPPTID, parentApptId);
        }

        /// <summary>
        /// Opens its own connection and has the stored procedure build the history row from apptID
        /// and userID. Any exception is caught and printed, and the method returns 1; success
        /// returns 0.
        /// </summary>
        public static Int32 _CreateApptHistoryRallato(Int32 apptID, string userID)
        {
            int ret = 0;
            Rallato.Persist.Core.Manager myManager = new Rallato.Persist.Core.Manager();
            Connection con = myManager.CreateConnection();
            SPParamTuple[] param = new SPParamTuple[] {new SPParamTuple("_apptid", apptID),
                                                       new SPParamTuple("_usrid", userID) };
            try
            {
                con.ExecuteStoredProc("admin.p_sp_updateappthistdtx", param);
            }
            catch (System.Exception e)
            {
                ret = 1;
                Console.WriteLine("There was a problem calling CreateApptHistoryRallato: " + e.Message);
            }
            return ret;

        }

        /// <summary>
        /// Passes every history column to a stored procedure as loose values instead of using a
        /// record object. Return codes match _CreateApptHistoryRallato: 0 for success, 1 for a
        /// failed procedure call.
        /// </summary>
        public static Int32 _CreateApptHistoryEx(Int32 parentapptID, Int32 patID, string userID, string provid, string opid, string staffid, string _apptreason, Int16 _apptlen, byte _status, byte _scheduleflag,
            byte _appttype, string _apptdate, byte _timehr, byte _timemin, byte _labcaseappt, string _createddate, string _createdbyuserid, string _note)
        {
            int ret = 0;
            DateTime createDate = DateTime.MinValue;
            DateTime apptDate = DateTime.MinValue;

            // A blank or null date string is sent as DateTime.MinValue. A non-blank string is
            // parsed with the current culture, and because parsing happens before the try block, a
            // malformed date throws to the caller instead of returning 1.
            if (!string.IsNullOrWhiteSpace(_createddate))
            {
                createDate = DateTime.Parse(_createddate);
            }
            if (!string.IsNullOrWhiteSpace(_apptdate))
            {
                apptDate = DateTime.Parse(_apptdate);
            }

            Rallato.Persist.Core.Manager myManager = new Rallato.Persist.Core.Manager();
            Connection con = myManager.CreateConnection();
            SPParamTuple[] param = new SPParamTuple[] {new SPParamTuple("_parentapptid", parentapptID),
                                                       new SPParamTuple("_patid", patID),
                                                       new SPParamTuple("_userid", userID),
                                                       new SPParamTuple("_provid", provid),
                                                       new SPParamTuple("_opid", opid),
                                                       new SPParamTuple("_staffid", staffid),
                                                       new SPParamTuple("_apptreason", _apptreason),
                                                       new SPParamTuple("_apptlen", _apptlen),
                                                       new SPParamTuple("_status", _status),
                                                       new SPParamTuple("_scheduleflag", _scheduleflag),
                                                       new SPParamTuple("_appttype", _appttype),
                                                       new SPParamTuple("_apptdate", apptDate),
                                                       new SPParamTuple("_timehr", _timehr),
                                                       new SPParamTuple("_timemin", _timemin),
                                                       new SPParamTuple("_labcaseappt", _labcaseappt),
                                                       new SPParamTuple("_createddate", createDate),
                                                       new SPParamTuple("_createdbyuserid", _createdbyuserid),
                                                       new SPParamTuple("_note", _note)};

            // Exceptions from the procedure call are caught, their message is written to the
            // console, and the method returns 1.
            try
            {
                con.ExecuteStoredProc("admin.p_sp_updateappthistex", param);
            }
            catch (System.Exception e)
            {
                ret = 1;
                Console.Write(e.Message);
            }
            return ret;

        }

        #endregion
    }
}
