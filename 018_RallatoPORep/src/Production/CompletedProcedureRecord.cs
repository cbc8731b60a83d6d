using Rallato.Persist;
using System;
using Rallato.XMLEngine;

namespace Rallato.PORep.Production
{
	/// <summary>
    /// ORM class for the FullProcLog table
	/// </summary>
	[TableMapping("FullProcLog")]
    [ConstantColumnParameter("ChartStatus", (byte)102)]
    [DefineFilter("GreaterThanDate", "ProcDate >= ?", "@ProcDate")]
    [DefineFilter("GreaterThanCreateDate", "CreateDate >= ?", "@CreateDate")]
    [DefineFilter("ByPatIDAndGreaterThanCreateDate", "PatId = ? AND CreateDate >= ?", new string[] { "@PatId", "@CreateDate" })]
    [DefineFilter("GreaterThanDateAndTpDate", "ProcDate >= ? AND InvalidAsOfFlagsTpDate >= ?", new string[] { "@ProcDate", "@InvalidAsOfFlagsTpDate" })]
    [DefineFilter("ByGuarId", "GuarId = ?", "@GuarId")]
    public class CompletedProcedureRecord : Persistent, IComparable<CompletedProcedureRecord>
	{
        /// <summary>Constant reference to the Define Filter GreaterThanDate</summary>
        private const string SELBY_GTE_DATE = "GreaterThanDate";
        /// <summary>Constant reference to the Define Filter GreaterThanCreateDate</summary>
        private const string SELBY_GTE_CDATE = "GreaterThanCreateDate";
        /// <summary>Constant reference to the Define Filter ByPatIDAndGreaterThanCreateDate</summary>
        private const string SELBY_PATID_AND_GTECDATE = "ByPatIDAndGreaterThanCreateDate";
        /// <summary>Constant reference to the Define Filter GreaterThanDateAndTpDate</summary>
        private const string SELBY_GTE_TPDATE = "GreaterThanDateAndTpDate";
        /// <summary>Constant reference to the Define Filter ByGuarId</summary>
        private const string SELBY_GUARID = "ByGuarId";
		/// <summary>private member variable to hold the PatId properties value</summary>
		private int _patId;
		/// <summary>private member variable to hold the GuarId properties value</summary>
		private int _guarId;
		/// <summary>private member variable to hold the Date properties value</summary>
		private DateTime _date;
		/// <summary>private member variable to hold the TpDate properties value</summary>
		private DateTime _tpDate;
		/// <summary>private member variable to hold the ProcCodeId properties value</summary>
		private int _procCodeId;
		/// <summary>private member variable to hold the ProviderId properties value</summary>
		private string _providerId;
		/// <summary>private member variable to hold the Amount properties value</summary>
		private decimal _amount;
		/// <summary>private member variable to hold the CreateDate properties value</summary>
		private DateTime _createDate;
        /// <summary>private member variable to hold the TxCaseId properties value</summary>
        private int _txcaseid;

        /// <summary>public variable to see if the records should be sorted by patId</summary>
        public bool SortByPatId;

		/// <summary>
		/// Default constructor
		/// </summary>
		public CompletedProcedureRecord()
		{
		}

		/// <summary>
		/// Patient ID
		/// </summary>
		[ColumnMapping("PatId")]
		public int PatId
		{
			// The setters set Dirty only when the value changes, so assigning the same value does
			// not mark the record for saving.
			get { return _patId; }
			set 
			{
				if (_patId != value) 
				{
					Dirty = true;
					_patId = value;
				}
			}
		}

		/// <summary>
		/// Guarantor Id
		/// </summary>
		[ColumnMapping("GuarId")]
		public int GuarId
		{
			get { return _guarId; }
			set
			{
				if (_guarId != value)
				{
					Dirty = true;
					_guarId = value;
				}
			}
		}

		/// <summary>
		/// Date
		/// </summary>
		[ColumnMapping("ProcDate")]
		public DateTime Date
		{
			get { return _date; }
			set 
			{
				if (_date != value) 
				{
					Dirty = true;
					_date = value;
				}
			}
		}

		/// <summary>
		/// Procedure Code Id
		/// </summary>
		[ColumnMapping("ProcCodeId")]
		public int ProcCodeId
		{
			get { return _procCodeId; }
			set 
			{
				// Unlike the other setters, this one sets Dirty on every assignment, even when the
				// value is unchanged.
				Dirty = true;
				_procCodeId = value;
			}
		}

		/// <summary>
		/// Date
		/// </summary>
		[ColumnMapping("InvalidAsOfFlagsTpDate")]
		public DateTime TpDate
		{
			get { return _tpDate; }
			set 
			{
				if (_tpDate != value) 
				{
					Dirty = true;
					_tpDate = value;
				}
			}
		}

