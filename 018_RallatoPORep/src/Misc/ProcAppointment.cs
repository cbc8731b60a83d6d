/*
 * Maps one row of the Appt table: an auto-numbered id, a date, a patient, a length, a status, a
 * class byte and twenty numbered code columns, each with a same-numbered CodeType column holding
 * an EApptCodeIdType. Every setter compares with the current value and raises Dirty only on a
 * change, and only the AppointmentId setter also raises KeyValueChanged. Records are read either
 * singly through the id constructor or as a set for one patient through LoadByPatId. LoadByPatId
 * runs the SelByPatID filter declared on the class, with the patient id bound to its single
 * placeholder.
 */
using Rallato.Common.Progress;
using Rallato.Persist;
using System;

namespace Rallato.PORep.Misc
{
    [TableMapping("Appt")]
    [DefineFilter("SelByPatID", "PatId = ?", "@PatId")]
    public class ProcAppointment : Persistent
    {
        /// <summary>
        /// Has to equal the name given in DefineFilter on the class; renaming one without the other
        /// leaves LoadByPatId asking for a filter name that is not declared.
        /// </summary>
        private const string SELBY_PATID = "SelByPatID";

        private int _appointmentId;
        private DateTime _date;
        private int _patientId;
        /// <summary>
        /// Held as a short, so ApptLen ranges from -32768 to 32767.
        /// </summary>
        private short _appointLen;
        private short _status;
        private int _codeId1;
        private int _codeId2;
        private int _codeId3;
        private int _codeId4;
        private int _codeId5;
        /// <summary>
        /// Backing fields from slot six on are spelled _codeidN with a lower-case i, unlike slots
        /// one to five, so a text search for _codeId finds only the first five.
        /// </summary>
        private int _codeid6;
        private int _codeid7;
        private int _codeid8;
        private int _codeid9;
        private int _codeid10;
        private int _codeid11;
        private int _codeid12;
        private int _codeid13;
        private int _codeid14;
        private int _codeid15;
        private int _codeid16;
        private int _codeid17;
        private int _codeid18;
        private int _codeid19;
        private int _codeid20;
        /// <summary>
        /// Byte, so ApptClass is limited to 0..255.
        /// </summary>
        private byte _class;
        /// <summary>
        /// Twenty type fields, numbered to match the twenty code id fields.
        /// </summary>
        private EApptCodeIdType _codetype1;
        private EApptCodeIdType _codetype2;
        private EApptCodeIdType _codetype3;
        private EApptCodeIdType _codetype4;
        private EApptCodeIdType _codetype5;
        private EApptCodeIdType _codetype6;
        private EApptCodeIdType _codetype7;
        private EApptCodeIdType _codetype8;
        private EApptCodeIdType _codetype9;
        private EApptCodeIdType _codetype10;
        private EApptCodeIdType _codetype11;
        private EApptCodeIdType _codetype12;
        private EApptCodeIdType _codetype13;
        private EApptCodeIdType _codetype14;
        private EApptCodeIdType _codetype15;
        private EApptCodeIdType _codetype16;
        private EApptCodeIdType _codetype17;
        private EApptCodeIdType _codetype18;
        private EApptCodeIdType _codetype19;
        private EApptCodeIdType _codetype20;

        /// <summary>
        /// Leaves every field at its default: AppointmentId 0, all code ids 0 and Date at
        /// DateTime.MinValue.
        /// </summary>
        public ProcAppointment()
        {
        }

        /// <summary>
        /// Loads by the ApptId key; the value Load returns is not kept.
        /// </summary>
        public ProcAppointment(int appointmentId)
        {
            Load<ProcAppointment>(appointmentId);
        }

        [ColumnMapping("ApptId")]
        [AutoNumber]
        public int AppointmentId
        {
            get { return _appointmentId; }
            set
            {
                // Key setter: besides Dirty it raises KeyValueChanged, which no other setter in
                // this class does.
                if (_appointmentId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _appointmentId = value;
                }
            }
        }

