/*
 * Represents completed-procedure rows of FullProcLog and loads them by procedure date, create
 * date, patient, treatment-plan date or guarantor. Most loaders run filters declared as
 * attributes. SelectByGreaterThanDate instead builds its own SQL, which also brings in the
 * accepted treatment-case status, and then drops repeated ProcIds. The patient and guarantor
 * loaders either query the database or, given a preloaded collection, binary-search it and widen
 * the hit to the full run of matching records with paired top and bottom index helpers. Which key
 * that search compares depends on the SortByPatId flag read by CompareTo. Most setters mark the
 * record Dirty only when the stored value changes.
 */
using System;
using Rallato.Common.Data;
using Rallato.Common.TxPresenter;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Common.Progress;

namespace Rallato.PORep.Production
{
    [TableMapping("FullProcLog")]
    [ConstantColumnParameter("ChartStatus", (byte) EChartStatus.Completed)]
    [DefineFilter(SELBY_GTE_DATE, "ProcDate >= ?", "@ProcDate")]
    [DefineFilter(SELBY_GTE_CDATE, "CreateDate >= ?", "@CreateDate")]
    [DefineFilter(SELBY_PATID_AND_GTECDATE, "PatId = ? AND CreateDate >= ?", "@PatId", "@CreateDate")]
    [DefineFilter(SELBY_GTE_TPDATE, "ProcDate >= ? AND InvalidAsOfFlagsTpDate >= ?", "@ProcDate", "@InvalidAsOfFlagsTpDate")]
    [DefineFilter(SELBY_GUARID, "GuarId = ?", "@GuarId")]
    public class CompletedProcedureRec : Persistent, IComparable<CompletedProcedureRec>
    {
        #region Constants

        /// <summary>
        /// Filter names; each must equal the name used in the matching DefineFilter attribute.
        /// </summary>
        private const string SELBY_GTE_DATE = "GreaterThanDate";

        private const string SELBY_GTE_CDATE = "GreaterThanCreateDate";

        private const string SELBY_PATID_AND_GTECDATE = "ByPatIDAndGreaterThanCreateDate";

        private const string SELBY_GTE_TPDATE = "GreaterThanDateAndTpDate";

        private const string SELBY_GUARID = "ByGuarId";

        #endregion

        #region Member data

        /// <summary>
        /// Backing fields for the mapped properties; most setters compare against them before
        /// setting Dirty.
        /// </summary>
        private int _patId;
        private int _guarId;
        private DateTime _date;
        private DateTime _tpDate;
        private int _procId;
        private int _procCodeId;
        private string _providerId;
        private decimal _amount;
        private DateTime _createDate;
        private int _txcaseid;
        private ECaseStatus _status;

        #endregion

        #region Construction/start-up

