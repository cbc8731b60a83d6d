/*
 * Maps rows of the RecallType table, keyed by recall ID and patient ID, where the ByRecallId
 * filter reads the rows stored with patient ID 0. Setters mark the record Dirty only on change,
 * and most also call RaisePropertyChanged with the name of the display property built from that
 * field, even when nothing changed. Interval, Provider, TimeUI and InitialStatus turn packed
 * column values into text, and DateFromInterval applies the same unit and quantity encoding to a
 * date.
 */
using Rallato.Persist;
using Rallato.Persist.Common;
using System;
using System.Runtime.CompilerServices;

namespace Rallato.PORep
{
    /// <summary>
    /// ByPatId returns every type row stored for one patient; ByRecallId returns only the patient
    /// ID 0 rows for a recall.
    /// </summary>
    [DefineFilter("ByPatId", whereClause: "patid = ?", parameterList: "@patid")]
    [DefineFilter("ByRecallId", whereClause:"recallId = ? AND patId = 0", parameterList:"@recallId")]
    [TableMapping("RecallType")]
    public class RecallTypeRecord : Persistent
    {
        private Int16 _recallId;

        private Int32 _patId;

        private string _name;

        private string _description;

        private Int16 _flags;

        private Int32 _color;

        private byte _unit;

        private byte _qty;

        private byte _provType;

        private String _providerId;

        private Int16 _time;

        private Int16 _status;

        public RecallTypeRecord()
        {
        }

        /// <summary>
        /// Chains to the connection overload with null, leaving the connection choice to Load.
        /// </summary>
        public RecallTypeRecord(Int16 recallId, Int32 patId) : this(recallId, patId, null) { }
        public RecallTypeRecord(Int16 recallId, Int32 patId, IConnection con)
        {
            this.Load(new object[] { recallId, patId }, con);
        }
        [KeyColumn()]
        [ColumnMapping("recallid")]
        public Int16 RecallId
        {
            get { return _recallId; }
            set
            {
                if (_recallId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _recallId = value;
                }
                // Raised on every assignment, changed or not; the PatId setter below raises
                // nothing.
                RaisePropertyChanged("RecallId");
            }
        }
        [KeyColumn()]
        [ColumnMapping("patid")]
        public Int32 PatId
        {
            get { return _patId; }
            set
            {
                if (_patId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _patId = value;
                }
            }
        }

