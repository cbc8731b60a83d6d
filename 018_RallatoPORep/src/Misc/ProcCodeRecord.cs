/*
 * Maps rows of the ProcCode table to procedure-code records and orders them. Static loaders run
 * the filters declared on the class (by category, by ADACode, or by the multicode flag among rows
 * whose condition is 0) or load every row. Each mapped setter raises Dirty only when the value
 * actually changes, and the id setter also raises KeyValueChanged. Sorting goes through CompareTo,
 * which uses either the numeric CodeId or the ADACode rule in Compare, depending on the
 * CompareByProcCode flag of the instance it is called on.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Core;
using System.Xml.Serialization;

namespace Rallato.PORep.Misc
{
    [TableMapping("ProcCode"),
    DefineFilter(SELBY_CAT, "Category =  ?", "@CatId"),
    DefineFilter(SELBY_ADA, "ADACode =  ?", "@ADACode"),
    DefineFilter(SELBY_MULTICODE, "condition = 0 AND multicode = ?", "@Multicode")]
    public class ProcCodeRecord : Persistent, IComparable<ProcCodeRecord>, IComparer<ProcCodeRecord>
    {
        /// <summary>
        /// These constants link each DefineFilter attribute to the LoadByFilter call that runs it,
        /// so the two must stay equal; each ? in a filter takes, in order, the arguments passed
        /// after the filter name.
        /// </summary>
        private const string SELBY_CAT = "SelectByCat";
        private const string SELBY_ADA = "SelectByADA";
        private const string SELBY_MULTICODE = "SelectMulticode";
        private string _aDACode = null;
        private int _codeId;
        private short _category;
        private string _description = null;
        private EProcedureTreatmentArea _treatmentArea;
        private bool _chartShow;
        private EAdditionalCodesFlag _additionalCodesFlag;
        private short _diagCode;
        private bool _multicode;
        private short _condition;

        /// <summary>
        /// Used by the procedure filter for applying fees
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Used by the procedure filter for counting how many times a specific procedure code has been used.
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// When this is set to true then you can compare procedures by procedure code (UID) rather than the ada code.
        /// </summary>
        public bool CompareByProcCode { get; set; }

        /// <summary>
        /// Both constructors start from zero Amount and Quantity and with CompareByProcCode false,
        /// so new records sort by ADACode.
        /// </summary>
        public ProcCodeRecord()
        {
            this.Amount = decimal.Zero;
            this.Quantity = 0;
            this.CompareByProcCode = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the defaults are in place before Load
        /// fills the mapped properties for codeId.
        /// </summary>
        public ProcCodeRecord(int codeId)
            : this()
        {
            this.Load<ProcCodeRecord>(codeId);
        }

        [ColumnMapping("AdaCode")]
        public string ADACode
        {
            get
            {
                return _aDACode;
            }
            set
            {
                // String != compares contents, so assigning an equal string leaves Dirty
                // untouched.
                if (_aDACode != value)
                {
                    base.Dirty = true;
                    _aDACode = value;
                }
            }
        }

        /// <summary>
        /// Besides Dirty, a change here raises KeyValueChanged, which no other property of this
        /// class does.
        /// </summary>
        [ColumnMapping("ProcCodeId"), AutoNumber]
        public int CodeId
        {
            get
            {
                return _codeId;
            }
            set
            {
                if (_codeId != value)
                {
                    base.KeyValueChanged = true;
                    base.Dirty = true;
                    _codeId = value;
                }
            }
        }

        [ColumnMapping("Category")]
        public short Category
        {
            get
            {
                return _category;
            }
            set
            {
                if (_category != value)
                {
                    base.Dirty = true;
                    _category = value;
                }
            }
        }

        [ColumnMapping("Descript")]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    base.Dirty = true;
                    _description = value;
                }
            }
        }

        [ColumnMapping("TreatmentArea")]
        public EProcedureTreatmentArea TreatmentArea
        {
            get
            {
                return _treatmentArea;
            }
            set
            {
                if (_treatmentArea != value)
                {
                    base.Dirty = true;
                    _treatmentArea = value;
                }
            }
        }

        [ColumnMapping("ChartShow")]
        public bool ChartShow
        {
            get
            {
                return _chartShow;
            }
            set
            {
                if (_chartShow != value)
                {
                    base.Dirty = true;
                    _chartShow = value;
                }
            }
        }

        [ColumnMapping("multicode")]
        public bool Multicode
        {
            get
            {
                return _multicode;
            }
            set
            {
                if (_multicode != value)
                {
                    base.Dirty = true;
                    _multicode = value;
                }
            }
        }

        [ColumnMapping("AddtlCodesFlag")]
        public EAdditionalCodesFlag AdditionalCodesFlag
        {
            get
            {
                return _additionalCodesFlag;
            }
            set
            {
                if (_additionalCodesFlag != value)
                {
                    base.Dirty = true;
                    _additionalCodesFlag = value;
                }
            }
        }

        [ColumnMapping("DiagCode")]
        public short DiagCode
        {
            get
            {
                return _diagCode;
            }
            set
            {
                if (_diagCode != value)
                {
                    base.Dirty = true;
                    _diagCode = value;
                }
            }
        }

        [ColumnMapping("condition")]
        public short Condition
        {
            get
            {
                return _condition;
            }
            set
            {
                if (_condition != value)
                {
                    base.Dirty = true;
                    _condition = value;
                }
            }
        }

        public static EntityCollection<ProcCodeRecord> LoadByCategory(int catId)
        {
            return EntityCollection<ProcCodeRecord>.LoadByFilter(SELBY_CAT, catId);
        }

        public static EntityCollection<ProcCodeRecord> LoadByADACode(string ADACodeString)
        {
            return EntityCollection<ProcCodeRecord>.LoadByFilter(SELBY_ADA, ADACodeString);
        }

        /// <summary>
        /// Runs the same filter as the overload above, but on the given Connection.
        /// </summary>
        public static EntityCollection<ProcCodeRecord> LoadByADACode(Connection con,
            string ADACodeString)
        {
            return EntityCollection<ProcCodeRecord>.LoadByFilter(con,
              SELBY_ADA, ADACodeString);
        }

        public static EntityCollection<ProcCodeRecord> LoadAll()
        {
            return EntityCollection<ProcCodeRecord>.LoadAll();
        }

        /// <summary>
        /// The bool reaches the multicode parameter as a byte, 1 for true and 0 for false; the
        /// filter also keeps only rows whose condition column is 0, so rows with any other
        /// condition are left out either way.
        /// </summary>
        public static EntityCollection<ProcCodeRecord> LoadByMulticode(bool useMulticode)
        {
            byte b = 0;
            if (useMulticode)
                b = 1;
            return EntityCollection<ProcCodeRecord>.LoadByFilter(SELBY_MULTICODE, b);
        }

        /// <summary>
        /// Unlike the mapped properties it has no ColumnMapping, and it is excluded from XML
        /// serialization.
        /// </summary>
        [XmlIgnore]
        public string CategoryName { get; set; }

        /// <summary>
        /// Example: ADACode "D1110" and Description "Exam" give "D1110: Exam"; a null Description
        /// gives "D1110: ", since concatenation treats null as empty.
        /// </summary>
        [XmlIgnore]
        public string DisplayText
        {
            get
            {
                return ADACode + ": " + Description;
            }
        }

        #region IComparer<ProcCodeRecord> Members

        /// <summary>
        /// Codes whose first character is not a number come before codes that start with one, and
        /// within each group the order is ordinal, char by char, not numeric. Example: "D9310",
        /// "70010" and "P0150" sort as "D9310", "P0150", "70010"; and "9000" sorts after "10000"
        /// because '9' is greater than '1'.
        /// </summary>
        public int Compare(ProcCodeRecord x, ProcCodeRecord y)
        {
            int result = 0;

            try
            {
                // if x is not a number and y is then set result to -1,
                // this will put all non-number ADA Codes such as "P1360, D9930"
                // before ADA codes that contain only digits at the end of full ADA Code,
                // such as "70010"
                if (!Char.IsNumber(x.ADACode, 0) && Char.IsNumber(y.ADACode, 0))
                {
                    result = -1;
                }
                // if x is a number and y is not a number then set result to 1,
                // this will put all non-number ADA Codes such as "P1360, D9930"
                // before ADA codes that contain only digits at the end of full ADA Code,
                // such as "70010"
                else if (Char.IsNumber(x.ADACode, 0) && !Char.IsNumber(y.ADACode, 0))
                {
                    result = 1;
                }
                else
                {
                    result = string.Compare(x.ADACode, y.ADACode, StringComparison.Ordinal);
                }
            }
            catch (Exception e)
            {
                // Char.IsNumber(string, 0) throws when either ADACode is null or empty, so such
                // pairs end up here and fall back to a plain ordinal comparison, in which null
                // sorts before any string.
                Console.WriteLine("There was a problem comparing procedure code record, the resulting order my be wrong : " + e.Message);
                result = string.Compare(x.ADACode, y.ADACode, StringComparison.Ordinal);
            }

            return result;
        }

        #endregion

        #region IComparable<ProcCodeRecord> Members

        /// <summary>
        /// The flag is read only from this instance, not from other, so in a sort, records with
        /// mixed flags can be compared by different rules; setting it on every record of a list
        /// gives one consistent order.
        /// </summary>
        public int CompareTo(ProcCodeRecord other)
        {
            // If we are comparing by CodeId (UID) then use this otherwise
            // then do a normal Compare by the ADA Code which compares procedure codes
            // by their letter first and then numerically after the letter.  Example ("D9310", "70010", "P0150")
            if (this.CompareByProcCode)
            {
                int result = 0;

                // Comparing instead of subtracting keeps the result to -1, 0 or 1 and avoids int
                // overflow for ids far apart.
                if (this.CodeId > other.CodeId)
                    result = 1;
                else if (this.CodeId < other.CodeId)
                    result = -1;

                return result;
            }
            else
            {
                return Compare(this, other);
            }
        }

        #endregion
    }
}