		/// <summary>
		/// Provider Id
		/// </summary>
		[ColumnMapping("ProvId")]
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
			}
		}

		/// <summary>
		/// Amount
		/// </summary>
		[ColumnMapping("Amt")]
		public decimal Amount
		{
			get { return _amount; }
			set 
			{
				if (_amount != value) 
				{
					Dirty = true;
					_amount = value;
				}
			}
		}

		/// <summary>
		/// Date
		/// </summary>
		[ColumnMapping("CreateDate")]
		public DateTime CreateDate
		{
			get { return _createDate; }
			set 
			{
				if (_createDate != value) 
				{
					Dirty = true;
					_createDate = value;
				}
			}
		}

        /// <summary>
        /// TreatmentCaseId
        /// </summary>
        [ColumnMapping("Txcaseid")]
        public int TxCaseId
        {
            get { return _txcaseid; }
            set
            {
                if (_txcaseid != value)
                {
                    Dirty = true;
                    _txcaseid = value;
                }
            }
        }

		#region Integration of Select By Date Range

		/// <summary>
		/// Selects based of Date
		/// </summary>
		/// <param name="date">Date</param>
		/// <returns></returns>
        public static EntityCollection<CompletedProcedureRecord> SelectByGreaterThanDate(DateTime date)
		{
            // Returns records whose ProcDate is on or after the given date, including the date
            // itself.
            return EntityCollection<CompletedProcedureRecord>.LoadByFilter(SELBY_GTE_DATE, date);
		}

		#endregion

		#region Integration of SelectByProcId

		/// <summary>
		/// Selects based on Create Date
		/// </summary>
		/// <param name="createDate">Date</param>
		/// <returns></returns>
		public static EntityCollection<CompletedProcedureRecord> SelectByGreaterThanCreateDate(DateTime createDate)
		{
            // Returns records whose CreateDate is on or after the given date, with no upper bound.
            return EntityCollection<CompletedProcedureRecord>.LoadByFilter(SELBY_GTE_CDATE, createDate);
		}

        #endregion

        #region Integration of SelectByPatient

        /// <summary>
        /// Selects based on Patient Id
        /// </summary>
        /// <param name="PatId">Patient Id</param>
        /// <param name="createDate">Date</param>
        /// <param name="allCompletedProcedureRecords">Presorted records to search; null loads from the database</param>
        /// <returns></returns>
        public static EntityCollection<CompletedProcedureRecord> SelectByPatIDAndGreaterThanCreateDate(int PatId, DateTime createDate, EntityCollection<CompletedProcedureRecord> allCompletedProcedureRecords)
        {
            // With a preloaded collection, the search runs in memory and the database is not
            // queried. That collection must already be sorted by PatId, and its records must have
            // SortByPatId set, or the binary search gives meaningless indexes.
            if (allCompletedProcedureRecords != null)
            {
                EntityCollection<CompletedProcedureRecord> records = EntityCollection<CompletedProcedureRecord>.EmptyCollection();

                int idx = -1;

                // This is a probe record: only PatId is set, because CompareTo looks at nothing
                // else when sorting by patient.
                CompletedProcedureRecord comparingObject = new CompletedProcedureRecord();
                int tmpPatId = PatId;
                comparingObject.PatId = tmpPatId;
                // A negative result means the patient has no records, and the method returns an
                // empty collection rather than null.
                idx = allCompletedProcedureRecords.BinarySearch(comparingObject);

                // The binary search can land on any one of several records for the same patient.
                // The two loops below widen the range to the first and last matching index. For
                // example, with PatIds [3,5,5,5,8] and a hit at 2, the range becomes 1..3.
                if (idx >= 0 && idx < allCompletedProcedureRecords.Count)
                {
                    // These defaults cover a run of matches that reaches either end of the list,
                    // where neither loop finds a different PatId.
                    int topIndex = 0;
                    int bottomIndex = allCompletedProcedureRecords.Count - 1;

                    bool foundEnd = false;
                    for (int i = idx; i >= 0 && !foundEnd; i--)
                    {
                        if (allCompletedProcedureRecords[i].PatId != tmpPatId)
                        {
                            topIndex = i + 1;
                            foundEnd = true;
                        }
                    }

                    foundEnd = false;
                    for (int i = idx; i < allCompletedProcedureRecords.Count && !foundEnd; i++)
                    {
                        if (allCompletedProcedureRecords[i].PatId != tmpPatId)
                        {
                            bottomIndex = i - 1;
                            foundEnd = true;
                        }
                    }

                    // The CreateDate filter applies only within the patient's run, matching the
                    // database filter's CreateDate >= condition.
                    for (int i = topIndex; i <= bottomIndex; i++)
                    {
                        if (allCompletedProcedureRecords[i].CreateDate >= createDate)
                        {
                            records.Add(allCompletedProcedureRecords[i]);
                        }
                    }
                }

                return records;
            }

            // Without a preloaded collection, both conditions go to the database in one query.
            return EntityCollection<CompletedProcedureRecord>.LoadByFilter(SELBY_PATID_AND_GTECDATE, PatId, createDate);
        }

        #endregion

        #region Integration of SelectByGreaterThanDateAndTpDate

        /// <summary>
        /// Selects based on Create Date and Tp Date
        /// </summary>
        /// <param name="createDate">Create Date</param>
        /// <param name="TpDate">Tp Date</param>
        /// <returns></returns>
        public static EntityCollection<CompletedProcedureRecord> SelectByGreaterThanDateAndTpDate(DateTime createDate, DateTime TpDate)
        {
            // Both dates are lower bounds: ProcDate >= first argument and InvalidAsOfFlagsTpDate
            // >= second.
            return EntityCollection<CompletedProcedureRecord>.LoadByFilter(SELBY_GTE_TPDATE, createDate, TpDate);
        }

        #endregion

        #region Integration of ByGuarID

        /// <summary>
        /// Selects based on Guarantor Id
        /// </summary>
        /// <returns></returns>
        public static EntityCollection<CompletedProcedureRecord> ByGuarID(int GuarId)
        {
            return EntityCollection<CompletedProcedureRecord>.LoadByFilter(SELBY_GUARID, GuarId);
        }

        /// <summary>
        /// Selects based on Guarantor Id. Passing in null gets the records from the DB
        /// </summary>
        /// <returns></returns>
        public static EntityCollection<CompletedProcedureRecord> ByGuarID_Ex(Rallato.Persist.Core.Connection con, EntityCollection<CompletedProcedureRecord> allCompletedProcedures, int GuarId)
        {
            // The in-memory path requires the collection to be sorted by GuarId, with SortByPatId
            // left false on its records, because that is the key CompareTo uses.
            if (allCompletedProcedures != null)
            {
                EntityCollection<CompletedProcedureRecord> records = EntityCollection<CompletedProcedureRecord>.EmptyCollection();

                int idx = -1;

                CompletedProcedureRecord comparingObject = new CompletedProcedureRecord();
                int tmpGuarId = GuarId;
                comparingObject.GuarId = tmpGuarId;
                // A negative index means no record has this guarantor, and the result is an empty
                // collection.
                idx = allCompletedProcedures.BinarySearch(comparingObject);

                if (idx >= 0 && idx < allCompletedProcedures.Count)
                {
                    int topIndex = 0;
                    int bottomIndex = allCompletedProcedures.Count - 1;

                    // Walk outward from the hit to find the whole run of equal GuarIds, because
                    // the binary search can return any index within that run.
                    bool foundEnd = false;
                    for (int i = idx; i >= 0 && !foundEnd; i--)
                    {
                        if (allCompletedProcedures[i].GuarId != tmpGuarId)
                        {
                            topIndex = i + 1;
                            foundEnd = true;
                        }
                    }

                    foundEnd = false;
                    for (int i = idx; i < allCompletedProcedures.Count && !foundEnd; i++)
                    {
                        if (allCompletedProcedures[i].GuarId != tmpGuarId)
                        {
                            bottomIndex = i - 1;
                            foundEnd = true;
                        }
                    }

                    for (int i = topIndex; i <= bottomIndex; i++)
                    {
                        records.Add(allCompletedProcedures[i]);
                    }
                }

                return records;
            }

            // This path uses the supplied connection, unlike ByGuarID, which uses the default one.
            return EntityCollection<CompletedProcedureRecord>.LoadByFilter(con, SELBY_GUARID, GuarId);
        }

        #endregion

        #region IComparable<CompletedProcedureRecord> Members

        // Records compare by a single key: GuarId by default, or PatId when this record's
        // SortByPatId is true. Records with equal keys compare as 0, so their relative order after
        // sorting is not defined.
        int IComparable<CompletedProcedureRecord>.CompareTo(CompletedProcedureRecord other)
        {
            int ret = 0;
            if (!this.SortByPatId)
            {
                if (this.GuarId > other.GuarId)
                {
                    ret = 1;
                }
                else if (this.GuarId < other.GuarId)
                {
                    ret = -1;
                }
                else
                {
                    ret = 0;
                }
            }
            else
            {
                if (this.PatId > other.PatId)
                {
                    ret = 1;
                }
                else if (this.PatId < other.PatId)
                {
                    ret = -1;
                }
                else
                {
                    ret = 0;
                }
            }
            return ret;
        }

        #endregion
    }
}
