/*
 * Maps one row of the def2 table, keyed by Defid, whose fields mostly come in from/to pairs:
 * provider ids, billing types, due periods, prior and visit periods, and explicit due dates.
 * Alongside the mapped properties it exposes read-only View strings that render those pairs for
 * display as "from -> to", with "ALL" standing for an unset side. Setters of fields that feed a
 * View call RaisePropertyChanged with that View's name; the method here does nothing, so any
 * notification comes from a derived class overriding it. TypeView is the only View that caches,
 * and its cache is cleared when Recallid changes.
 */
using System;
using System.ComponentModel;
using Rallato.Persist;

namespace Rallato.PORep
{
    /// <summary>
    /// Every mapped setter marks Dirty only when the value really changes.
    /// </summary>
    [TableMapping("def2")]
    public class Def2Record : Persistent
    {
        private DateTime _automodifiedtimestamp;
        private short _deftype;
        private short _defid;
        private string _name;
        private short _recallid;
        private string _providfrom;
        private string _providto;
        private short _status;
        private short _billingtypefrom;
        private short _billingtypeto;
        private short _linkedappt;
        private byte _duebeforeunit;
        private byte _duebeforeqty;
        private byte _dueafterunit;
        private byte _dueafterqty;
        private byte _priorfromunit;
        private byte _priorfromqty;
        private byte _priortounit;
        private byte _priortoqty;
        private byte _visitfromunit;
        private byte _visitfromqty;
        private byte _visittounit;
        private byte _visittoqty;
        private byte _sortorder1;
        private byte _sortorder2;
        private byte _sortorder3;
        private byte _sortorder4;
        private byte _sortorder5;
        private DateTime _duedatefromrange;
        private DateTime _duedatetorange;
        private byte _searchtype;
        /// <summary>
        /// Cached recall type name for TypeView; null means it must be looked up again.
        /// </summary>
        private string _typeView;
        public Def2Record()
        {
            // Required for SQl manager/explorer.
        }

        /// <summary>
        /// Loads the row whose key column Defid matches.
        /// </summary>
        public Def2Record(short defid)
        {
            this.Load<Def2Record>(defid);
        }