        [ColumnMapping("ApptDate")]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime inequality compares ticks only and ignores Kind, so assigning the same
                // instant with a different Kind leaves Dirty unset.
                if (_date != value)
                {
                    Dirty = true;
                    _date = value;
                }
            }
        }

        [ColumnMapping("PatId")]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                // PatId is an ordinary column here, not a key, so changing the patient raises only
                // Dirty; the same column drives the SelByPatID filter.
                if (_patientId != value)
                {
                    Dirty = true;
                    _patientId = value;
                }
            }
        }

        [ColumnMapping("ApptLen")]
        public short AppointLen
        {
            get { return _appointLen; }
            set
            {
                // A length of 0 or below is accepted as is; nothing here checks sign or range
                // beyond what a short holds.
                if (_appointLen != value)
                {
                    Dirty = true;
                    _appointLen = value;
                }
            }
        }

        [ColumnMapping("Status")]
        public short Status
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

        [ColumnMapping("CodeId1")]
        public int CodeId1
        {
            get { return _codeId1; }
            set
            {
                // Setting CodeId1 to the value it already holds does nothing, so copying all
                // twenty slots dirties the record only if some slot actually differs.
                if (_codeId1 != value)
                {
                    Dirty = true;
                    _codeId1 = value;
                }
            }
        }

        [ColumnMapping("CodeId2")]
        public int CodeId2
        {
            get { return _codeId2; }
            set
            {
                if (_codeId2 != value)
                {
                    Dirty = true;
                    _codeId2 = value;
                }
            }
        }

        [ColumnMapping("CodeId3")]
        public int CodeId3
        {
            get { return _codeId3; }
            set
            {
                if (_codeId3 != value)
                {
                    Dirty = true;
                    _codeId3 = value;
                }
            }
        }

        [ColumnMapping("CodeId4")]
        public int CodeId4
        {
            get { return _codeId4; }
            set
            {
                if (_codeId4 != value)
                {
                    Dirty = true;
                    _codeId4 = value;
                }
            }
        }

        [ColumnMapping("CodeId5")]
        public int CodeId5
        {
            get { return _codeId5; }
            set
            {
                if (_codeId5 != value)
                {
                    // Last slot whose backing field uses the _codeIdN spelling.
                    Dirty = true;
                    _codeId5 = value;
                }
            }
        }

        [ColumnMapping("CodeId6")]
        public int CodeId6
        {
            // Reads _codeid6, the first of the lower-case backing fields; the mapped column name
            // CodeId6 keeps the upper-case I.
            get { return _codeid6; }
            set
            {
                if (_codeid6 != value)
                {
                    Dirty = true;
                    _codeid6 = value;
                }
            }
        }

        [ColumnMapping("CodeId7")]
        public int CodeId7
        {
            get { return _codeid7; }
            set
            {
                if (_codeid7 != value)
                {
                    Dirty = true;
                    _codeid7 = value;
                }
            }
        }

        [ColumnMapping("CodeId8")]
        public int CodeId8
        {
            get { return _codeid8; }
            set
            {
                if (_codeid8 != value)
                {
                    Dirty = true;
                    _codeid8 = value;
                }
            }
        }

        [ColumnMapping("CodeId9")]
        public int CodeId9
        {
            get { return _codeid9; }
            set
            {
                if (_codeid9 != value)
                {
                    Dirty = true;
                    _codeid9 = value;
                }
            }
        }

        [ColumnMapping("CodeId10")]
        public int CodeId10
        {
            get { return _codeid10; }
            set
            {
                if (_codeid10 != value)
                {
                    // Like every code slot, a value of 0 is stored and compared like any other;
                    // the class gives it no special meaning.
                    Dirty = true;
                    _codeid10 = value;
                }
            }
        }

        [ColumnMapping("CodeId11")]
        public int CodeId11
        {
            get { return _codeid11; }
            set
            {
                if (_codeid11 != value)
                {
                    Dirty = true;
                    _codeid11 = value;
                }
            }
        }

        [ColumnMapping("CodeId12")]
        public int CodeId12
        {
            get { return _codeid12; }
            set
            {
                if (_codeid12 != value)
                {
                    Dirty = true;
                    _codeid12 = value;
                }
            }
        }

        [ColumnMapping("CodeId13")]
        public int CodeId13
        {
            get { return _codeid13; }
            set
            {
                if (_codeid13 != value)
                {
                    Dirty = true;
                    _codeid13 = value;
                }
            }
        }

        [ColumnMapping("CodeId14")]
        public int CodeId14
        {
            get { return _codeid14; }
            set
            {
                if (_codeid14 != value)
                {
                    Dirty = true;
                    _codeid14 = value;
                }
            }
        }

        [ColumnMapping("CodeId15")]
        public int CodeId15
        {
            get { return _codeid15; }
            set
            {
                if (_codeid15 != value)
                {
                    // Each code property maps only to the column with its own number, so moving a
                    // value from one slot to another means setting two properties.
                    Dirty = true;
                    _codeid15 = value;
                }
            }
        }

        [ColumnMapping("CodeId16")]
        public int CodeId16
        {
            get { return _codeid16; }
            set
            {
                if (_codeid16 != value)
                {
                    Dirty = true;
                    _codeid16 = value;
                }
            }
        }

        [ColumnMapping("CodeId17")]
        public int CodeId17
        {
            get { return _codeid17; }
            set
            {
                if (_codeid17 != value)
                {
                    Dirty = true;
                    _codeid17 = value;
                }
            }
        }

        [ColumnMapping("CodeId18")]
        public int CodeId18
        {
            get { return _codeid18; }
            set
            {
                if (_codeid18 != value)
                {
                    // The property reads and writes the field directly, with no conversion between
                    // the int property and the CodeId18 column.
                    Dirty = true;
                    _codeid18 = value;
                }
            }
        }

        [ColumnMapping("CodeId19")]
        public int CodeId19
        {
            get { return _codeid19; }
            set
            {
                if (_codeid19 != value)
                {
                    Dirty = true;
                    _codeid19 = value;
                }
            }
        }

        [ColumnMapping("CodeId20")]
        public int CodeId20
        {
            get { return _codeid20; }
            set
            {
                if (_codeid20 != value)
                {
                    // Highest code slot; there is no CodeId21, so a twenty-first code has no
                    // column in this mapping.
                    Dirty = true;
                    _codeid20 = value;
                }
            }
        }

        [ColumnMapping("ApptClass")]
        public byte Class
        {
            get { return _class; }
            set
            {
                if (_class != value)
                {
                    // Named Class but mapped to ApptClass; a plain byte comparison decides Dirty,
                    // so writing 5 over 5 changes nothing.
                    Dirty = true;
                    _class = value;
                }
            }
        }

        [ColumnMapping("CodeType1")]
        public EApptCodeIdType CodeType1
        {
            get { return _codetype1; }
            set
            {
                // Enum inequality compares the underlying numbers, so an undefined number cast
                // into EApptCodeIdType is accepted and marks the record dirty.
                if (_codetype1 != value)
                {
                    Dirty = true;
                    _codetype1 = value;
                }
            }
        }

        [ColumnMapping("CodeType2")]
        public EApptCodeIdType CodeType2
        {
            get { return _codetype2; }
            set
            {
                if (_codetype2 != value)
                {
                    Dirty = true;
                    _codetype2 = value;
                }
            }
        }

        [ColumnMapping("CodeType3")]
        public EApptCodeIdType CodeType3
        {
            get { return _codetype3; }
            set
            {
                if (_codetype3 != value)
                {
                    Dirty = true;
                    _codetype3 = value;
                }
            }
        }

        [ColumnMapping("CodeType4")]
        public EApptCodeIdType CodeType4
        {
            get { return _codetype4; }
            set
            {
                if (_codetype4 != value)
                {
                    Dirty = true;
                    _codetype4 = value;
                }
            }
        }

        [ColumnMapping("CodeType5")]
        public EApptCodeIdType CodeType5
        {
            get { return _codetype5; }
            set
            {
                if (_codetype5 != value)
                {
                    // Matches CodeId5 by number only; nothing here keeps a type and its id set
                    // together.
                    Dirty = true;
                    _codetype5 = value;
                }
            }
        }

        [ColumnMapping("CodeType6")]
        public EApptCodeIdType CodeType6
        {
            get { return _codetype6; }
            set
            {
                if (_codetype6 != value)
                {
                    Dirty = true;
                    _codetype6 = value;
                }
            }
        }

        [ColumnMapping("CodeType7")]
        public EApptCodeIdType CodeType7
        {
            get { return _codetype7; }
            set
            {
                if (_codetype7 != value)
                {
                    Dirty = true;
                    _codetype7 = value;
                }
            }
        }

        [ColumnMapping("CodeType8")]
        public EApptCodeIdType CodeType8
        {
            get { return _codetype8; }
            set
            {
                if (_codetype8 != value)
                {
                    Dirty = true;
                    _codetype8 = value;
                }
            }
        }

        [ColumnMapping("CodeType9")]
        public EApptCodeIdType CodeType9
        {
            get { return _codetype9; }
            set
            {
                if (_codetype9 != value)
                {
                    Dirty = true;
                    _codetype9 = value;
                }
            }
        }

        [ColumnMapping("CodeType10")]
        public EApptCodeIdType CodeType10
        {
            get { return _codetype10; }
            set
            {
                if (_codetype10 != value)
                {
                    // Changing CodeType10 without CodeId10 is allowed and raises Dirty on its own.
                    Dirty = true;
                    _codetype10 = value;
                }
            }
        }

        [ColumnMapping("CodeType11")]
        public EApptCodeIdType CodeType11
        {
            get { return _codetype11; }
            set
            {
                if (_codetype11 != value)
                {
                    Dirty = true;
                    _codetype11 = value;
                }
            }
        }

        [ColumnMapping("CodeType12")]
        public EApptCodeIdType CodeType12
        {
            get { return _codetype12; }
            set
            {
                if (_codetype12 != value)
                {
                    Dirty = true;
                    _codetype12 = value;
                }
            }
        }

        [ColumnMapping("CodeType13")]
        public EApptCodeIdType CodeType13
        {
            get { return _codetype13; }
            set
            {
                if (_codetype13 != value)
                {
                    // Before loading or setting, the value is (EApptCodeIdType)0, whether or not
                    // that is a named member.
                    Dirty = true;
                    _codetype13 = value;
                }
            }
        }

        [ColumnMapping("CodeType14")]
        public EApptCodeIdType CodeType14
        {
            get { return _codetype14; }
            set
            {
                if (_codetype14 != value)
                {
                    Dirty = true;
                    _codetype14 = value;
                }
            }
        }

        [ColumnMapping("CodeType15")]
        public EApptCodeIdType CodeType15
        {
            get { return _codetype15; }
            set
            {
                if (_codetype15 != value)
                {
                    // As with the other type setters, only Dirty is raised, because the CodeType
                    // columns are not keys.
                    Dirty = true;
                    _codetype15 = value;
                }
            }
        }

        [ColumnMapping("CodeType16")]
        public EApptCodeIdType CodeType16
        {
            get { return _codetype16; }
            set
            {
                if (_codetype16 != value)
                {
                    Dirty = true;
                    _codetype16 = value;
                }
            }
        }

        [ColumnMapping("CodeType17")]
        public EApptCodeIdType CodeType17
        {
            get { return _codetype17; }
            set
            {
                if (_codetype17 != value)
                {
                    Dirty = true;
                    _codetype17 = value;
                }
            }
        }

        [ColumnMapping("CodeType18")]
        public EApptCodeIdType CodeType18
        {
            get { return _codetype18; }
            set
            {
                if (_codetype18 != value)
                {
                    Dirty = true;
                    _codetype18 = value;
                }
            }
        }

        [ColumnMapping("CodeType19")]
        public EApptCodeIdType CodeType19
        {
            get { return _codetype19; }
            set
            {
                if (_codetype19 != value)
                {
                    Dirty = true;
                    _codetype19 = value;
                }
            }
        }

        [ColumnMapping("CodeType20")]
        public EApptCodeIdType CodeType20
        {
            get { return _codetype20; }
            set
            {
                if (_codetype20 != value)
                {
                    // Last mapped column of the class; a new column in this pattern needs both a
                    // backing field and a ColumnMapping property.
                    Dirty = true;
                    _codetype20 = value;
                }
            }
        }

        #region static methods

        public static EntityCollection<ProcAppointment> LoadByPatId(int patId)
        {
            // Passes the constant filter name together with patId, which the filter's PatId = ?
            // text binds as @PatId, so only this patient's Appt rows are selected.
            return EntityCollection<ProcAppointment>.LoadByFilter(SELBY_PATID, patId);
        }

        #endregion
    }
}
