using Rallato.Persist;
using System;
using System.Collections.Generic;

namespace Rallato.PORep.Finance
{
    /// <summary>
    /// Used to hold fee schedule information for a procedure
    /// they hold the fee schedule id and amount for each procedure.
    /// </summary>
    [DefineFilter(SELBY_CODE_AND_SCHEDULEID, "ProcCodeId =  ? AND FeeSchedCategoryId = ?", "@ProcCodeId", "@FeeSchedCategoryId")]
    [DefineFilter(SELBY_CODE, "ProcCodeId =  ? ORDER BY feeSchedCategoryId", "@ProcCodeId")]
    [DefineFilter(SELBY_SCHEDULEID, "FeeSchedCategoryId = ?", "@FeeSchedCategoryId")]
    [TableMapping("FeeSchedule")]
    public class FeeschedRecord : Persistent, IComparable<FeeschedRecord>
    {
        /// <summary>
        /// These filter names are public, so code outside this class can pass them to LoadByFilter
        /// directly.
        /// </summary>
        public const string SELBY_CODE_AND_SCHEDULEID = "SelByCodeAndSchedId";
        public const string SELBY_CODE = "SelByCode";
        public const string SELBY_SCHEDULEID = "SelBySchedId";

        private int _procCodeId;
        /// <summary>
        /// The key is a short. The query methods take an int id and hand it to the filter
        /// unchanged.
        /// </summary>
        private short _feeSchedId;
        private decimal _amt;
        private decimal _amt2;
        private bool _useOfficeFee;

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public FeeschedRecord() { }
        /// <summary>
        /// Create a FeeschedRecord by loading via its procedure code id and fee schedule category id
        /// </summary>
        /// <param name="procCodeId">The procedure code id of the record to load</param>
        /// <param name="feeSchedCategoryId">The fee schedule category id of the record to load</param>
        public FeeschedRecord(int procCodeId, short feeSchedCategoryId)
        {
            // The record is loaded by its composite key, in the same order as the KeyColumn
            // properties: procedure code, then category.
            Load<FeeschedRecord>(procCodeId, feeSchedCategoryId);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The procedure Code Id
        /// </summary>
        [ColumnMapping("ProcCodeId")]
        [KeyColumn]
        public int ProcCodeId
        {
            get { return _procCodeId; }
            set
            {
                if (_procCodeId != value)
                {
                    // Both key parts flag KeyValueChanged, because together they identify the row.
                    KeyValueChanged = true;
                    Dirty = true;
                    _procCodeId = value;
                }
            }
        }

        /// <summary>
        /// The fee schedule category id
        /// </summary>
        [ColumnMapping("feeSchedCategoryId")]
        [KeyColumn]
        public short FeeSchedCategoryId
        {
            get { return _feeSchedId; }
            set
            {
                if (_feeSchedId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _feeSchedId = value;
                }
            }
        }
        /// <summary>
        /// The first fee schedule amount
        /// </summary>
        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get { return _amt; }
            set
            {
                if (_amt != value)
                {
                    Dirty = true;
                    _amt = value;
                }
            }
        }
        /// <summary>
        /// The second fee schedule amount
        /// </summary>
        [ColumnMapping("Amt2")]
        public decimal Amount2
        {
            get { return _amt2; }
            set
            {
                if (_amt2 != value)
                {
                    Dirty = true;
                    _amt2 = value;
                }
            }
        }
        /// <summary>
        /// Whether the office fee is used
        /// </summary>
        [ColumnMapping("useofficefee")]
        public bool UseOfficeFee
        {
            get { return _useOfficeFee; }
            set
            {
                if (_useOfficeFee != value)
                {
                    Dirty = true;
                    _useOfficeFee = value;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns all the feesched records for the procdedureCodeID and the FeeSchedCategoryID.
        /// </summary>
        /// <param name="procCodeId"></param>
        /// <param name="feeSchedCategoryId"></param>
        /// <returns></returns>
        public static EntityCollection<FeeschedRecord> LoadByCodeIdAndSchedId(int ProcCodeId, int feeSchedCategoryId)
        {
            // Both key columns are used, so at most one record is expected, but the result is
            // still returned as a collection.
            return EntityCollection<FeeschedRecord>.LoadByFilter(SELBY_CODE_AND_SCHEDULEID, ProcCodeId, feeSchedCategoryId);
        }

        /// <summary>
        /// Returns all the feesched records for the procdedureCodeID and the FeeSchedCategoryID.
        /// </summary>
        /// <param name="procCodeId"></param>
        /// <param name="feeSchedCategoryId"></param>
        /// <returns></returns>
        public static EntityCollection<FeeschedRecord> LoadByCodeIdAndSchedId(Core.Connection con, int ProcCodeId, int feeSchedCategoryId)
        {
            return EntityCollection<FeeschedRecord>.LoadByFilter(con, SELBY_CODE_AND_SCHEDULEID, ProcCodeId, feeSchedCategoryId);
        }
        /// <summary>
        /// Returns all the feesched records for the procdedureCodeID.
        /// </summary>
        /// <param name="procCodeId"></param>
        /// <returns></returns>
        public static EntityCollection<FeeschedRecord> LoadByCodeId(int ProcCodeId)
        {
            // The SQL for this filter sorts the results by category.
            return EntityCollection<FeeschedRecord>.LoadByFilter(SELBY_CODE, ProcCodeId);
        }
        /// <summary>
        /// Returns all the feesched records for the procdedureCodeID.
        /// </summary>
        /// <param name="procCodeId"></param>
        /// <returns></returns>
        public static EntityCollection<FeeschedRecord> LoadByCodeId(Core.Connection con, int ProcCodeId)
        {
            return EntityCollection<FeeschedRecord>.LoadByFilter(con, SELBY_CODE, ProcCodeId);
        }
        /// <summary>
        /// Returns all the feesched records for the FeeSchedCategoryID.
        /// </summary>
        /// <param name="feeSchedCategoryId"></param>
        /// <returns></returns>
        public static EntityCollection<FeeschedRecord> LoadBySchedId(short feeSchedCategoryId)
        {
            return EntityCollection<FeeschedRecord>.LoadByFilter(SELBY_SCHEDULEID, feeSchedCategoryId);
        }
        /// <summary>
        /// This loads all FeeSchedRecord sorted by the CodeId and FeeSchedCategoryId
        /// </summary>
        /// <param name="con"></param>
        /// <returns>A List of FeeSchedRecords</returns>
        public static EntityCollection<FeeschedRecord> LoadAllSortedByCodeId_SchedId(Core.Connection con)
        {
            // With a null connection, this returns null instead of an empty collection, so callers
            // must check for null.
            if (con != null)
            {
                return EntityCollection<FeeschedRecord>.PopulatedCollection(
                        con.ExecuteSQLQuerySelect<FeeschedRecord>("Select * from admin.FeeSchedule ORDER BY ProcCodeId, feeSchedCategoryId", null));
            }

            return null;
        }

        /// <summary>
        /// Used to sort a collection
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        int IComparable<FeeschedRecord>.CompareTo(FeeschedRecord other)
        {
            // Only ProcCodeId is compared, so records with the same code but different categories
            // count as equal; a binary search on code can land on any category for that code.
            int value = 0;
            if (ProcCodeId > other.ProcCodeId)
                value = 1;
            else if (ProcCodeId < other.ProcCodeId)
                value = -1;

            return value;
        }
        #endregion
    }
}
