/*
 * Maps rows of the Totals table, whose key is the combination of Totalstype, Mon, Yr and Provid.
 * Changing any of those four raises KeyValueChanged along with Dirty, while the decimal amount
 * columns and FamilyCount raise only Dirty. Rows are read as collections through the single
 * GET_BY_PROVID_AND_TYPE filter. LoadCurrentTotalsByProvId narrows that filter to one record using
 * the TOTAL_Current type value. No constructor loads anything, so an instance is either built
 * empty or comes back from the filter.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.FamilyFile
{
    /// <summary>
    ///     TotalsRecord maps the Totals table
    /// </summary>
    [TableMapping("Totals")]
    [DefineFilter(GET_BY_PROVID_AND_TYPE, "Provid = ? AND Totalstype = ? ", new[] { "@Provid", "@Totalstype" })]
    [IgnoreAutoTimestamp]
    public class TotalsRecord : Persistent
    {
        #region Member Variables
        
        // Name shared by the DefineFilter attribute and the loader below. Its two parameters are
        // bound in the order the attribute lists them, provider id first and then type.
        internal const string GET_BY_PROVID_AND_TYPE = "GetByProvIdAndType";
        // The four key columns come first; the remaining fields are amounts held as decimal, which
        // keeps sums exact in base ten.
        private short _totalstype;
        private short _mon;
        private short _yr;
        private string _provid;
        private decimal _rec0;
        private decimal _rec30;
        private decimal _rec60;
        private decimal _rec90;
        private decimal _rec120;
        private decimal _currentcreditbalance;
        private decimal _totalcharges;
        private decimal _chargesadj;
        private decimal _payments;
        private decimal _paymentsadj;
        private decimal _chargesytd;
        private decimal _chargesadjytd;
        private decimal _paymentsytd;
        private decimal _paymentsadjytd;
        private Int32 _familyCount;
        #endregion
        // Only a parameterless constructor exists; unlike most records here there is no
        // load-by-key constructor, so stored rows arrive through the static loaders.
        public TotalsRecord()
        {
        }
        #region Structural Finance Definitions

        [ColumnMapping("Totalstype")]
        [KeyColumn()]
        public short Totalstype
        {
            get { return _totalstype; }
            set
            {
                // A different type marks the composite key as changed as well as Dirty.
                // base.KeyValueChanged is the same inherited flag the other setters write without
                // the prefix.
                if (_totalstype != value)
                {
                    base.KeyValueChanged = true;
                    Dirty = true;
                    _totalstype = value;
                }
            }
        }

        [ColumnMapping("Mon")]
        [KeyColumn()]
        public short Mon
        {
            get { return _mon; }
            set
            {
                // Month is part of the key, so changing it, for example from 3 to 4, sets
                // KeyValueChanged; assigning 3 again does nothing.
                if (_mon != value)
                {
                    base.KeyValueChanged = true;
                    Dirty = true;
                    _mon = value;
                }
            }
        }

        [ColumnMapping("Yr")]
        [KeyColumn()]
        public short Yr
        {
            get { return _yr; }
            set
            {
                if (_yr != value)
                {
                    base.KeyValueChanged = true;
                    Dirty = true;
                    _yr = value;
                }
            }
        }

        [ColumnMapping("Provid")]
        [KeyColumn()]
        public string Provid
        {
            get { return _provid; }
            set
            {
                // The string key is compared by value, and null and empty differ, so switching
                // between them flags a key change.
                if (_provid != value)
                {
                    base.KeyValueChanged = true;
                    Dirty = true;
                    _provid = value;
                }
            }
        }

        [ColumnMapping("Rec0")]
        public decimal Rec0
        {
            get { return _rec0; }
            set
            {
                // Decimal != compares numeric value, so 10.0m and 10.00m are equal, and assigning
                // one over the other leaves Dirty unchanged.
                if (_rec0 != value)
                {
                    Dirty = true;
                    _rec0 = value;
                }
            }
        }
        [ColumnMapping("Rec30")]
        public decimal Rec30
        {
            get { return _rec30; }
            set
            {
                if (_rec30 != value)
                {
                    Dirty = true;
                    _rec30 = value;
                }
            }
        }
        [ColumnMapping("Rec60")]
        public decimal Rec60
        {
            get { return _rec60; }
            set
            {
                if (_rec60 != value)
                {
                    Dirty = true;
                    _rec60 = value;
                }
            }
        }
        [ColumnMapping("Rec90")]
        public decimal Rec90
        {
            get { return _rec90; }
            set
            {
                if (_rec90 != value)
                {
                    Dirty = true;
                    _rec90 = value;
                }
            }
        }

        [ColumnMapping("_Rec120")]
        public decimal Rec120
        {
            get { return _rec120; }
            set
            {
                if (_rec120 != value)
                {
                    Dirty = true;
                    _rec120 = value;
                }
            }
        }

        [ColumnMapping("Currentcreditbalance")]
        public decimal CurrentCreditBalance
        {
            get { return _currentcreditbalance; }
            set
            {
                if (_currentcreditbalance != value)
                {
                    Dirty = true;
                    _currentcreditbalance = value;
                }
            }
        }
        [ColumnMapping("Totalcharges")]
        public decimal Totalcharges
        {
            get { return _totalcharges; }
            set
            {
                if (_totalcharges != value)
                {
                    Dirty = true;
                    _totalcharges = value;
                }
            }
        }
        [ColumnMapping("Chargesadj")]

        public decimal Chargesadj
        {
            get { return _chargesadj; }
            set
            {
                if (_chargesadj != value)
                {
                    Dirty = true;
                    _chargesadj = value;
                }
            }
        }
        [ColumnMapping("Payments")]
        public decimal Payments
        {
            get { return _payments; }
            set
            {
                if (_payments != value)
                {
                    Dirty = true;
                    _payments = value;
                }
            }
        }
        [ColumnMapping("Paymentsadj")]

        public decimal Paymentsadj
        {
            get { return _paymentsadj; }
            set
            {
                if (_paymentsadj != value)
                {
                    Dirty = true;
                    _paymentsadj = value;
                }
            }
        }
        [ColumnMapping("Chargesytd")]
        public decimal Chargesytd
        {
            get { return _chargesytd; }
            set
            {
                if (_chargesytd != value)
                {
                    Dirty = true;
                    _chargesytd = value;
                }
            }
        }
        [ColumnMapping("Chargesadjytd")]

        public decimal Chargesadjytd
        {
            get { return _chargesadjytd; }
            set
            {
                if (_chargesadjytd != value)
                {
                    Dirty = true;
                    _chargesadjytd = value;
                }
            }
        }
        [ColumnMapping("Paymentsytd")]
        public decimal Paymentsytd
        {
            get { return _paymentsytd; }
            set
            {
                if (_paymentsytd != value)
                {
                    Dirty = true;
                    _paymentsytd = value;
                }
            }
        }
        [ColumnMapping("Paymentsadjytd")]

        public decimal Paymentsadjytd
        {
            get { return _paymentsadjytd; }
            set
            {
                if (_paymentsadjytd != value)
                {
                    Dirty = true;
                    _paymentsadjytd = value;
                }
            }
        }
        [ColumnMapping("familyCount")]
        public Int32 FamilyCount
        {
            get { return _familyCount; }
            set
            {
                if (_familyCount != value)
                {
                    Dirty = true;
                    _familyCount = value;
                }
            }
        }
        #endregion

        // Passes null as the connection to the three-argument overload.
        public static EntityCollection<TotalsRecord> GetByProvIdAndType(string provId, short type)
        {
            return GetByProvIdAndType(provId, type, null);
        }

        public static EntityCollection<TotalsRecord> GetByProvIdAndType(string provId, short type, IConnection con)
        {
            // Runs the named filter with provId and type in the order of its @Provid and
            // @Totalstype parameters. This can return several rows, since Mon and Yr are also part
            // of the key.
            return EntityCollection<TotalsRecord>.LoadByFilter(con, GET_BY_PROVID_AND_TYPE, new object[] {provId, type});
        }

        #region TotalsType Const

        // Totalstype value that LoadCurrentTotalsByProvId passes to the filter.
        private static short TOTAL_Current;

        #endregion

        /// <summary>
        ///     Main Row of Current Totals for this Family
        /// </summary>
        public static TotalsRecord LoadCurrentTotalsByProvId(string provId, IConnection con)
        {
            // Stays null when the filter returns no rows, so callers must handle a missing
            // current-totals row.
            TotalsRecord result = null;
            EntityCollection<TotalsRecord> records = TotalsRecord.GetByProvIdAndType(provId, TOTAL_Current, con);
            if (records.Count > 0)
            {
                // With more than one match only the first is kept. The filter text has no ORDER
                // BY, so which row comes first follows the collection's order.
                result = records[0];
            }
            return result;
        }

    }
}