        [ColumnMapping("name")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    Dirty = true;
                    _name = value;
                }
                // Name notifies Type because Type reads the same field.
                RaisePropertyChanged("Type");
            }
        }

        [ColumnMapping("descript")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    Dirty = true;
                    _description = value;
                }
                RaisePropertyChanged("Description");
            }
        }

        [ColumnMapping("flags")]
        public Int16 Flags
        {
            get { return _flags; }
            set
            {
                if (_flags != value)
                {
                    Dirty = true;
                    _flags = value;
                }
                RaisePropertyChanged("Flags");
            }
        }

        [ColumnMapping("color")]
        public Int32 Color
        {
            get { return _color; }
            set
            {
                if (_color != value)
                {
                    Dirty = true;
                    _color = value;
                }
                RaisePropertyChanged("TextColor");
            }
        }

        [ColumnMapping("unit")]
        public byte Unit
        {
            get { return _unit; }
            set
            {
                if (_unit != value)
                {
                    Dirty = true;
                    _unit = value;
                }
                // Unit and Qty both feed Interval, so each notifies it.
                RaisePropertyChanged("Interval");
            }
        }

        [ColumnMapping("qty")]
        public byte Qty
        {
            get { return _qty; }
            set
            {
                if (_qty != value)
                {
                    Dirty = true;
                    _qty = value;
                }
                RaisePropertyChanged("Interval");
            }
        }

        [ColumnMapping("provtype")]
        public byte ProvType
        {
            get { return _provType; }
            set
            {
                if (_provType != value)
                {
                    Dirty = true;
                    _provType = value;
                }
                RaisePropertyChanged("Provider");
            }
        }

        [ColumnMapping("provid")]
        public string ProviderId
        {
            get { return _providerId; }
            set
            {
                if (_providerId != value)
                {
                    Dirty = true;
                    _providerId = value;
                }
                RaisePropertyChanged("Provider");
            }
        }

        [ColumnMapping("ApptTime")]
        public Int16 Time
        {
            get { return _time; }
            set
            {
                if (_time != value)
                {
                    Dirty = true;
                    _time = value;
                }
                RaisePropertyChanged("TimeUI");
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
                RaisePropertyChanged("InitialStatus");
            }
        }

        public string Type
        {
            get { return _name; }
        }

        public string Interval
        {
            get
            {
                char[] units = { 'D', 'W', 'M', 'Y' };
                String s = _qty.ToString();
                // The low seven bits of _unit pick the letter, with 1 to 4 mapping to D, W, M and
                // Y, and any other value giving a space. The 0x80 bit appends " +1"; otherwise
                // five spaces keep the width. E.g. qty 6 with unit 0x83 gives index 2 and "6M +1".
                int unitIndex = (_unit & ~0x80) - 1;
                s += (unitIndex >= 0 && unitIndex < units.Length) ? units[unitIndex] : ' ';
                s += ((_unit & 0x80) != 0) ? " +1" : "     ";
                return s;
            }
        }

        public string Provider
        {
            get
            {
                string s = "";
                // Two provider types show fixed labels; any other value shows the stored provider
                // ID, which may be null.
                switch (_provType)
                {
                    case (int)RecallProvTypeID.Prov1: s = "Prov1"; break;
                    case (int)RecallProvTypeID.Prov2: s = "Prov2"; break;
                    default: s = _providerId; break;
                }
                return s;
            }
        }
        public string TimeUI
        {
            get
            {
                string s = "";
                // The cast to ushort keeps the 0x8000 flag test independent of Int16's sign. Only
                // flagged values show text, namely the low 15 bits; e.g. 0x8000 | 30 shows "30",
                // and an unflagged time shows an empty string.
                if (((ushort)_time & 0x8000) != 0)
                    s = ((ushort)_time & ~0x8000).ToString();
                return s;
            }
        }

        public string InitialStatus
        {
            get
            {
                string s;
                // Uses the enum name of the stored value, so a value with no enum member shows as
                // its number; the name None is blanked.
                s = ((EInitialStatus)_status).ToString();
                if (s == "None")
                {
                    s = "";
                }
                return s;
            }
        }
        /// <summary>
        /// Does nothing here; a derived class overrides it to publish the notifications the setters
        /// raise.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
        }

        public DateTime DateFromInterval(DateTime theDate)
        {
            DateTime retVal = theDate;
            // Masks off the 0x80 bit to get the unit; an unknown unit leaves the date unchanged.
            // AddMonths and AddYears clamp to the end of the target month, so 31 January plus one
            // month lands on the last day of February before the optional extra day.
            switch (_unit & ~0x80)
            {
                case (byte)RecallUnitsID.Days: retVal = retVal.AddDays(_qty); break;
                case (byte)RecallUnitsID.Weeks: retVal = retVal.AddDays(_qty * 7); break;
                case (byte)RecallUnitsID.Months: retVal = retVal.AddMonths(_qty); break;
                case (byte)RecallUnitsID.Years: retVal = retVal.AddYears(_qty); break;
            }
            bool addHoliday = false;
            // The 0x80 bit, the same one Interval shows as " +1", adds one more day after the
            // interval.
            if ((_unit & 0x80) > 0)
                addHoliday = true;

            if (addHoliday)
            {
                retVal = retVal.AddDays(1);
            }
            return retVal;
        }

        public String DisplayString
        {
            get
            {
                // Joins Name and Description with a space and a tab.
                return String.Format("{0} \t{1}", this.Name, this.Description);
            }
        }
        #region EntityCollectionMethods
        /// <summary>
        /// Loads through LoadByFilter with no explicit connection.
        /// </summary>
        public static EntityCollection<RecallTypeRecord> SelectByPatId(int patId)
        {
            EntityCollection<RecallTypeRecord> itemCollection =
            EntityCollection<RecallTypeRecord>.LoadByFilter("ByPatId", patId);
            return itemCollection;
        }
        /// <summary>
        /// Takes an int, but the filter compares it against recallId with patId fixed at 0, so only
        /// default rows come back.
        /// </summary>
        public static EntityCollection<RecallTypeRecord> SelectByRecallId(IConnection con, int recallId)
        {
            EntityCollection<RecallTypeRecord> itemCollection =
            EntityCollection<RecallTypeRecord>.LoadByFilter(con, "ByRecallId", recallId);
            return itemCollection;
        }
        #endregion
    }
}
