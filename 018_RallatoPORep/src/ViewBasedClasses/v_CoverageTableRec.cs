/*
 * Maps rows of a coverage view onto objects and loads every row for one table id as a list. A
 * named filter is declared on the class with DefineFilter, pairing GET_COVERAGE_BY_TABLE_ID with
 * the condition "Table_id = ?" and the parameter @Table_id. GetCoverageDataByTableID passes that
 * same name and the id to EntityCollection.LoadByFilter. Every setter sets Dirty only on a real
 * change, and the Table_id setter also sets KeyValueChanged.
 */
using System.Collections.Generic;
using Rallato.Persist;

using Rallato.Common.Claims;
using Rallato.Persist.Common;

namespace Rallato.PORep.ViewBasedClasses
{
    [TableMapping("v_coverage_table")]
    [IgnoreAutoTimestamp]
    [DefineFilter(GET_COVERAGE_BY_TABLE_ID, "Table_id = ?", "@Table_id")]
    public class v_CoverageTableRec : Persistent
    {
        #region Constants

        /// <summary>
        /// Attribute arguments must be compile-time constants, so the filter name has to be a const
        /// for DefineFilter to use it. Because both the attribute and GetCoverageDataByTableID
        /// refer to this one constant, they always name the same filter.
        /// </summary>
        internal const string GET_COVERAGE_BY_TABLE_ID = "GetCoverageByTableID";

        #endregion Constants

        #region Private Members.

        private int _table_id;
        private string _begining_proc;
        private string _ending_proc;
        private decimal _copayment;
        private byte _percent_cov;
        private byte _requires_preauth;
        private string _name;
        private byte _cutoff_age;
        /// <summary>
        /// An enum field defaults to the value 0, so until it is set this holds whichever
        /// EDeductibleType member is 0, or an unnamed 0 if no member has that value.
        /// </summary>
        private EDeductibleType _deductible_type;

        #endregion Private Members.

        #region Constructors.

        public v_CoverageTableRec() { }

        #endregion Constructors.

        #region Public Properties.

        [ColumnMapping("Table_id")]
        [KeyColumn]
        public int Table_id
        {
            get { return _table_id; }
            set
            {
                if (_table_id != value)
                {
                    // Chained assignment evaluates from right to left: Dirty = true produces true,
                    // and that result is also stored in KeyValueChanged. A changed key therefore
                    // sets both flags together.
                    KeyValueChanged = Dirty = true;
                    _table_id = value;
                }
            }
        }

        [ColumnMapping("Begining_proc")]
        public string Begining_proc
        {
            get { return _begining_proc; }
            set
            {
                if (_begining_proc != value)
                {
                    Dirty = true;
                    _begining_proc = value;
                }
            }
        }

        [ColumnMapping("Ending_proc")]
        public string Ending_proc
        {
            get { return _ending_proc; }
            set
            {
                if (_ending_proc != value)
                {
                    Dirty = true;
                    _ending_proc = value;
                }
            }
        }

        [ColumnMapping("Copayment")]
        public decimal Copayment
        {
            get { return _copayment; }
            set
            {
                if (_copayment != value)
                {
                    Dirty = true;
                    _copayment = value;
                }
            }
        }

        [ColumnMapping("Percent_cov")]
        public byte Percent_cov
        {
            get { return _percent_cov; }
            set
            {
                if (_percent_cov != value)
                {
                    Dirty = true;
                    _percent_cov = value;
                }
            }
        }
        
        [ColumnMapping("Requires_preauth")]
        public byte Requires_preauth
        {
            get { return _requires_preauth; }
            set
            {
                if (_requires_preauth != value)
                {
                    Dirty = true;
                    _requires_preauth = value;
                }
            }
        }

        [ColumnMapping("Name")]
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
            }
        }

        [ColumnMapping("Cutoff_age")]
        public byte Cutoff_age
        {
            get { return _cutoff_age; }
            set
            {
                if (_cutoff_age != value)
                {
                    Dirty = true;
                    _cutoff_age = value;
                }
            }
        }

        [ColumnMapping("Deductible_type")]
        public EDeductibleType Deductible_type
        {
            get { return _deductible_type; }
            set
            {
                if (_deductible_type != value)
                {
                    Dirty = true;
                    _deductible_type = value;
                }
            }
        }


        #endregion Public Properties.

        #region Public Methods

        public static List<v_CoverageTableRec> GetCoverageDataByTableID(int id) 
        {
            List<v_CoverageTableRec> recList = EntityCollection<v_CoverageTableRec>.LoadByFilter(
                GET_COVERAGE_BY_TABLE_ID, id
            );

            return recList;
        }

        #endregion Public Methods
    }
}