        public CompletedProcedureRec()
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// PatientId PK
        /// </summary>
        [ColumnMapping(nameof(PatId))]
        public int PatId
        {
            get => _patId;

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
        /// GuarId
        /// </summary>
        [ColumnMapping(nameof(GuarId))]
        public int GuarId
        {
            get => _guarId;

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
        public System.DateTime Date
        {
            get => _date;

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
        /// ProcId PK
        /// </summary>
        [ColumnMapping(nameof(ProcId))]
        public int ProcId
        {
            get => _procId;

            set
            {
                // Unlike most setters here, this one sets Dirty even when the value is unchanged;
                // ProcCodeId below does the same.
                Dirty = true;
                _procId = value;
            }
        }

        /// <summary>
        /// ProcCodeId
        /// </summary>
        [ColumnMapping(nameof(ProcCodeId))]
        public int ProcCodeId
        {
            get => _procCodeId;

            set
            {
                Dirty = true;
                _procCodeId = value;
            }
        }

        /// <summary>
        /// TPDate
        /// </summary>
        [ColumnMapping("InvalidAsOfFlagsTpDate")]
        public DateTime TpDate
        {
            get => _tpDate;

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
        /// ProviderId
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProviderId
        {
            get => _providerId;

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
            get => _amount;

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
        /// CreateDate
        /// </summary>
        [ColumnMapping(nameof(CreateDate))]
        public DateTime CreateDate
        {
            get => _createDate;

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
            get => _txcaseid;

            set
            {
                if (_txcaseid != value)
                {
                    Dirty = true;
                    _txcaseid = value;
                }
            }
        }

        /// <summary>
        /// TreatmentCaseStatus
        /// </summary>
        [ColumnMapping("Status")]
        public ECaseStatus TxCaseStatus
        {
            get => _status;

            set
            {
                if (_status != value)
                {
                    // Changing the case status does not set Dirty, so this property alone never
                    // marks the record as changed.
                    _status = value;
                }
            }
        }
        #endregion

        #region Public static methods

        /// <summary>
        /// This method selects all completed procedures that are greater
        /// than (or equal to) the specified date.  Also, the collection 
        /// returned is sorted by ProcId.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>The collection of CompletedProcedureRec.</returns>
        public static EntityCollection<CompletedProcedureRec> SelectByGreaterThanDate(DateTime date)
        {
            // The date is turned into SQL text by SQLUtilities and placed straight into the
            // statement, because this query does not go through a declared filter.
            string sdate = SQLUtilities.StringFromDate(date);
            string statement = $"SELECT p.PatId, p.GuarId, p.ProcDate, p.ProcCodeId, p.ProcId, p.InvalidAsOfFlagsTpDate, p.ProvId, p.Amt, p.CreateDate, p.Txcaseid, txs.Status FROM admin.FullProcLog p ";
            // The LEFT JOIN keeps every procedure row. Status is filled only where the treatment
            // case has an Accepted status row. Several such rows for one case would repeat the
            // procedure, and the loop below removes the repeats.
            statement += $"LEFT JOIN(SELECT Status, CaseId FROM admin.txcasestatus where status = {(int)ECaseStatus.Accepted}) as txs ON txs.caseId = p.Txcaseid ";
            // The statement checks chartStatus itself, limiting rows to completed procedures.
            statement += $"WHERE p.ProcDate >= {sdate} and chartStatus = {(byte)EChartStatus.Completed} ";
            // Ordering by ProcId puts repeated rows next to each other, which the duplicate check
            // below relies on.
            statement += $"ORDER BY p.procid";

            // The connection is disposed when the method returns, after the records have been
            // loaded through it.
            using var con = Manager.GetNewConnection();
            var crecs = EntityCollection<CompletedProcedureRec>
                .LoadBySqlStatement(con, statement);

            var nonDups = EntityCollection<CompletedProcedureRec>.EmptyCollection();

            // Iterate through the records.
            int lastSeenProcId = 0;
            // Keeps the first row of each run of equal ProcIds. Example: ProcIds 10, 10, 12 give
            // two records, 10 and 12. Because lastSeenProcId starts at 0, a row whose ProcId is 0
            // is never added.
            foreach (CompletedProcedureRec crec in crecs)
            {
                if (lastSeenProcId != crec.ProcId)
                {
                    lastSeenProcId = crec.ProcId;
                    nonDups.Add(crec);
                }
            }

            return nonDups;
        }

        /// <summary>
        /// This method selects all completed procedures that are greater
        /// than (or equal to) the specified create date.
        /// </summary>
        /// <param name="createDate">The create date.</param>
        /// <returns>The collection of CompletedProcedureRec.</returns>
        public static EntityCollection<CompletedProcedureRec>
            SelectByGreaterThanCreateDate(DateTime createDate)
        {
            return EntityCollection<CompletedProcedureRec>.LoadByFilter(SELBY_GTE_CDATE, createDate);
        }

        /// <summary>
        /// This method returns all completed procedures that for the
        /// patient and greater than (or equal to) the specified create
        /// date.
        /// </summary>
        /// <param name="PatId">The patient's PatId.</param>
        /// <param name="createDate">The create date.</param>
        public static EntityCollection<CompletedProcedureRec>
            SelectByPatIDAndGreaterThanCreateDate(
            int PatId, DateTime createDate,
            EntityCollection<CompletedProcedureRec> allCompletedProcedureRecords)
        {
            // Without a preloaded collection, the patient's records are read from the database
            // with both the PatId and the create-date conditions.
            if (allCompletedProcedureRecords == null)
            {
                return EntityCollection<CompletedProcedureRec>.LoadByFilter(SELBY_PATID_AND_GTECDATE,
                                       PatId,
                                       createDate);
            }

            var entities = EntityCollection<CompletedProcedureRec>.EmptyCollection();

            var lookup = new CompletedProcedureRec();
            lookup.PatId = PatId;

            // The preloaded collection must be sorted by PatId. A negative result means the
            // patient is absent, and an empty collection is returned. The comparison key comes
            // from SortByPatId on whichever record CompareTo is called on.
            int index = allCompletedProcedureRecords.BinarySearch(lookup);
            if (index >= 0 && index < allCompletedProcedureRecords.Count)
            {
                var topIndex = GetTopIndexPatId(allCompletedProcedureRecords, PatId, index);
                var bottomIndex = GetBottomIndexPatId(allCompletedProcedureRecords, PatId, index);

                // Only the patient's run is scanned, and the create-date condition of the database
                // filter (CreateDate >= createDate) is applied here to each record.
                for (int i = topIndex; i <= bottomIndex; i++)
                {
                    if (allCompletedProcedureRecords[i].CreateDate >= createDate)
                    {
                        entities.Add(allCompletedProcedureRecords[i]);
                    }
                }
            }

            return entities;
        }

        /// <summary>
        /// Walks back from startIndex while PatId matches and returns the first index of that run,
        /// or 0 if the run starts the collection.
        /// </summary>
        private static int GetTopIndexPatId(EntityCollection<CompletedProcedureRec> records, int patId, int startIndex)
        {
            int index = startIndex;

            for (int i = index; i >= 0; i--)
            {
                if (records[i].PatId != patId)
                {
                    return i + 1;
                }
            }

            return 0;
        }
        /// <summary>
        /// Walks forward while PatId matches and returns the last index of the run, or Count - 1 if
        /// the run reaches the end.
        /// </summary>
        private static int GetBottomIndexPatId(EntityCollection<CompletedProcedureRec> records, int patId, int startIndex)
        {
            int index = startIndex;

            for (int i = index; i < records.Count; i++)
            {
                if (records[i].PatId != patId)
                {
                    return i - 1;
                }
            }

            return records.Count - 1;
        }

        /// <summary>
        /// This method selects all treatment plans that are greater
        /// than (or equal to) the specified date.
        /// </summary>
        /// <param name="createDate">The create date.</param>
        /// <param name="tpDate">The tp date.</param>
        /// <returns>The collection of CompletedProcedureRec.</returns>
        public static EntityCollection<CompletedProcedureRec>
            SelectByGreaterThanDateAndTpDate(DateTime createDate, DateTime TpDate)
        {
            // Arguments bind to the filter's placeholders in order: the first is compared with
            // ProcDate, the second with InvalidAsOfFlagsTpDate, both inclusive.
            return EntityCollection<CompletedProcedureRec>.LoadByFilter(SELBY_GTE_TPDATE, createDate, TpDate);
        }

        /// <summary>
        /// This method returns all completed procedures from a given guarantor
        /// </summary>
        /// <param name="GuarId">The guarId.</param>
        public static EntityCollection<CompletedProcedureRec>
            ByGuarID(int GuarId)

        {
            return EntityCollection<CompletedProcedureRec>.LoadByFilter(SELBY_GUARID, GuarId);
        }

        public static EntityCollection<CompletedProcedureRec>
            ByGuarID_Ex(Connection con, EntityCollection<CompletedProcedureRec> allCompletedProcedures, int GuarId)

        {
            // Without a preloaded collection, the guarantor's records are read on the given
            // connection.
            if (allCompletedProcedures == null)
            {
                return EntityCollection<CompletedProcedureRec>.LoadByFilter(con, SELBY_GUARID, GuarId);
            }

            var entities = EntityCollection<CompletedProcedureRec>.EmptyCollection();

            var lookup = new CompletedProcedureRec();
            lookup.GuarId = GuarId;

            // Needs the collection sorted by GuarId and compared with SortByPatId false. Example:
            // with GuarIds [2, 4, 4, 9] and a hit at index 2, top is 1 and bottom is 2, so the
            // records at 1 and 2 are returned as the same objects.
            int index = allCompletedProcedures.BinarySearch(lookup);
            if (index >= 0 && index < allCompletedProcedures.Count)
            {
                var topIndex = GetTopIndexGuarId(allCompletedProcedures, GuarId, index);
                var bottomIndex = GetBottomIndexGuarId(allCompletedProcedures, GuarId, index);

                for (int i = topIndex; i <= bottomIndex; i++)
                {
                    entities.Add(allCompletedProcedures[i]);
                }
            }

            return entities;
        }

        /// <summary>
        /// Returns the first index of the run of records with guarId that contains startIndex, or 0
        /// at the start of the collection.
        /// </summary>
        private static int GetTopIndexGuarId(EntityCollection<CompletedProcedureRec> records, int guarId, int startIndex)
        {
            int index = startIndex;

            for (int i = index; i >= 0; i--)
            {
                if (records[i].GuarId != guarId)
                {
                    return i + 1;
                }
            }

            return 0;
        }
        /// <summary>
        /// Returns the last index of that run, or Count - 1 at the end of the collection.
        /// </summary>
        private static int GetBottomIndexGuarId(EntityCollection<CompletedProcedureRec> records, int guarId, int startIndex)
        {
            int index = startIndex;

            for (int i = index; i < records.Count; i++)
            {
                if (records[i].GuarId != guarId)
                {
                    return i - 1;
                }
            }

            return records.Count - 1;
        }
        #endregion

        #region IComparable Methods

        /// <summary>
        /// Chooses this record's sort key in CompareTo: PatId when true, GuarId when false, which
        /// is the default. A collection sorted on one key must be searched on the same key, or
        /// BinarySearch can miss records.
        /// </summary>
        public bool SortByPatId;

        /// <summary>
        /// Compares on a single key, so records with equal keys compare equal regardless of every
        /// other field, including the other key.
        /// </summary>
        int IComparable<CompletedProcedureRec>.CompareTo(CompletedProcedureRec other)
        {
            int result = 0;

            if (!SortByPatId)
            {
                if (GuarId > other.GuarId)
                {
                    result = 1;
                }
                else if (GuarId < other.GuarId)
                {
                    result = -1;
                }
                else
                {
                    result = 0;
                }
            }
            else
            {
                if (PatId > other.PatId)
                {
                    result = 1;
                }
                else if (PatId < other.PatId)
                {
                    result = -1;
                }
                else
                {
                    result = 0;
                }
            }

            return result;
        }

        #endregion
    }
}