        /// <remarks/>
        [ColumnMapping("Automodifiedtimestamp")]
        public DateTime Automodifiedtimestamp
        {
            get { return _automodifiedtimestamp; }
            set { if (_automodifiedtimestamp != value) { Dirty = true; _automodifiedtimestamp = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Deftype")]
        public short Deftype
        {
            get { return _deftype; }
            set { if (_deftype != value) { Dirty = true; _deftype = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Defid")]
        [KeyColumn]
        public short Defid
        {
            get { return _defid; }
            set { if (_defid != value) { Dirty = true; _defid = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Name")]
        public string Name
        {
            get { return _name; }
            // Unlike the other setters, Name raises its change notification even when the value is
            // unchanged.
            set { if (_name != value) { Dirty = true; _name = value; } RaisePropertyChanged(nameof(Name)); }
        }

        /// <remarks/>
        [ColumnMapping("Recallid")]
        public short Recallid
        {
            get { return _recallid; }
            // Clears the cached TypeView name so the next read looks up the new recall type, then
            // notifies TypeView listeners; it also flags KeyValueChanged.
            set { if (_recallid != value) { KeyValueChanged = true; Dirty = true; _recallid = value; _typeView = null; RaisePropertyChanged(nameof(TypeView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Providfrom")]
        public string Providfrom
        {
            get { return _providfrom; }
            // Providfrom and Providto both feed ProvFromToView, so either change notifies that
            // view.
            set { if (_providfrom != value) { Dirty = true; _providfrom = value; RaisePropertyChanged(nameof(ProvFromToView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Providto")]
        public string Providto
        {
            get { return _providto; }
            set { if (_providto != value) { Dirty = true; _providto = value; RaisePropertyChanged(nameof(ProvFromToView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Status")]
        public short Status
        {
            get { return _status; }
            set { if (_status != value) { Dirty = true; _status = value; RaisePropertyChanged(nameof(StatusView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Billingtypefrom")]
        public short Billingtypefrom
        {
            get { return _billingtypefrom; }
            set { if (_billingtypefrom != value) { Dirty = true; _billingtypefrom = value; RaisePropertyChanged(nameof(BillingFromToView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Billingtypeto")]
        public short Billingtypeto
        {
            get { return _billingtypeto; }
            set { if (_billingtypeto != value) { Dirty = true; _billingtypeto = value; RaisePropertyChanged(nameof(BillingFromToView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Linkedappt")]
        public short Linkedappt
        {
            get { return _linkedappt; }
            set { if (_linkedappt != value) { Dirty = true; _linkedappt = value; RaisePropertyChanged(nameof(ApptTypeView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Duebeforeunit")]
        public byte Duebeforeunit
        {
            get { return _duebeforeunit; }
            // The four due unit and quantity fields feed DateFromToView, which uses them only
            // while the matching explicit due date is unset.
            set { if (_duebeforeunit != value) { Dirty = true; _duebeforeunit = value; RaisePropertyChanged(nameof(DateFromToView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Duebeforeqty")]
        public byte Duebeforeqty
        {
            get { return _duebeforeqty; }
            set { if (_duebeforeqty != value) { Dirty = true; _duebeforeqty = value; RaisePropertyChanged(nameof(DateFromToView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Dueafterunit")]
        public byte Dueafterunit
        {
            get { return _dueafterunit; }
            set { if (_dueafterunit != value) { Dirty = true; _dueafterunit = value; RaisePropertyChanged(nameof(DateFromToView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Dueafterqty")]
        public byte Dueafterqty
        {
            get { return _dueafterqty; }
            set { if (_dueafterqty != value) { Dirty = true; _dueafterqty = value; RaisePropertyChanged(nameof(DateFromToView)); } }
        }

        /// <remarks/>
        [ColumnMapping("Priorfromunit")]
        public byte Priorfromunit
        {
            get { return _priorfromunit; }
            // The prior, visit and sort order fields feed no View, so their setters raise no
            // notification.
            set { if (_priorfromunit != value) { Dirty = true; _priorfromunit = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Priorfromqty")]
        public byte Priorfromqty
        {
            get { return _priorfromqty; }
            set { if (_priorfromqty != value) { Dirty = true; _priorfromqty = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Priortounit")]
        public byte Priortounit
        {
            get { return _priortounit; }
            set { if (_priortounit != value) { Dirty = true; _priortounit = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Priortoqty")]
        public byte Priortoqty
        {
            get { return _priortoqty; }
            set { if (_priortoqty != value) { Dirty = true; _priortoqty = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Visitfromunit")]
        public byte Visitfromunit
        {
            get { return _visitfromunit; }
            set { if (_visitfromunit != value) { Dirty = true; _visitfromunit = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Visitfromqty")]
        public byte Visitfromqty
        {
            get { return _visitfromqty; }
            set { if (_visitfromqty != value) { Dirty = true; _visitfromqty = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Visittounit")]
        public byte Visittounit
        {
            get { return _visittounit; }
            set { if (_visittounit != value) { Dirty = true; _visittounit = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Visittoqty")]
        public byte Visittoqty
        {
            get { return _visittoqty; }
            set { if (_visittoqty != value) { Dirty = true; _visittoqty = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Sortorder1")]
        public byte Sortorder1
        {
            get { return _sortorder1; }
            set { if (_sortorder1 != value) { Dirty = true; _sortorder1 = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Sortorder2")]
        public byte Sortorder2
        {
            get { return _sortorder2; }
            set { if (_sortorder2 != value) { Dirty = true; _sortorder2 = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Sortorder3")]
        public byte Sortorder3
        {
            get { return _sortorder3; }
            set { if (_sortorder3 != value) { Dirty = true; _sortorder3 = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Sortorder4")]
        public byte Sortorder4
        {
            get { return _sortorder4; }
            set { if (_sortorder4 != value) { Dirty = true; _sortorder4 = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Sortorder5")]
        public byte Sortorder5
        {
            get { return _sortorder5; }
            set { if (_sortorder5 != value) { Dirty = true; _sortorder5 = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Duedatefromrange")]
        public DateTime Duedatefromrange
        {
            // DateTime.MinValue here means no explicit from date, so DateFromToView falls back to
            // Duebeforeunit and Duebeforeqty.
            get { return _duedatefromrange; }
            set { if (_duedatefromrange != value) { Dirty = true; _duedatefromrange = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Duedatetorange")]
        public DateTime Duedatetorange
        {
            get { return _duedatetorange; }
            set { if (_duedatetorange != value) { Dirty = true; _duedatetorange = value; } }
        }

        /// <remarks/>
        [ColumnMapping("Searchtype")]
        public byte Searchtype
        {
            get { return _searchtype; }
            set { if (_searchtype != value) { Dirty = true; _searchtype = value; } }
        }

        /// <summary>
        /// Empty hook; setters call it with the name of the View property affected, and a derived
        /// class can override it to raise real notifications.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName) { }

        /// <remarks/>
        public string TypeView
        {
            get
            {
                // Looked up at most once per Recallid value: a zero id gives an empty string, any
                // other id constructs a RecallTypeRecord and keeps its Name.
                if (_typeView == null)
                {
                    if (_recallid == 0) { _typeView = string.Empty; }
                    else { this._typeView = new RecallTypeRecord(_recallid, 0).Name; }
                }

                return this._typeView;
            }
        }

        /// <summary>
        /// An empty or null provider id shows as ALL, e.g. from null and to "X" gives "ALL -&gt;
        /// X".
        /// </summary>
        public string ProvFromToView { get { return GetProv(_providfrom) + " -> " + GetProv(_providto); } }

        public string DateFromToView
        {
            get
            {
                // Each side prefers the explicit date, formatted month/day/year, and falls back to
                // the relative period only when the date is DateTime.MinValue.
                var dfrom = (_duedatefromrange == DateTime.MinValue ? GetDate(_duebeforeunit, _duebeforeqty) : _duedatefromrange.ToString("MM/dd/yyyy"));
                var dto = (_duedatetorange == DateTime.MinValue ? GetDate(_dueafterunit, _dueafterqty) : _duedatetorange.ToString("MM/dd/yyyy"));
                // E.g. with no dates, Duebeforeunit 2 with Duebeforeqty 3, and Dueafterunit 0, the
                // result is "3W -> ALL".
                return string.Format("{0} -> {1}", dfrom, dto);
            }
        }

        /// <summary>
        /// A billing type of 0 shows as ALL, any other value as its number.
        /// </summary>
        public string BillingFromToView { get { return GetBill(_billingtypefrom) + " -> " + GetBill(_billingtypeto); } }

        public string ApptTypeView
        {
            get
            {
                // Maps 0 to an empty string, 1 to YES and every other value to NO.
                if (_linkedappt == 0) { return string.Empty; }
                else { if (_linkedappt == 1) { return "YES"; } }
                return "NO";
            }
        }

        public string StatusView
        {
            get
            {
                // ToString yields the enum member's name, not its Description text, so status 1
                // shows as AptSch; a value with no matching member shows as its number.
                var iVal = ((EInitialStatus)_status).ToString();
                // None is shown as an empty string.
                if (iVal == "None") { iVal = ""; }
                return iVal;
            }
        }

        /// <summary>
        /// Initial status values stored in Status; the Description attributes hold display text
        /// that StatusView does not use.
        /// </summary>
        public enum EInitialStatus : int
        {
            [Description("None")]
            None = 0,
            [Description("Appointment Scheduled")]
            AptSch = 1,
            [Description("Not at Home, Call Again")]
            NotHom = 2,
            [Description("Call Back, Not Ready")]
            CalBk = 3,
            [Description("Patient Will Call Us")]
            CallUs = 4,
            [Description("Do Not Call, Send a Card")]
            SndCrd = 5,
            [Description("Cont. Care Set")]
            CcSet = 6
        }

        private string GetProv(string prov) { if (string.IsNullOrEmpty(prov)) { return "ALL"; } else { return prov; } }
        private string GetBill(short bill) { if (bill == 0) { return "ALL"; } else { return bill.ToString(); } }
        /// <summary>
        /// Unit 0 or 255 means no period and shows ALL; units 1 to 4 index _units, so unit 3 with
        /// quantity 6 gives "6M".
        /// </summary>
        private string GetDate(byte unit, byte qty) { if (unit == 255 || unit == 0) { return "ALL"; } else { return qty.ToString() + _units[unit - 1].ToString(); } }
        /// <summary>
        /// Period unit letters in order for units 1 to 4.
        /// </summary>
        private static char[] _units = new char[] { 'D', 'W', 'M', 'Y' };  
    }
}
