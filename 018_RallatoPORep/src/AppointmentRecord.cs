/*
 * Maps one row of the Appt table onto a persistent object and adds the appointment-book logic
 * around it. Each change-tracked property sets the base Dirty flag only when its value actually
 * changes. Static helpers load collections through the named filters declared on the class.
 * Instance methods save, delete, purge or break an appointment by sending its XML form or its id
 * to stored procedures in the admin schema. Packed columns get friendlier views: 20 code id/type
 * slots become Procedures, the 18-byte Pattern becomes a digit string in ApptPattern, and the
 * FollowUp bit field becomes ApptFollowup. Validation asks a stored procedure about resource
 * conflicts, then runs two direct queries on insurance participation and missing-tooth clauses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Rallato.Persist;
using Rallato.Common.Appointment;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System.Data.Odbc;
using Rallato.Common;
using System.Reflection;
using Rallato.Common.Helpers;

namespace Rallato.PORep
{
    /// <summary>
    /// For XML serialization the root element is named Appt_Rec, and members marked XmlIgnore are
    /// left out. The code slots, raw pattern bytes, follow-up bits and Amt therefore reach XML only
    /// through Procedures, ApptPattern, ApptFollowup and Amount. Each DefineFilter pairs a filter
    /// name with a WHERE clause whose ? placeholders line up with the parameter names after it, so
    /// LoadUnscheduledLessThanDate takes two values and the other filters take one.
    /// </summary>
    [XmlRoot("Appt_Rec")]
    [TableMapping("Appt")]
    [DefineFilter("LoadByPatientId", "PatId = ?", "@patId")]
    [DefineFilter("LoadByDate", "ApptDate = ?", "@ApptDate")]
    [DefineFilter("LoadUnbrokenLessThanDate", "apptBrokenClass = 0 AND ApptDate < ?", "@ApptDate")]
    [DefineFilter("LoadUnscheduledLessThanDate", "(brokendate < ? AND brokendate IS NOT NULL) OR (brokendate IS NULL AND apptdate IS NULL AND apptbrokenclass = 1 AND modifieddate < ?)", "@brokendate", "@modifieddate")]
    public class AppointmentRecord : Persistent
    {
        // filter keys
        private const string SELBY_DATE = "LoadByDate";
        /// <summary>
        /// Each key repeats the name of one DefineFilter attribute on the class. The Get helpers
        /// hand that name to LoadByFilter together with values in the order of the filter's
        /// placeholders, so a rename has to be made in both places for the names to stay equal.
        /// </summary>
        private const string SELBY_PATID = "LoadByPatientId";
        private const string SEL_UNBROKEN_LT_DATE = "LoadUnbrokenLessThanDate";
        /// <summary>
        /// Its filter selects appointments broken before the first date. It also selects
        /// appointments with no broken date and no appointment date, broken class 1, and a modified
        /// date before the second date.
        /// </summary>
        private const string SEL_PURGE_UNSCHEDULED_LT_DATE = "LoadUnscheduledLessThanDate";        

        /// <summary>What a save or check of the appointment book answers the native module (CANCEL: nothing saved; APPTSAVECANCEL: the save was refused and the dialog stays open).</summary>
        public enum EApptSaveStatus
        {
            CANCEL = 0,
            OK = 1,
            APPTSAVECANCEL = 2
        }

        // all fields
        private int _apptid;
        private DateTime _apptdate;
        private byte _rsctype;
        private string _opid;
        private byte _rsctype2;
        private string _provid;
        private byte _otherid;
        private byte _apptbrokenclass;
        private string _patname;
        private int _patid;
        private short _apptlen;
        private decimal _amt;
        private DateTime _brokendate;
        private byte _apptflag;
        private byte[] _pattern;
        private string _phone;
        private string _apptreason;
        private byte _timehr;
        private byte _timemin;
        private byte _status;
        private byte _appttype;
        private byte _timeblock;
        private int _newpataddrid;
        private byte _autoupdatecc;
        private byte _setamt;
        private byte _refbytype;
        private bool _labcaseappt;
        private string _addlprov;
        private int _refid;
        private short _followup;
        /// <summary>
        /// Twenty procedure slots follow: _codeIdN pairs with the _codeTypeN of the same number. A
        /// zero id marks the slot as empty for ProcedureIds, ProcedureTypes and Procedures.
        /// </summary>
        private int _codeId1;
        private int _codeId2;
        private int _codeId3;
        private int _codeId4;
        private int _codeId5;
        private int _codeId6;
        private int _codeId7;
        private int _codeId8;
        private int _codeId9;
        private int _codeId10;
        private int _codeId11;
        private int _codeId12;
        private int _codeId13;
        private int _codeId14;
        private int _codeId15;
        private int _codeId16;
        private int _codeId17;
        private int _codeId18;
        private int _codeId19;
        private int _codeId20;
        private byte _apptclass;
        private byte _rsctype3;
        private string _staffid;
        private DateTime _modifieddate;
        private int _codeType1;
        private int _codeType2;
        private int _codeType3;
        private int _codeType4;
        private int _codeType5;
        private int _codeType6;
        private int _codeType7;
        private int _codeType8;
        private int _codeType9;
        private int _codeType10;
        private int _codeType11;
        private int _codeType12;
        private int _codeType13;
        private int _codeType14;
        private int _codeType15;
        private int _codeType16;
        private int _codeType17;
        private int _codeType18;
        private int _codeType19;
        private int _codeType20;
        private DateTime _createdate;
        private string _createdbyuserid;
        private byte _pinboard;
        private byte _workstationid;
        private DateTime _orgdate;
        private byte _orgtimehr;
        private byte _orgtimemin;
        private string _reserved;
        /// <summary>
        /// Not column-mapped; the ExecutingUser setter caps it at four characters, and it is sent
        /// as the user id to the delete and break procedures.
        /// </summary>
        private string _executingUser;
        private bool _isNewPatient;
        /// <summary>
        /// Plain field with no column mapping and no Dirty tracking; only IntlToothNumbering reads
        /// or writes it.
        /// </summary>
        private int _intlToothNum;
        /// <summary>
        /// True only while Purge is inside its call to Delete, where it selects the purge variant
        /// of the delete procedure call.
        /// </summary>
        private bool _isPurge;

        /// <summary>
        /// Leaves every field at its type default, so ApptId is 0 and Insert treats the record as
        /// new and creates it.
        /// </summary>
        public AppointmentRecord() : base()
        { }

        /// <summary>
        /// Fills this instance through the base Load with the given key and a null connection
        /// argument.
        /// </summary>
        public AppointmentRecord(int apptid) : base()
        {
            this.Load<AppointmentRecord>(apptid, null);
        }

        /// <summary>
        /// Same as the key-only constructor, but hands the caller's connection to Load instead of
        /// null.
        /// </summary>
        public AppointmentRecord(int apptid, IConnection con) : base()
        {
            this.Load<AppointmentRecord>(apptid, con);
        }

        /// <summary>
        /// Key column generated by the database (AutoNumber). Insert reads 0 here as "not yet
        /// created" and any other value as an existing appointment to update.
        /// </summary>
        [ColumnMapping("Apptid")]
        [AutoNumber]
        public int ApptId
        {
            get { return (this._apptid); }
            set
            {
                if (this._apptid != value)
                {
                    // Of all the properties, only this setter also raises KeyValueChanged, marking
                    // that the key itself changed, not just a data column.
                    base.KeyValueChanged = true;
                    base.Dirty = true;
                    this._apptid = value;
                }
            }
        }

        /// <summary>
        /// Compared against the filter value in LoadByDate and LoadUnbrokenLessThanDate, and passed
        /// to the validation procedure as _apptdate.
        /// </summary>
        [ColumnMapping("Apptdate")]
        public DateTime ApptDate
        {
            get { return (this._apptdate); }
            set
            {
                // DateTime != compares ticks only and ignores Kind, so assigning the same moment
                // with a different Kind leaves Dirty as it was. These setters only ever raise
                // Dirty, never clear it.
                if (this._apptdate != value)
                {
                    base.Dirty = true;
                    this._apptdate = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Rsctype")]
        public byte RscType
        {
            get { return (this._rsctype); }
            set
            {
                if (this._rsctype != value)
                {
                    base.Dirty = true;
                    this._rsctype = value;
                }
            }
        }

        /// <summary>
        /// Sent as _op to the validation procedure.
        /// </summary>
        [ColumnMapping("Opid")]
        public string OpId
        {
            get { return (this._opid); }
            set
            {
                // For strings != compares contents, so assigning an equal string does not raise
                // Dirty, while null versus empty string counts as a change.
                if (this._opid != value)
                {
                    base.Dirty = true;
                    this._opid = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Rsctype2")]
        public byte RscType2
        {
            get { return (this._rsctype2); }
            set
            {
                if (this._rsctype2 != value)
                {
                    base.Dirty = true;
                    this._rsctype2 = value;
                }
            }
        }

        /// <summary>
        /// Sent as _prov to the validation procedure. In the participation query it selects the
        /// provider row that is matched against each carrier's network list.
        /// </summary>
        [ColumnMapping("Provid")]
        public string ProviderId
        {
            get { return (this._provid); }
            set
            {
                if (this._provid != value)
                {
                    base.Dirty = true;
                    this._provid = value;
                }
            }
        }

        [ColumnMapping("Otherid")]
        public byte OtherId
        {
            get { return (this._otherid); }
            set
            {
                if (this._otherid != value)
                {
                    base.Dirty = true;
                    this._otherid = value;
                }
            }
        }

        /// <summary>
        /// The unbroken filter selects rows with value 0. The unscheduled purge filter selects rows
        /// with value 1 when both the broken date and the appointment date are null.
        /// </summary>
        [ColumnMapping("Apptbrokenclass")]
        public byte ApptBrokenClass
        {
            get { return (this._apptbrokenclass); }
            set
            {
                if (this._apptbrokenclass != value)
                {
                    base.Dirty = true;
                    this._apptbrokenclass = value;
                }
            }
        }

        [ColumnMapping("Patname")]
        public string PatientName
        {
            get { return (this._patname); }
            set
            {
                if (this._patname != value)
                {
                    base.Dirty = true;
                    this._patname = value;
                }
            }
        }

        /// <summary>
        /// Key for LoadByPatientId and for the two insurance queries that Validate runs.
        /// </summary>
        [ColumnMapping("Patid")]
        public int PatientId
        {
            get { return (this._patid); }
            set
            {
                if (this._patid != value)
                {
                    base.Dirty = true;
                    this._patid = value;
                }
            }
        }

        /// <summary>
        /// The ApptPattern getter divides this by 5 and then by TimeBlock to get the number of
        /// pattern digits it returns. Validate passes it to the procedure unchanged.
        /// </summary>
        [ColumnMapping("Apptlen")]
        public short ApptLength
        {
            get { return (this._apptlen); }
            set
            {
                if (this._apptlen != value)
                {
                    base.Dirty = true;
                    this._apptlen = value;
                }
            }
        }

        /// <summary>
        /// Decimal amount stored in the column; it is kept out of XML, where Amount carries it in
        /// hundredths.
        /// </summary>
        [XmlIgnore]
        [ColumnMapping("Amt")]
        public decimal Amt
        {
            get { return (this._amt); }
            set
            {
                if (this._amt != value)
                {
                    base.Dirty = true;
                    this._amt = value;
                }
            }
        }

        /// <summary>
        /// Amt in hundredths as an int. The getter multiplies by 100 and truncates toward zero, so
        /// 12.345 gives 1234. The setter divides by 100, so 1999 gives 19.99. The setter writes
        /// _amt directly instead of going through Amt, so it does not raise Dirty.
        /// </summary>
        public int Amount
        {
            get { return (int)(_amt * 100); }
            set { _amt = (decimal)value / 100; }
        }

        /// <summary>
        /// Compared with the first date of the unscheduled purge filter, and tested for null there.
        /// </summary>
        [ColumnMapping("Brokendate")]
        public DateTime BrokenDate
        {
            get { return (this._brokendate); }
            set
            {
                if (this._brokendate != value)
                {
                    base.Dirty = true;
                    this._brokendate = value;
                }
            }
        }

        [ColumnMapping("Apptflag")]
        public byte ApptFlag
        {
            get { return (this._apptflag); }
            set
            {
                if (this._apptflag != value)
                {
                    base.Dirty = true;
                    this._apptflag = value;
                }
            }
        }

        /// <summary>
        /// Holds MAX_PATTERN_LEN bytes, each packing four 2-bit time slots, read and written
        /// through ApptPattern. This setter assigns without a change check and without raising
        /// Dirty.
        /// </summary>
        [XmlIgnore]
        [ColumnMapping("Pattern")]
        public byte[] Pattern
        {
            get { return (this._pattern); }
            set
            {
                this._pattern = value;
            }
        }

        [ColumnMapping("Phone")]
        public string Phone
        {
            get { return (this._phone); }
            set
            {
                if (this._phone != value)
                {
                    base.Dirty = true;
                    this._phone = value;
                }
            }
        }

        [ColumnMapping("ApptReason")]
        public string ApptReason
        {
            get { return (this._apptreason); }
            set
            {
                if (this._apptreason != value)
                {
                    base.Dirty = true;
                    this._apptreason = value;
                }
            }
        }

        /// <summary>
        /// Together with TimeMin this forms the start time. Validate sends (TimeHr * 60 + TimeMin)
        /// / 5, the start in five-minute units.
        /// </summary>
        [ColumnMapping("TimeHr")]
        public byte TimeHr
        {
            get { return (this._timehr); }
            set
            {
                if (this._timehr != value)
                {
                    base.Dirty = true;
                    this._timehr = value;
                }
            }
        }

        [ColumnMapping("TimeMin")]
        public byte TimeMin
        {
            get { return (this._timemin); }
            set
            {
                if (this._timemin != value)
                {
                    base.Dirty = true;
                    this._timemin = value;
                }
            }
        }

        [ColumnMapping("Status")]
        public byte Status
        {
            get { return (this._status); }
            set
            {
                if (this._status != value)
                {
                    base.Dirty = true;
                    this._status = value;
                }
            }
        }

        [ColumnMapping("ApptType")]
        public byte ApptType
        {
            get { return (this._appttype); }
            set
            {
                if (this._appttype != value)
                {
                    base.Dirty = true;
                    this._appttype = value;
                }
            }
        }

        /// <summary>
        /// Divisor in the ApptPattern getter; a value of 0 makes the getter return all 72 digits
        /// instead of dividing.
        /// </summary>
        [XmlIgnore]
        [ColumnMapping("TimeBlock")]
        public byte TimeBlock
        {
            get { return (this._timeblock); }
            set
            {
                if (this._timeblock != value)
                {
                    base.Dirty = true;
                    this._timeblock = value;
                }
            }
        }

        [ColumnMapping("NewPatAddrId")]
        public int NewPatAddrId
        {
            get { return (this._newpataddrid); }
            set
            {
                if (this._newpataddrid != value)
                {
                    base.Dirty = true;
                    this._newpataddrid = value;
                }
            }
        }

        [ColumnMapping("AutoUpdateCC")]
        public byte AutoUpdateCC
        {
            get { return (this._autoupdatecc); }
            set
            {
                if (this._autoupdatecc != value)
                {
                    base.Dirty = true;
                    this._autoupdatecc = value;
                }
            }
        }

        [ColumnMapping("SetAmt")]
        public byte SetAmount
        {
            get { return (this._setamt); }
            set
            {
                if (this._setamt != value)
                {
                    base.Dirty = true;
                    this._setamt = value;
                }
            }
        }

        [ColumnMapping("RefByType")]
        public byte RefByType
        {
            get { return (this._refbytype); }
            set
            {
                if (this._refbytype != value)
                {
                    base.Dirty = true;
                    this._refbytype = value;
                }
            }
        }

        [ColumnMapping("LabCaseAppt")]
        public bool LabCaseAppt
        {
            get { return (this._labcaseappt); }
            set
            {
                if (this._labcaseappt != value)
                {
                    base.Dirty = true;
                    this._labcaseappt = value;
                }
            }
        }

        /// <summary>
        /// Sent as the second parameter of the participation query, where it picks the row aliased
        /// hyg and is checked against each carrier's network list.
        /// </summary>
        [ColumnMapping("AddlProv")]
        public string AddlProv
        {
            get { return (this._addlprov); }
            set
            {
                if (this._addlprov != value)
                {
                    base.Dirty = true;
                    this._addlprov = value;
                }
            }
        }

        [ColumnMapping("RefId")]
        public int RefId
        {
            get { return (this._refid); }
            set
            {
                if (this._refid != value)
                {
                    base.Dirty = true;
                    this._refid = value;
                }
            }
        }

        /// <summary>
        /// Bit field read and written through ApptFollowup: bit n corresponds to the follow-up
        /// reason with TypeID n + 1, and only bits 0 to 11 are read back.
        /// </summary>
        [XmlIgnore]
        [ColumnMapping("FollowUp")]
        public short FollowUp
        {
            get { return (this._followup); }
            set
            {
                if (this._followup != value)
                {
                    base.Dirty = true;
                    this._followup = value;
                }
            }
        }

        /// <summary>
        /// First of 20 procedure id columns that share the same change-tracked setter.
        /// SetProcedureData reaches them by the name Codeid{n} through reflection, so these
        /// property names must keep that exact spelling.
        /// </summary>
        [XmlIgnore]
        [ColumnMapping("Codeid1")]
        public int Codeid1
        {
            get { return (this._codeId1); }
            set
            {
                if (this._codeId1 != value)
                {
                    base.Dirty = true;
                    this._codeId1 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid2")]
        public int Codeid2
        {
            get { return (this._codeId2); }
            set
            {
                if (this._codeId2 != value)
                {
                    base.Dirty = true;
                    this._codeId2 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid3")]
        public int Codeid3
        {
            get { return (this._codeId3); }
            set
            {
                if (this._codeId3 != value)
                {
                    base.Dirty = true;
                    this._codeId3 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid4")]
        public int Codeid4
        {
            get { return (this._codeId4); }
            set
            {
                if (this._codeId4 != value)
                {
                    base.Dirty = true;
                    this._codeId4 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid5")]
        public int Codeid5
        {
            get { return (this._codeId5); }
            set
            {
                if (this._codeId5 != value)
                {
                    base.Dirty = true;
                    this._codeId5 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid6")]
        public int Codeid6
        {
            get { return (this._codeId6); }
            set
            {
                if (this._codeId6 != value)
                {
                    base.Dirty = true;
                    this._codeId6 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid7")]
        public int Codeid7
        {
            get { return (this._codeId7); }
            set
            {
                if (this._codeId7 != value)
                {
                    base.Dirty = true;
                    this._codeId7 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid8")]
        public int Codeid8
        {
            get { return (this._codeId8); }
            set
            {
                if (this._codeId8 != value)
                {
                    base.Dirty = true;
                    this._codeId8 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid9")]
        public int Codeid9
        {
            get { return (this._codeId9); }
            set
            {
                if (this._codeId9 != value)
                {
                    base.Dirty = true;
                    this._codeId9 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid10")]
        public int Codeid10
        {
            get { return (this._codeId10); }
            set
            {
                if (this._codeId10 != value)
                {
                    base.Dirty = true;
                    this._codeId10 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid11")]
        public int Codeid11
        {
            get { return (this._codeId11); }
            set
            {
                if (this._codeId11 != value)
                {
                    base.Dirty = true;
                    this._codeId11 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid12")]
        public int Codeid12
        {
            get { return (this._codeId12); }
            set
            {
                if (this._codeId12 != value)
                {
                    base.Dirty = true;
                    this._codeId12 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid13")]
        public int Codeid13
        {
            get { return (this._codeId13); }
            set
            {
                if (this._codeId13 != value)
                {
                    base.Dirty = true;
                    this._codeId13 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid14")]
        public int Codeid14
        {
            get { return (this._codeId14); }
            set
            {
                if (this._codeId14 != value)
                {
                    base.Dirty = true;
                    this._codeId14 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid15")]
        public int Codeid15
        {
            get { return (this._codeId15); }
            set
            {
                if (this._codeId15 != value)
                {
                    base.Dirty = true;
                    this._codeId15 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid16")]
        public int Codeid16
        {
            get { return (this._codeId16); }
            set
            {
                if (this._codeId16 != value)
                {
                    base.Dirty = true;
                    this._codeId16 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid17")]
        public int Codeid17
        {
            get { return (this._codeId17); }
            set
            {
                if (this._codeId17 != value)
                {
                    base.Dirty = true;
                    this._codeId17 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid18")]
        public int Codeid18
        {
            get { return (this._codeId18); }
            set
            {
                if (this._codeId18 != value)
                {
                    base.Dirty = true;
                    this._codeId18 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid19")]
        public int Codeid19
        {
            get { return (this._codeId19); }
            set
            {
                if (this._codeId19 != value)
                {
                    base.Dirty = true;
                    this._codeId19 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codeid20")]
        public int Codeid20
        {
            get { return (this._codeId20); }
            set
            {
                if (this._codeId20 != value)
                {
                    base.Dirty = true;
                    this._codeId20 = value;
                }
            }
        }

        /// <summary>
        /// Procedure type for the id in Codeid1. SetProcedureData also finds it by the name
        /// Codetype{n}, and ProcedureTypes skips it whenever Codeid1 is 0.
        /// </summary>
        [XmlIgnore]
        [ColumnMapping("Codetype1")]
        public int Codetype1
        {
            get { return (this._codeType1); }
            set
            {
                if (this._codeType1 != value)
                {
                    base.Dirty = true;
                    this._codeType1 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype2")]
        public int Codetype2
        {
            get { return (this._codeType2); }
            set
            {
                if (this._codeType2 != value)
                {
                    base.Dirty = true;
                    this._codeType2 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype3")]
        public int Codetype3
        {
            get { return (this._codeType3); }
            set
            {
                if (this._codeType3 != value)
                {
                    base.Dirty = true;
                    this._codeType3 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype4")]
        public int Codetype4
        {
            get { return (this._codeType4); }
            set
            {
                if (this._codeType4 != value)
                {
                    base.Dirty = true;
                    this._codeType4 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype5")]
        public int Codetype5
        {
            get { return (this._codeType5); }
            set
            {
                if (this._codeType5 != value)
                {
                    base.Dirty = true;
                    this._codeType5 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype6")]
        public int Codetype6
        {
            get { return (this._codeType6); }
            set
            {
                if (this._codeType6 != value)
                {
                    base.Dirty = true;
                    this._codeType6 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype7")]
        public int Codetype7
        {
            get { return (this._codeType7); }
            set
            {
                if (this._codeType7 != value)
                {
                    base.Dirty = true;
                    this._codeType7 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype8")]
        public int Codetype8
        {
            get { return (this._codeType8); }
            set
            {
                if (this._codeType8 != value)
                {
                    base.Dirty = true;
                    this._codeType8 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype9")]
        public int Codetype9
        {
            get { return (this._codeType9); }
            set
            {
                if (this._codeType9 != value)
                {
                    base.Dirty = true;
                    this._codeType9 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype10")]
        public int Codetype10
        {
            get { return (this._codeType10); }
            set
            {
                if (this._codeType10 != value)
                {
                    base.Dirty = true;
                    this._codeType10 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype11")]
        public int Codetype11
        {
            get { return (this._codeType11); }
            set
            {
                if (this._codeType11 != value)
                {
                    base.Dirty = true;
                    this._codeType11 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype12")]
        public int Codetype12
        {
            get { return (this._codeType12); }
            set
            {
                if (this._codeType12 != value)
                {
                    base.Dirty = true;
                    this._codeType12 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype13")]
        public int Codetype13
        {
            get { return (this._codeType13); }
            set
            {
                if (this._codeType13 != value)
                {
                    base.Dirty = true;
                    this._codeType13 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype14")]
        public int Codetype14
        {
            get { return (this._codeType14); }
            set
            {
                if (this._codeType14 != value)
                {
                    base.Dirty = true;
                    this._codeType14 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype15")]
        public int Codetype15
        {
            get { return (this._codeType15); }
            set
            {
                if (this._codeType15 != value)
                {
                    base.Dirty = true;
                    this._codeType15 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype16")]
        public int Codetype16
        {
            get { return (this._codeType16); }
            set
            {
                if (this._codeType16 != value)
                {
                    base.Dirty = true;
                    this._codeType16 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype17")]
        public int Codetype17
        {
            get { return (this._codeType17); }
            set
            {
                if (this._codeType17 != value)
                {
                    base.Dirty = true;
                    this._codeType17 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype18")]
        public int Codetype18
        {
            get { return (this._codeType18); }
            set
            {
                if (this._codeType18 != value)
                {
                    base.Dirty = true;
                    this._codeType18 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype19")]
        public int Codetype19
        {
            get { return (this._codeType19); }
            set
            {
                if (this._codeType19 != value)
                {
                    base.Dirty = true;
                    this._codeType19 = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Codetype20")]
        public int Codetype20
        {
            get { return (this._codeType20); }
            set
            {
                if (this._codeType20 != value)
                {
                    base.Dirty = true;
                    this._codeType20 = value;
                }
            }
        }

        [ColumnMapping("Apptclass")]
        public byte ApptClass
        {
            get { return (this._apptclass); }
            set
            {
                if (this._apptclass != value)
                {
                    base.Dirty = true;
                    this._apptclass = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("RscType3")]
        public byte RscType3
        {
            get { return (this._rsctype3); }
            set
            {
                if (this._rsctype3 != value)
                {
                    base.Dirty = true;
                    this._rsctype3 = value;
                }
            }
        }

        [ColumnMapping("StaffId")]
        public string StaffId
        {
            get { return (this._staffid); }
            set
            {
                if (this._staffid != value)
                {
                    base.Dirty = true;
                    this._staffid = value;
                }
            }
        }

        /// <summary>
        /// Compared with the second date of the unscheduled purge filter, which applies only to
        /// rows with no broken date.
        /// </summary>
        [XmlIgnore]
        [ColumnMapping("ModifiedDate")]
        public DateTime ModifiedDate
        {
            get { return (this._modifieddate); }
            set
            {
                if (this._modifieddate != value)
                {
                    base.Dirty = true;
                    this._modifieddate = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Createdate")]
        public DateTime CreateDate
        {
            get { return (this._createdate); }
            set
            {
                if(this._createdate != value)
                {
                    base.Dirty = true;
                    this._createdate = value;
                }
            }
        }

        [ColumnMapping("Createdbyuserid")]
        public string CreatedByUserId
        {
            get { return (this._createdbyuserid); }
            set
            {
                if (this._createdbyuserid != value)
                {
                    base.Dirty = true;
                    this._createdbyuserid = value;
                }
            }
        }

        [ColumnMapping("Pinboard")]
        public byte Pinboard
        {
            get { return (this._pinboard); }
            set
            {
                if (this._pinboard != value)
                {
                    base.Dirty = true;
                    this._pinboard = value;
                }
            }
        }

        [ColumnMapping("Workstationid")]
        public byte WorkstationId
        {
            get { return (this._workstationid); }
            set
            {
                if (this._workstationid != value)
                {
                    base.Dirty = true;
                    this._workstationid = value;
                }
            }
        }

        [ColumnMapping("Orgdate")]
        public DateTime OrgDate
        {
            get { return (this._orgdate); }
            set
            {
                if (this._orgdate != value)
                {
                    base.Dirty = true;
                    this._orgdate = value;
                }
            }
        }

        [ColumnMapping("Orgtimehr")]
        public byte OrgTimeHr
        {
            get { return (this._orgtimehr); }
            set
            {
                if (this._orgtimehr != value)
                {
                    base.Dirty = true;
                    this._orgtimehr = value;
                }
            }
        }

        [ColumnMapping("Orgtimemin")]
        public byte OrgTimeMin
        {
            get { return (this._orgtimemin); }
            set
            {
                if (this._orgtimemin != value)
                {
                    base.Dirty = true;
                    this._orgtimemin = value;
                }
            }
        }

        [XmlIgnore]
        [ColumnMapping("Reserved")]
        public string Reserved
        {
            get { return (this._reserved); }
            set
            {
                if (this._reserved != value)
                {
                    base.Dirty = true;
                    this._reserved = value;
                }
            }
        }

        [ColumnMapping("IsNewPatient")]
        public bool IsNewPatient
        {
            get { return (this._isNewPatient); }
            set
            {
                if (this._isNewPatient != value)
                {
                    base.Dirty = true;
                    this._isNewPatient = value;
                }
            }
        }

        /// <summary>
        /// The setter keeps at most the first four characters, so "ABCDEF" is stored as "ABCD",
        /// while null or shorter values are stored as given. Delete sends an empty string when this
        /// is null; Break sends it as it is.
        /// </summary>
        public string ExecutingUser
        {
            get { return (this._executingUser); }
            set
            {
                this._executingUser = value;
                if (null != value && value.Length > 4)
                    this._executingUser = value.Substring(0, 4);
            }
        }

        /// <summary>
        /// Plain value with no column mapping and no Dirty tracking.
        /// </summary>
        public int IntlToothNumbering
        {
            get { return (this._intlToothNum); }
            set { this._intlToothNum = value; }
        }

        #region Record Filter Helpers
        /// <summary>
        /// Both overloads run the same filter on PatId; they differ only in taking the IConnection
        /// interface or the concrete Connection type.
        /// </summary>
        public static EntityCollection<AppointmentRecord> GetAppointmentsForPatient(IConnection con, int patientId)
        {
            return EntityCollection<AppointmentRecord>.LoadByFilter(con, SELBY_PATID, patientId);
        }

        public static EntityCollection<AppointmentRecord> GetAppointmentsForPatient(Connection con, int patientId)
        {
            return EntityCollection<AppointmentRecord>.LoadByFilter(con, SELBY_PATID, patientId);
        }

        /// <summary>
        /// Returns appointments with broken class 0 whose ApptDate is strictly earlier than
        /// apptDate.
        /// </summary>
        public static EntityCollection<AppointmentRecord> GetUnbrokenAppointmentsLessThanDate(Connection con, DateTime apptDate)
        {
            return EntityCollection<AppointmentRecord>.LoadByFilter(con, SEL_UNBROKEN_LT_DATE, apptDate);
        }

        /// <summary>
        /// brokenDate fills the first placeholder and modifiedDate the second, matching the order
        /// of the parameter names on the filter.
        /// </summary>
        public static EntityCollection<AppointmentRecord> GetUnscheduledAppointmentsLessThanDate(Connection con, DateTime brokenDate, DateTime modifiedDate)
        {
            return EntityCollection<AppointmentRecord>.LoadByFilter(con, SEL_PURGE_UNSCHEDULED_LT_DATE, brokenDate, modifiedDate);
        }
        #endregion

        #region ApptProcedureInfo Set/Get
        /// <summary>
        /// 18 bytes at four slots per byte give the 72 slots that ApptPattern reads and writes.
        /// </summary>
        public const int MAX_PATTERN_LEN = 18;

        /// <summary>
        /// Collects the non-zero ids from slots 1 to 20 in slot order, dropping empty slots so the
        /// list is compacted. With Codeid1 = 5, Codeid2 = 0 and Codeid3 = 9 the result is [5, 9].
        /// </summary>
        private List<int> ProcedureIds
        {
            get
            {
                List<int> ids = new List<int>();
                if (0 != _codeId1) ids.Add(_codeId1);
                if (0 != _codeId2) ids.Add(_codeId2);
                if (0 != _codeId3) ids.Add(_codeId3);
                if (0 != _codeId4) ids.Add(_codeId4);
                if (0 != _codeId5) ids.Add(_codeId5);
                if (0 != _codeId6) ids.Add(_codeId6);
                if (0 != _codeId7) ids.Add(_codeId7);
                if (0 != _codeId8) ids.Add(_codeId8);
                if (0 != _codeId9) ids.Add(_codeId9);
                if (0 != _codeId10) ids.Add(_codeId10);
                if (0 != _codeId11) ids.Add(_codeId11);
                if (0 != _codeId12) ids.Add(_codeId12);
                if (0 != _codeId13) ids.Add(_codeId13);
                if (0 != _codeId14) ids.Add(_codeId14);
                if (0 != _codeId15) ids.Add(_codeId15);
                if (0 != _codeId16) ids.Add(_codeId16);
                if (0 != _codeId17) ids.Add(_codeId17);
                if (0 != _codeId18) ids.Add(_codeId18);
                if (0 != _codeId19) ids.Add(_codeId19);
                if (0 != _codeId20) ids.Add(_codeId20);
                return ids;
            }
        }

        /// <summary>
        /// Tests each slot's id, not its type, so this list has the same length and order as
        /// ProcedureIds. In the example above it holds Codetype1 and Codetype3, and the type of a
        /// slot whose id is 0 is never included.
        /// </summary>
        private List<int> ProcedureTypes
        {
            get
            {
                List<int> types = new List<int>();
                if (0 != _codeId1) types.Add(_codeType1);
                if (0 != _codeId2) types.Add(_codeType2);
                if (0 != _codeId3) types.Add(_codeType3);
                if (0 != _codeId4) types.Add(_codeType4);
                if (0 != _codeId5) types.Add(_codeType5);
                if (0 != _codeId6) types.Add(_codeType6);
                if (0 != _codeId7) types.Add(_codeType7);
                if (0 != _codeId8) types.Add(_codeType8);
                if (0 != _codeId9) types.Add(_codeType9);
                if (0 != _codeId10) types.Add(_codeType10);
                if (0 != _codeId11) types.Add(_codeType11);
                if (0 != _codeId12) types.Add(_codeType12);
                if (0 != _codeId13) types.Add(_codeType13);
                if (0 != _codeId14) types.Add(_codeType14);
                if (0 != _codeId15) types.Add(_codeType15);
                if (0 != _codeId16) types.Add(_codeType16);
                if (0 != _codeId17) types.Add(_codeType17);
                if (0 != _codeId18) types.Add(_codeType18);
                if (0 != _codeId19) types.Add(_codeType19);
                if (0 != _codeId20) types.Add(_codeType20);
                return types;
            }
        }

        /// <summary>
        /// Pairs ids and types by index into ApptProcedureInfo entries. Both lists come from the
        /// same non-zero id test, so they are equal in length and the loop covers every filled
        /// slot.
        /// </summary>
        [XmlArray("ProcCodeList"), XmlArrayItem("ProcCode")]
        public List<ApptProcedureInfo> Procedures
        {
            get
            {
                List<ApptProcedureInfo> information = new List<ApptProcedureInfo>();
                List<int> ids = ProcedureIds;
                List<int> types = ProcedureTypes;
                for (int i = 0; i < ids.Count && i < types.Count; ++i)
                {
                    if (0 == ids[i]) break;
                    information.Add(new ApptProcedureInfo(ids[i], types[i]));
                }

                return information;
            }
            // Splits each entry into PID and PType and passes the two lists to SetProcedureData,
            // which rewrites all 20 slots. Slots past the number of entries are therefore cleared
            // to 0, and a null value throws in the foreach.
            set
            {
                List<int> ids = new List<int>();
                List<int> types = new List<int>();
                foreach (ApptProcedureInfo info in value)
                {
                    ids.Add(info.PID);
                    types.Add(info.PType);
                }
                SetProcedureData(ids, types);
            }
        }

        /// <summary>
        /// Pads both lists in place with zeros to at least 20 entries, so the caller's lists are
        /// changed. It then sets Codeid{n} and Codetype{n} for n = 1 to 20 through reflection. The
        /// property setters run, so Dirty is raised for each slot that changes. Entries beyond the
        /// 20th are ignored, and a null list throws.
        /// </summary>
        public void SetProcedureData(List<int> procids, List<int> proctypes)
        {
            Type t = this.GetType();
            while (procids.Count < 20) procids.Add(0);
            while (proctypes.Count < 20) proctypes.Add(0);
            // Both lists are at least 20 long at this point, so i < 20 is the bound that ends the
            // loop.
            for (int i = 0; i < procids.Count && i < proctypes.Count && i < 20; i++)
            {
                int procid = procids[i];
                int typeid = proctypes[i];
                // The slot number is i + 1 because the properties are numbered from 1.
                string idm = String.Format("Codeid{0}", i + 1);
                string typm = String.Format("Codetype{0}", i + 1);
                t.InvokeMember(idm, BindingFlags.SetProperty, null, this, new object[] { procid });
                t.InvokeMember(typm, BindingFlags.SetProperty, null, this, new object[] { typeid });
            }   
        }
        #endregion

        #region Pattern Set/Get
        /// <summary>
        /// The getter turns each byte of Pattern into four digits through BuildPatternEnum, one
        /// digit per time slot, so 18 bytes yield 72 digits before trimming.
        /// </summary>
        public string ApptPattern
        {
            get
            {
                 StringBuilder strBuilder = new StringBuilder();
                foreach (byte ptrn in this.Pattern)
                {
                    strBuilder.Append(BuildPatternEnum(ptrn));
                }

                // With TimeBlock 0 all 72 digits are returned. ToString(0, 72) throws unless
                // Pattern held at least 18 bytes, and a null Pattern throws in the foreach above.
                if (this.TimeBlock == 0)
                {
                    return (strBuilder.ToString(0, 72));
                }
                else
                {
                    // Otherwise the digit count is ApptLength / 5 / TimeBlock with integer
                    // division, capped at 72. A 60-minute appointment gives 12 digits with
                    // TimeBlock 1 and 6 with TimeBlock 2, and 45 minutes with TimeBlock 2 gives 4.
                    return (strBuilder.ToString(0, Math.Min(this.ApptLength / 5 / this.TimeBlock, 72)));
                }
            }
            set
            {
                // A fresh array is filled every time, so no bits from the previous pattern carry
                // over.
                byte[] pattern = new byte[(MAX_PATTERN_LEN)];
                Type t = this.GetType();

                int byteNumber = 0;
                byte pBits = 0;
                byte tBits = 0;
                // Walks all 72 slots. byteNumber advances with i, so byteNumber % 4 is the slot
                // within a byte and byteNumber / 4 is the byte index, at most 17.
                for (int i = 0; i < 72; ++i)
                {
                    // The character index is i / 4, so each character of value fills four
                    // consecutive slots, a whole byte. Slots past value.Length * 4 default to '2'.
                    // For value "1", byte 0 becomes 0x55 and bytes 1 to 17 become 0xAA, which the
                    // getter reads back as "1111" followed by groups of "2222". A null value
                    // throws on Length.
                    char ptrn = '2';
                    if (i < (value.Length * 4))
                        ptrn = value[i / 4];

                    //if we're building the first time slot of the byte, clear the bits
                    if (byteNumber % 4 == 0)
                        pBits = 0x00;

                    // Only '1' and '2' set bits. Any other character is written to the console and
                    // leaves that slot's two bits at zero, which the getter reads back as the
                    // digit 0.
                    switch (ptrn)
                    {
                        // '1' sets the lower bit of the slot's pair: 0x40, 0x10, 0x04 and 0x01 for
                        // slots 0 to 3 of the byte, so four '1' slots make 0x55.
                        case '1':
                            //pattern 1 is, operator 1 block, resource 2 block                            
                            switch (byteNumber % 4)
                            {
                                case 0:
                                    tBits = 0x40;
                                    break;
                                case 1:
                                    tBits = 0x10;
                                    break;
                                case 2:
                                    tBits = 0x04;
                                    break;
                                case 3:
                                    tBits = 0x01;
                                    break;
                                default:
                                    Console.WriteLine("Undefined pattern encountered in AppointmentRecord.");
                                    break;
                            }
                            //OR the byte with the operator block
                            pBits |= tBits;
                            break;
                        // '2' sets the upper bit of the pair: 0x80, 0x20, 0x08 and 0x02, so four
                        // '2' slots make 0xAA and a '1' followed by three '2' slots makes 0x6A.
                        case '2':
                            //pattern 2 is, operator 2 block, resource 1 block
                            switch (byteNumber % 4)
                            {
                                case 0:
                                    tBits = 0x80;
                                    break;
                                case 1:
                                    tBits = 0x20;
                                    break;
                                case 2:
                                    tBits = 0x08;
                                    break;
                                case 3:
                                    tBits = 0x02;
                                    break;
                                default:
                                    Console.WriteLine("Undefined pattern encountered in AppointmentRecord.");
                                    break;
                            }
                            //OR the byte with the operator block
                            pBits |= tBits;
                            break;
                        default:
                            Console.WriteLine("Undefined pattern encountered in AppointmentRecord.");
                            break;
                    }
                    // The byte is stored after every slot, so the write at slot 3 of each byte
                    // carries all four slots' bits. The bound check passes for every one of the 72
                    // slots.
                    if (byteNumber / 4 < MAX_PATTERN_LEN)
                        pattern[(byteNumber / 4)] = pBits;

                    ++byteNumber;
                }
                string pm = "Pattern";
                // Assigns through the Pattern property by name with reflection, rather than
                // writing _pattern directly.
                t.InvokeMember(pm, BindingFlags.SetProperty, null, this, new object[] { pattern });
            }
        }

        /// <summary>
        /// Reads bits 0 to 7. The bit pair (2k, 2k + 1) fills digit 3 - k, the even bit adding 1
        /// and the odd bit adding 2, so each digit is 0 to 3 and the most significant pair comes
        /// first. For example 0x96 (bits 7, 4, 2 and 1) gives "2112", 0x55 gives "1111" and 0xC0
        /// gives "3000".
        /// </summary>
        private string BuildPatternEnum(byte pattern)
        {
            List<int> patternbytes = new List<int>();
            for (int i = 0; i < 4; i++)
                patternbytes.Add(0);

            string returnString = String.Empty;

            for (int i = 0; i < 8; i++)
            {
                int bit = pattern & (1 << i);
                // Masking with 1 << i leaves either 0 or exactly 2^i, so the whole test amounts to
                // "bit i is set".
                if (bit != 0 && (bit == Math.Pow(2, i)))
                {
                    int index = (3 - (i / 2));
                    if (i % 2 == 0)
                        patternbytes[index] += 1;
                    else
                        patternbytes[index] += 2;
                }
            }
            foreach (int pbyte in patternbytes)
            {
                returnString += pbyte.ToString();
            }

            return returnString;
        }
        #endregion

		#region ApptFollowupReason Get
        /// <summary>
        /// The getter produces one reason with TypeID i + 1 for each set bit i in 0 to 11, in
        /// ascending order. FollowUp 0x0005 gives TypeIDs 1 and 3, and bits 12 and above are never
        /// reported.
        /// </summary>
        [XmlArray("FollowupList"), XmlArrayItem("Followup")]
        public List<ApptFollowupReason> ApptFollowup
        {
            get
            {
                List<ApptFollowupReason> followupReasons = new List<ApptFollowupReason>();
                for (int i = 0; i < 12; i++)
                {
                    if ((FollowUp & (1 << i)) == Math.Pow(2, i))
                        followupReasons.Add(new ApptFollowupReason(i + 1, true));
                }
                return (followupReasons);

            }
            // The setter ORs in bit TypeID - 1 for each reason, so TypeID 1 maps to 0x0001 and
            // TypeID 3 to 0x0004. Duplicates set the same bit once and an empty list gives 0. The
            // result goes through FollowUp, so Dirty is raised only on a change. A TypeID above 12
            // sets a bit the getter ignores.
            set
            {
                short followup = 0;
                foreach (ApptFollowupReason reason in value)
                {
                    short bit = (short)(1 << (reason.TypeID - 1));
                    followup = (short)(followup | bit);
                }
                FollowUp = followup;
            }
        }
        #endregion

        #region Appointment Validation
        /// <summary>
        /// Makes three round trips on con: the resource procedure, the participation query and the
        /// missing-tooth query. The returned list holds one flag per problem found and is empty
        /// when all checks pass. Procedure flags come first in a fixed order, then
        /// ParticipationInvalid, then MissingToothClause.
        /// </summary>
        public List<EApptRscFlags> Validate(IConnection con, bool usePerfectDay)
        {
            // _appttime is the start in five-minute units, so 9:30 gives (9 * 60 + 30) / 5 = 114.
            // _existingApptId is this ApptId, which is 0 for an appointment not yet created.
            SPParamTuple[] tuples1 = {new SPParamTuple("_op", this.OpId),
                              new SPParamTuple("_prov", this.ProviderId),
                              new SPParamTuple("_apptdate", this.ApptDate),
                              new SPParamTuple("_appttime", (this.TimeHr * 60 +this.TimeMin)/5),
                              new SPParamTuple("_apptlen", this.ApptLength),
                              new SPParamTuple("_appttype", this.ApptType),
                              new SPParamTuple("_isPerfectDay", usePerfectDay),
                              new SPParamTuple("_pattern", this.Pattern),
                              new SPParamTuple("_block", this.TimeBlock),
                              new SPParamTuple("_existingApptId", this.ApptId)};

            // The ten placeholders are filled in the order of tuples1, so the array order has to
            // match the procedure's parameter order.
            List<Object> vals1 = con.ExecuteSQLQuerySelect("call admin.rs_validaterscuse(?,?,?,?,?,?,?,?,?,?)", tuples1);

            List<EApptRscFlags> returnValue = new List<EApptRscFlags>();

            ReadValidationStoredProcedureResult(vals1, returnValue);

            // Both insurance checks run even when the resource check already found problems, so
            // every issue is reported in one pass.
            bool showPartMessage = ShowParticipatingProviderMessage(PatientId, ProviderId, AddlProv, con);
            bool showMissingToothClauseMessage = ShowMissingToothClauseMessage(PatientId, con);

            //Was there a participation issue?
            if (showPartMessage)
            {
                returnValue.Add(EApptRscFlags.ParticipationInvalid);
            }

            if (showMissingToothClauseMessage)
            {
                returnValue.Add(EApptRscFlags.MissingToothClause);
            }

            return returnValue;
        }

        /// <summary>
        /// Expects exactly one row; a null list or any other row count throws
        /// ArgumentNullException. Columns 10, 3, 2, 4, 8 and 9 signal a problem when true, and
        /// columns 1, 5, 0, 7 and 6 when false. Each column is unboxed as bool, so a DBNull in the
        /// row throws InvalidCastException.
        /// </summary>
        private static void ReadValidationStoredProcedureResult(List<object> input, List<EApptRscFlags> returnValue)
        {
            if (input == null || input.Count != 1) throw new ArgumentNullException("input");
            List<Object> vals = (List<Object>) input[0];

            // Flags are appended in the order of these tests, and callers receive them in this
            // order.
            if ((bool) vals[10])
                returnValue.Add(EApptRscFlags.IncorrectProvType);
            if ((bool) vals[3])
                returnValue.Add(EApptRscFlags.OutFromWrkSchd);
            if (!((bool)vals[1]))
                returnValue.Add(EApptRscFlags.OutFromOpSchd);
            if (!((bool)vals[5]))
                returnValue.Add(EApptRscFlags.OutFromProvSchd);
            if (!((bool)vals[0]))
                returnValue.Add(EApptRscFlags.OutFromResource);
            if ((bool)vals[2])
                returnValue.Add(EApptRscFlags.MiscNotAvail);
            if ((bool)vals[4])
                returnValue.Add(EApptRscFlags.OpLocked);
            if ((bool)vals[8])
                returnValue.Add(EApptRscFlags.OpInMaintainance);
            if ((bool)vals[9])
                returnValue.Add(EApptRscFlags.OpDayClosed);
            if (!((bool)vals[7]))
                returnValue.Add(EApptRscFlags.PersonalAppt);
            if (!((bool)vals[6]))
                returnValue.Add(EApptRscFlags.OutSchedule);
        }

        /// <summary>
        /// Returns true when the patient's primary carrier has a true missing-tooth clause, or, if
        /// not, when the secondary carrier has one. The left joins yield DBNull for a missing
        /// insured or carrier, which counts as no clause. With no patient row the result is false.
        /// </summary>
        private static bool ShowMissingToothClauseMessage(int patId, IConnection con)
        {
            bool issue = false;
            string sql = "SELECT priCarrier.missingtoothclause AS priMissingClause, "
            + " secCarrier.missingtoothclause AS secMissingClause"
            + " FROM admin.patient"
            + " LEFT JOIN admin.insured pri ON pri.insuredid = patient.priminsuredid"
            + " LEFT JOIN admin.insCarrier priCarrier ON priCarrier.insid = pri.insplanid"
            + " LEFT JOIN admin.insured sec ON sec.insuredId = patient.secinsuredId"
            + " LEFT JOIN admin.insCarrier secCarrier ON secCarrier.insid = sec.insplanid"
            + " where patId = ?";

            SPParamTuple[] param = new SPParamTuple[] { new SPParamTuple( "_patId", patId ) };
            List<Object> vals = con.ExecuteSQLQuerySelect(sql, param);

            // Only the first row is read; the query filters on a single patient id.
            if (vals != null && vals.Count > 0)
            {
                List<Object> temp = (List<Object>)vals[0];

                bool priClauseExists = (temp[0] != DBNull.Value ? true : false);
                bool secClauseExists = (temp[1] != DBNull.Value ? true : false);

                if(priClauseExists)
                {
                    issue = Convert.ToBoolean(temp[0]);
                }
                // The secondary carrier is consulted only when the primary did not already report
                // a clause, so a false primary value does not hide a true secondary one.
                if(!issue && secClauseExists)
                {
                    issue = Convert.ToBoolean(temp[1]);
                }
            }
            return issue;
        }

        /// <summary>
        /// Returns true when a carrier requires network participation and the provider is missing
        /// from that carrier's network list. It also returns true in that case when the additional
        /// provider is found but missing from the list. The primary carrier is checked before the
        /// secondary.
        /// </summary>
        private static bool ShowParticipatingProviderMessage(int patId, string newProv, string newAddlProv, IConnection con)
        {
            // First get relevant provider info
            String sql = "select pricarrier.providerparticipation as priprovpart, priProv.UniqueProvId as PriProvPartId, seccarrier.providerparticipation as secProvPart, secProv.UniqueProvId as SecProvPartId,"
            + " hyg.rscid as hyg, priHyg.UniqueProvId as PriHygPartId, SecHyg.UniqueProvId as SecHygPartId"
            + " from admin.Patient"
            + " LEFT JOIN admin.RSC provider ON provider.rscid = ? AND provider.rsctype = 1"
            + " LEFT JOIN admin.RSC hyg ON hyg.rscid = ? AND provider.rsctype = 1"
            + " LEFT JOIN admin.insured pri ON pri.insuredid = patient.priminsuredid"
            + " LEFT JOIN admin.insCarrier priCarrier ON priCarrier.insid = pri.insplanid"
            + " LEFT JOIN admin.INS_NetworkProviders priProv on priCarrier.insid = priProv.planid and provider.uniquerscid = priProv.UniqueProvId"
            + " LEFT JOIN admin.INS_NetworkProviders priHyg on priCarrier.insid = priHyg.planid and hyg.uniquerscid = priHyg.uniqueProvID"
            + " LEFT JOIN admin.insured sec ON sec.insuredId = patient.secinsuredId"
            + " LEFT JOIN admin.insCarrier secCarrier ON secCarrier.insid = sec.insplanid"
            + " LEFT JOIN admin.INS_NetworkProviders secProv on secCarrier.insid = secProv.planid and provider.uniquerscid = secProv.UniqueProvId"
            + " LEFT JOIN admin.INS_NetworkProviders secHyg on secCarrier.insid = secHyg.planid and hyg.uniquerscid = secHyg.uniqueProvID"
            + " WHERE Patient.patId = ?";

            // The placeholders are positional: the first two are in the two RSC joins and the
            // third is in WHERE, so the tuple order (provider, additional provider, patient) must
            // stay. Null provider ids are sent as empty strings.
            SPParamTuple[] param = new SPParamTuple[] {
                new SPParamTuple( "_newProv", newProv ?? String.Empty ),
                new SPParamTuple( "_newAddlProv", newAddlProv ?? String.Empty ),
                new SPParamTuple( "_patId", patId ) };
            List<Object> vals = con.ExecuteSQLQuerySelect(sql, param);

            if (vals != null && vals.Count > 0)
            {
                // Row columns: 0 primary participation, 1 provider in the primary network, 2
                // secondary participation, 3 provider in the secondary network, 4 additional
                // provider row, 5 additional provider in the primary network, 6 additional
                // provider in the secondary network.
                List<Object> provinfo = (List<Object>)vals[0];

                //Primary Carrier Decisions
                bool priProvHasNetwork = provinfo[0] != DBNull.Value && ((sbyte)provinfo[0] == 1);
                // The participation columns are unboxed as sbyte, so they must arrive boxed as
                // exactly that type or the cast throws. Only the value 1 counts as requiring
                // participation; DBNull counts as not requiring it.
                bool secProvHasNetwork = provinfo[2] != DBNull.Value && ((sbyte)provinfo[2] == 1);

                // Returns as soon as the primary carrier shows a gap. The secondary is checked
                // only when the primary has no gap or does not require participation.
                if (priProvHasNetwork)
                {
                    //Check the provider
                    if((provinfo[1] == DBNull.Value) ||
                        //Have to check the Addl prov only if its here.
                        (provinfo[4] != DBNull.Value && provinfo[5] == DBNull.Value))
                    {
                        return (true);
                    }
                }

                if (secProvHasNetwork)
                {
                    //Check the provider
                    if ((provinfo[3] == DBNull.Value) ||
                        //Have to check the Addl prov only if its here.
                        (provinfo[4] != DBNull.Value && provinfo[6] == DBNull.Value))
                    {
                        return (true);
                    }
                }
            }

            // Reached when there is no row or neither carrier shows a gap.
            return (false);
        }
        #endregion

        /// <summary>
        /// Integer dates are converted with RALLATODateConverter, but 0 is passed through as
        /// DateTime.MinValue instead of being converted. The overload called next always creates
        /// its own connection.
        /// </summary>
        public static bool ValidateEventTimeBlockRSC(int startTimeUnit, int endTimeUnit, int startDate, int endDate, string oplist, bool bAllDayChecked, byte bCheckedDays, bool bPerfectEnabled, int oldEventID = 0)
        {
            DateTime sDate = DateTime.MinValue;
            DateTime eDate = DateTime.MinValue;

            if (0 != startDate)
                sDate = RALLATODateConverter.ToDateTime(startDate);
            if (0 != endDate)
                eDate = RALLATODateConverter.ToDateTime(endDate);
            return ValidateEventTimeBlockRSC(startTimeUnit, endTimeUnit, sDate, eDate, oplist, bAllDayChecked, bCheckedDays, bPerfectEnabled, oldEventID);
        }

        /// <summary>
        /// Asks the time-block procedure whether the event fits, and returns the bool in the first
        /// column of the first row, or false when nothing comes back. When pcon is null a
        /// connection is created here and disposed after the query; a caller's connection is left
        /// open.
        /// </summary>
        public static bool ValidateEventTimeBlockRSC(int startTimeUnit, int endTimeUnit, DateTime startDate, DateTime endDate, string oplist, bool bAllDayChecked, byte bCheckedDays, bool bPerfectEnabled, int oldEventID, Connection pcon = null)
        {
            bool returnValue = false;

            bool createdInternal = false;
            Connection con = null == pcon ? con = new Manager().CreateConnection() : pcon;
            if (null == pcon) createdInternal = true;

            List<Object> vals;
            SPParamTuple[] tuples1 = {
                                   new SPParamTuple("_stime", startTimeUnit),
                                   new SPParamTuple("_etime", endTimeUnit),
                                   new SPParamTuple("_sdate", startDate),
                                   new SPParamTuple("_edate", endDate),
                                   new SPParamTuple("_selops", oplist),
                                   new SPParamTuple("_allChecked", bAllDayChecked),
                                   new SPParamTuple("_bCheckedDays", bCheckedDays),
                                   new SPParamTuple("_isPerfect", bPerfectEnabled),
                                   new SPParamTuple("_oldId", oldEventID)
                               };
            //vals 1 will always have a return value, even though it is blank.

            String strQuery = String.Format("call {0}(?,?,?,?,?,?,?,?,?)", "admin.rs_validatersceventtimeblocks");

            // The nine placeholders take tuples1 in order, so the start and end time units come
            // before the dates.
            vals = con.ExecuteSQLQuerySelect(strQuery, tuples1);
            if (null != vals && vals.Count > 0)
            {
                returnValue = (bool)(vals[0] as List<Object>)[0];
            }

            if(createdInternal)
                con.Dispose();
            return returnValue;
        }

        /// <summary>
        /// Converts non-zero integer dates with RALLATODateConverter and leaves 0 as
        /// DateTime.MinValue. It then calls the DateTime overload without a connection, so that
        /// overload creates and disposes its own.
        /// </summary>
        public static List<Tuple<String, DateTime>> ValidateEventOperatoryRSC(int sTimeUnit, int eTimeUnit, int startDate, int endDate, string oplist, bool bAllDayChecked, byte bCheckedDays, bool bPerfectEnabled, int oldEventID = 0)
        {
            DateTime sDate = DateTime.MinValue;
            DateTime eDate = DateTime.MinValue;

            if (0 != startDate)
                sDate = RALLATODateConverter.ToDateTime(startDate);
            if (0 != endDate)
                eDate = RALLATODateConverter.ToDateTime(endDate);
            return ValidateEventOperatoryRSC(sTimeUnit, eTimeUnit, sDate, eDate, oplist, bAllDayChecked, bCheckedDays, bPerfectEnabled, oldEventID);
        }

        /// <summary>
        /// Calls the same admin.rs_validatersceventtimeblocks procedure as
        /// ValidateEventTimeBlockRSC but reads every row instead of a single bool. When pcon is
        /// null a connection is created and disposed here.
        /// </summary>
        public static List<Tuple<String, DateTime>> ValidateEventOperatoryRSC(int sTimeUnit, int eTimeUnit, DateTime startDate, DateTime endDate, string oplist, bool bAllDayChecked, byte bCheckedDays, bool bPerfectEnabled, int oldEventID, Connection pcon = null)
        {
            List<Tuple<String, DateTime>> returnValue = new List<Tuple<String, DateTime>>();

            bool createdInternal = false;
            Connection con = null == pcon ? con = new Manager().CreateConnection() : pcon;
            if (null == pcon) createdInternal = true;

            List<Object> vals;
            SPParamTuple[] tuples1 = {
                                   new SPParamTuple("_stime", sTimeUnit),
                                   new SPParamTuple("_etime", eTimeUnit),
                                   new SPParamTuple("_sdate", startDate),
                                   new SPParamTuple("_edate", endDate),
                                   new SPParamTuple("_selops", oplist),
                                   new SPParamTuple("_allChecked", bAllDayChecked),
                                   new SPParamTuple("_bCheckedDays", bCheckedDays),
                                   new SPParamTuple("_isPerfect", bPerfectEnabled),
                                   new SPParamTuple("_oldId", oldEventID)
                               };
            //vals 1 will always have a return value, even though it is blank.

            String strQuery = String.Format("call {0}(?,?,?,?,?,?,?,?,?)", "admin.rs_validatersceventtimeblocks");

            vals = con.ExecuteSQLQuerySelect(strQuery, tuples1);
            if (null != vals && vals.Count > 0)
            {
                // Column 1 of each row is cast to string and column 0 to DateTime, and they are
                // stored in that swapped order in the tuple. Elements that are not row lists are
                // skipped, and an empty result gives an empty list.
                foreach (object date in vals)
                {
                    if (date is List<Object>)
                    {
                        Tuple<String, DateTime> tup = new Tuple<string, DateTime>((String)(date as List<Object>)[1], (DateTime)(date as List<Object>)[0]);
                        returnValue.Add(tup);
                    }
                }
            }

            if (createdInternal)
                con.Dispose();
            return returnValue;
        }

        /// <summary>
        /// Converts non-zero integer dates, leaving 0 as DateTime.MinValue, and calls the DateTime
        /// overload without a connection.
        /// </summary>
        public static bool WriteEventRSC(string newop, string newprov, int newdate, int newtime, int newlen,
                                          string oldop, string oldprov, int olddate, int oldtime, int oldlen)
        {
            DateTime nDate = DateTime.MinValue;
            DateTime oDate = DateTime.MinValue;

            if (0 != newdate)
                nDate = RALLATODateConverter.ToDateTime(newdate);
            if (0 != olddate)
                oDate = RALLATODateConverter.ToDateTime(olddate);
            return WriteEventRSC(newop, newprov, nDate, newtime, newlen, oldop, oldprov, oDate, oldtime, oldlen);
        }

        /// <summary>
        /// Passes the old placement first and the new one second, the reverse of this method's
        /// parameter order. Only the date part of each DateTime is sent, so a time of day in
        /// newdate or olddate is dropped. Returns true or throws.
        /// </summary>
        public static bool WriteEventRSC(string newop, string newprov, DateTime newdate, int newtime, int newlen,
        string oldop, string oldprov, DateTime olddate, int oldtime, int oldlen, Connection pcon = null)
        {
            bool returnValue = false;

            bool createdInternal = false;
            Connection con = pcon;
            try
            {
                // The connection is created inside try, so the finally block also closes and
                // disposes it when the procedure call fails.
                if (null == pcon) { createdInternal = true; con = new Manager().CreateConnection(); }

                SPParamTuple[] tuples1 = {
                                   new SPParamTuple("_orgOp", oldop),
                                   new SPParamTuple("_orgProv", oldprov),
                                   new SPParamTuple("_orgDate", olddate.Date),
                                   new SPParamTuple("_orgTime", oldtime),
                                   new SPParamTuple("_orgLength", oldlen),
                                   new SPParamTuple("_newOp", newop),
                                   new SPParamTuple("_newProv", newprov),
                                   new SPParamTuple("_newDate", newdate.Date),
                                   new SPParamTuple("_newTime", newtime),
                                   new SPParamTuple("_newLength", newlen)};

                String strQuery = String.Format("call {0}(?,?,?,?,?,?,?,?,?,?)", "admin.rs_rscwriteevent");
                con.ExecuteSQLNonQuery(strQuery, tuples1);
                returnValue = true;
            }
            catch (Exception ex)
            {
                // The exception is converted, written to the console, and rethrown, so callers
                // never see false from a failed write.
                ex = ExceptionConverter.ConvertVeltalinException(ex);
                Console.WriteLine("An exception occured executing Write Appt RSC: " + ex.Message);
                throw ex;
            }
            finally
            {
                // Only a connection created here is closed and disposed; a caller's connection
                // stays open for the caller.
                if (createdInternal && (null != con))
                {
                    if (con.IsConnectionOpen())
                    {
                        con.Close();
                    }
                    con.Dispose();
                }
            }

            return returnValue;
        }
 
        #region extended procedures
        // Simple call to create an appointment.
        private static bool CreateAsNewAppointment(AppointmentRecord rec, IConnection pcon, String note = null)
        {
            //Load Connections
            IConnection con = pcon;
            List<Object> vals1 = null;
            List<Object> vals = null;

            // Serializes the whole record with XMLisfier, so only members not marked XmlIgnore are
            // sent. The optional note is sent as DBNull when absent, so the procedure receives SQL
            // NULL.
            string xmlappt = (XMLisfier.ToXML<AppointmentRecord>(rec));
            Object extnote = DBNull.Value;

            //Set up inputs
            if (null != note)
                extnote = note;

            SPParamTuple[] tuples1 = {
                                   new SPParamTuple("_apptXML", xmlappt),
                                   new SPParamTuple("_apptnote", extnote)
                               };

            String strQuery = String.Format("call {0}(?, ?)", "admin.p_sp_AddPatientAppointment");
            //vals 1 will always have a return value, even though it is blank.
            vals1 = con.ExecuteSQLQuerySelect(strQuery, tuples1);

            // The first element of the result is unboxed as int and stored as ApptId, so later
            // Insert calls update this row. With an empty result ApptId stays 0. The method
            // returns true either way, so a failure shows up only as an exception.
            if (vals1 != null && vals1.Count > 0)
            {
                vals = vals1;
                rec.ApptId = (int)vals[0];
            }
            return (true);
        }

        // Simle call to update an appointment.
        private static bool UpdateAppointment(AppointmentRecord rec, IConnection con, String note = null)
        {
            // Serializes through Persistent.ToXML rather than XMLisfier. _isNewAppt is fixed at
            // false, the procedure's result is ignored, and the method returns true unless the
            // call throws.
            string xmlappt = Persist.Persistent.ToXML(rec);
            Object extnote = DBNull.Value;
            if (null != note)
                extnote = note;

            SPParamTuple[] tuples1 = {
                                   new SPParamTuple("_apptXML", xmlappt),
                                   new SPParamTuple("_apptnote", extnote),
                                   new SPParamTuple("_isNewAppt", false)
                               };

            String strQuery = String.Format("call {0}(?, ?, ?)", "admin.p_sp_EditPatientAppointment");
            con.ExecuteSQLQuerySelect(strQuery, tuples1);

            return (true);
        }

        /// <summary>
        /// Saves through stored procedures instead of a plain row insert. ApptId 0 creates the
        /// appointment and sets ApptId from the result; any other value edits the existing row, so
        /// Insert on a loaded record updates it. Without a connection one is created and opened
        /// here, and closed and disposed after a successful save.
        /// </summary>
        public bool Insert(String note = null, IConnection con = null)
        {
            bool success = false;

            IConnection pcon = con;
            bool preOpenedConnection = false;
            if (null == pcon)
            {
                pcon = new Manager().CreateConnection();
                pcon.Open();
                preOpenedConnection = true;
            }

            try
            {
                if (0 == ApptId)
                {
                    success = CreateAsNewAppointment(this, pcon, note);
                }
                else
                {
                    success = UpdateAppointment(this, pcon, note);
                }
            }
            catch (Exception eh)
            {
                // The exception is converted, written to the console, and rethrown to the caller.
                eh = ExceptionConverter.ConvertVeltalinException(eh);
                Console.WriteLine("An exception occurred executing SAVE Appointment: " + eh.Message);
                throw eh;
            }

            // Dispose of any connections
            if (preOpenedConnection)
            {
                if (pcon.IsConnectionOpen())
                {
                    pcon.Close();
                }
                ((IDisposable)pcon).Dispose();
            }
            return (success);
        }

        /// <summary>
        /// Overrides the base insert with the same create-or-update behaviour and no note.
        /// </summary>
        public override bool Insert(IConnection con = null)
        {
            return (Insert(null, con));
        }

        /// <summary>
        /// Raises _isPurge around the call to Delete, so Delete passes 0 as the procedure's third
        /// argument instead of 1. The flag is reset after Delete returns.
        /// </summary>
        public bool Purge(IConnection con)
        {
            this._isPurge = true;
            bool success = Delete(con);
            this._isPurge = false;
            return (success);
        }

        /// <summary>
        /// Deletes by ApptId through admin.p_sp_DeleteAppointmentEx. The third argument is written
        /// into the SQL text: 0 when reached through Purge and 1 otherwise. Without a connection
        /// one is created and opened here, and closed and disposed after a successful call.
        /// </summary>
        public override bool Delete(IConnection con)
        {
            bool success = false;

            IConnection pcon = con;
            if (null == con)
            {
                pcon = new Manager().CreateConnection();
                pcon.Open();
            }

            try
            {
                // A null ExecutingUser is sent as an empty string, so _userid is never null here.
                SPParamTuple[] tuples1 = {new SPParamTuple("_apptid", this.ApptId),
                                      new SPParamTuple("_userid",
                                                       null != this.ExecutingUser ? this.ExecutingUser : String.Empty)};

                if (this._isPurge)
                {
                     pcon.ExecuteStoredProc(String.Format("call {0}(?,?,0)", "admin.p_sp_DeleteAppointmentEx"), tuples1);
                }
                else
                {
                     pcon.ExecuteStoredProc(String.Format("call {0}(?,?,1)", "admin.p_sp_DeleteAppointmentEx"), tuples1);
                }

                success = true;
            }
            catch (Exception eh)
            {
                eh = ExceptionConverter.ConvertVeltalinException(eh);
                Console.WriteLine("An exception occurred executing DELETE Appointment: " + eh.Message);
                throw eh;
            }

            // Dispose of any connections
            if (null == con)
            {
                if (pcon.IsConnectionOpen())
                {
                    pcon.Close();
                }
                ((IDisposable)pcon).Dispose();
            }
            return (success);
        }

        public bool Break()
        {
            return (Break(null));
        }

        /// <summary>
        /// Calls admin.p_sp_BreakAppointment with ApptId and ExecutingUser, sending the user as it
        /// is even when null. A connection created here is not opened before use, and it is closed
        /// and disposed after a successful call. Errors are converted, logged and rethrown.
        /// </summary>
        public bool Break(IConnection con)
        {
            bool success = false;

            IConnection pcon = con;
            if (null == con)
                pcon = new Manager().CreateConnection();

            try
            {
                SPParamTuple[] tuples1 = {new SPParamTuple("_apptid", this.ApptId),
                                      new SPParamTuple("_userid", this.ExecutingUser)};

                pcon.ExecuteStoredProc(String.Format("call {0}(?,?)", "admin.p_sp_BreakAppointment"), tuples1);
                success = true;
            }
            catch (Exception eh)
            {
                eh = ExceptionConverter.ConvertVeltalinException(eh);
                Console.WriteLine("An exception occurred executing BREAK Appointment: " + eh.Message);
                throw eh;
            }

            // Dispose of any connections
            if (null == con)
            {
                if (pcon.IsConnectionOpen())
                {
                    pcon.Close();
                }
                ((IDisposable)pcon).Dispose();
            }
            return (success);
        }

        /// <summary>
        /// Delegates to ApptReasonInfo.GetReasonInfo. When pcon is null it creates a connection and
        /// disposes it after a successful call. Exceptions are converted, written to the console
        /// and rethrown.
        /// </summary>
        public static Rallato.PORep.ResultSetOnly.ApptReasonInfo BuildReasonInfo(Rallato.PORep.AppointmentRecord rec, Connection pcon)
        {
            Rallato.PORep.ResultSetOnly.ApptReasonInfo reasonInfo = null;
            bool createdInternal = false;
            Connection con = pcon;
            if (null == pcon)
            {
                createdInternal = true;
                con = new Manager().CreateConnection();
            }

            try
            {
                reasonInfo = Rallato.PORep.ResultSetOnly.ApptReasonInfo.GetReasonInfo(rec, con);
            }
            catch (Exception eh)
            {
                eh = ExceptionConverter.ConvertVeltalinException(eh);
                Console.WriteLine("An exception occurred executing Write Appointment: " + eh.Message);
                throw eh;
            }

            if (createdInternal)
                con.Dispose();
            return (reasonInfo);
        }   
        #endregion extended procedures
    }
}
