/*
 * Maps one procedure row of the FullProcLog table, also serialized as XML, onto a persistent
 * object whose setters flag it Dirty so the persistence layer can see changes. Static finders load
 * collections in one of two ways: through the named filters declared on the class, or, for claim
 * lookups, through ad hoc SQL or an in-memory index over claim rows already loaded. In the indexed
 * path, GetClaimProcIndices binary-searches a sorted ClaimProcIndice list and widens each hit to
 * the run of equal claim ids with GetTopIndexClaimId and GetBottomIndexClaimId.
 * GuesClaimProcedures.FillGuesProcedureRec then copies each matching claim row into a new record.
 * Primary and secondary preauthorization amounts and statuses are read and written by insurance
 * position through paired get and set methods.
 */
using Rallato.Common.Insurance;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.XMLEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Rallato.PORep.Misc.Guestimate
{
    /// <summary>
    /// Each attribute gives a filter name, its WHERE clause with ? placeholders, and the parameter
    /// names in placeholder order. The static finders pass their arguments in that same order; for
    /// example, GetProceduresByCaseId sends PatientId and then TxCaseId. Several filters also fix
    /// ChartStatus to literal values on top of the caller's parameters.
    /// </summary>
    [DefineFilter(FILTER_GetProceduresByClaimId, "ClaimId = ?", "@ClaimId")]
    [DefineFilter(FILTER_GetProceduresByPreauthId, "PreauthId = ?", "@PreauthId")]
    [DefineFilter(FILTER_GetProceduresByCaseId, "PatId = ? AND TxCaseId = ?", "@PatId", "@TxCaseId")]
    [DefineFilter(FILTER_GetProceduresByGuarAndDate, "GuarId = ? AND ProcDate = ? AND ChartStatus = 102", "@GuarId", "@ProcDate")]
    [DefineFilter(FILTER_GetProceduresByPatIdAndDate, "PatId = ? AND ProcDate = ? AND ChartStatus = 102", "@PatId", "@ProcDate")]
    [DefineFilter(FILTER_GetTodaysProcedures, "ProcDate = ? AND ChartStatus = 102", "@ProcDate")]
    [DefineFilter(FILTER_GetProceduresByDate, "ProcDate = ?", "@ProcDate")]
    [DefineFilter(FILTER_GetTxByGuar, "GuarId = ? AND (ChartStatus = 105 OR ChartStatus = 112 OR ChartStatus = 106 OR ChartStatus = 107)", "@GuarId")]
    [DefineFilter(FILTER_GetTxByChartStatus, "ChartStatus = ? OR ChartStatus = 112 OR ChartStatus = 106 OR ChartStatus = 107", "@ChartStatus")]
    [DefineFilter(FILTER_GetProcedureByProcId, "ProcId = ?", "@ProcId")]
    [TableMapping("FullProcLog")]
    [XMLDocument("GuesProcedureRecord")]
    public class GuesProcedureRecord : Persistent, Rallato.PORep.Misc.Guestimate.IGuesProcedure, IComparable<GuesProcedureRecord>
    {

        /// <summary>
        /// These claim and insurance values carry no column or XML mapping attribute, and assigning
        /// them does not set Dirty, unlike the mapped properties further down.
        /// </summary>
        public byte _primaryClaimStatus { get; set; }
        public byte _secondaryClaimStatus { get; set; }
        public int _primaryInsId { get; set; }
        public int _secondaryInsId { get; set; }
        public bool PrimaryInsCreated { get; set; }

        public bool PrimaryInsPaid { get; set; }

        public bool SecondaryInsCreated { get; set; }

        public bool SecondaryInsPaid { get; set; }

        /// <summary>
        /// True for the three treatment plan chart statuses and QUOTED; every other status gives
        /// false.
        /// </summary>
        public bool IsTreatmentPlanned
        {
            get
            {
                return ChartStatus is EChartStatus.TreatmentPlanA
                    or EChartStatus.TreatmentPlanB
                    or EChartStatus.TreatmentPlanC
                    or EChartStatus.QUOTED;
            }
        }

        public DateTime DateOfClaim { get; set; } = DateTime.MinValue;
        public DateTime DateClaimSent { get; set; } = DateTime.MinValue;
        public DateTime DateofclaimPrim { get; set; } = DateTime.MinValue;
        public DateTime DateofclaimSec { get; set; } = DateTime.MinValue;

        /// <summary>
        /// These names are used both by the DefineFilter attributes on the class and by the static
        /// finders, so each constant ties a finder to its WHERE clause.
        /// </summary>
        public const string FILTER_GetProceduresByClaimId = "GetProceduresByClaimId";
        public const string FILTER_GetProceduresByPreauthId = "GetProceduresByPreauthId";
        public const string FILTER_GetProceduresByCaseId = "GetProceduresByCaseId";
        public const string FILTER_GetProceduresByGuarAndDate = "GetProceduresByGuarAndDate";
        public const string FILTER_GetProceduresByPatIdAndDate = "GetProceduresByPatIdAndDate";
        public const string FILTER_GetTodaysProcedures = "GetTodaysProcedures";
        public const string FILTER_GetProceduresByDate = "GetProceduresByDate";
        public const string FILTER_GetTxByGuar = "GetTxByGuar";
        public const string FILTER_GetTxByChartStatus = "GetTxByChartStatus";
        public const string FILTER_GetProcedureByProcId = "GetProcedureByProcId";


        private int _patId;

        private int _procedureId;

        private int _guarId;

        private EChartStatus _chartStatus;

        private EPreAuthStatus _authStatus;

        private DateTime _date;

        private string _providerId;

        private int _procCodeId;

        private int _claimId;

        private int _preauthId;

        private EPreAuthStatus _authStatus2;

        private decimal _amount;

        private decimal _prPreAuthAmt;

        private short _scPreAuthDollars;

        private short _scPreAuthCents;

        private short _rangeStart;

        private bool _donotBillIns;

        private int _txCaseId;

        private short _txCaseVistNumber;

        public GuesProcedureRecord()
        {
        }

        /// <summary>
        /// Fills this instance from the row keyed by procedureId through the base class
        /// Load&lt;T&gt;.
        /// </summary>
        public GuesProcedureRecord(int procedureId)
        {
            Load<GuesProcedureRecord>(procedureId);
        }

        [XMLSingleNode("PatId")]
        [ColumnMapping("PatId")]
        public int PatId
        {
            get
            {
                return _patId;
            }
            set
            {
                // This setter, like most in this class, marks the record Dirty even when the new
                // value equals the old one. The setters that compare first are noted where they
                // appear.
                Dirty = true;
                _patId = value;
            }
        }

        [XMLSingleNode("ProcedureId")]
        [ColumnMapping("ProcId")]
        [AutoNumber]
        public int ProcedureId
        {
            get
            {
                return _procedureId;
            }
            set
            {
                // Only a real change flags KeyValueChanged and Dirty. Reassigning the same id
                // leaves both flags untouched; for example, smartClone copying a zero id onto a
                // fresh record does not set them.
                if (_procedureId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _procedureId = value;
                }
            }
        }

        [XMLSingleNode("GuarId")]
        [ColumnMapping("GuarId")]
        public int GuarId
        {
            get
            {
                return _guarId;
            }
            set
            {
                Dirty = true;
                _guarId = value;
            }
        }

        [XMLSingleNode("ChartStatus")]
        [ColumnMapping("ChartStatus")]
        public EChartStatus ChartStatus
        {
            get
            {
                return _chartStatus;
            }
            set
            {
                Dirty = true;
                _chartStatus = value;
            }
        }

        [XMLSingleNode("AuthStatus")]
        [ColumnMapping("AuthStatus")]
        public EPreAuthStatus AuthStatus
        {
            get
            {
                return _authStatus;
            }
            set
            {
                // Compares first, so assigning the current status leaves Dirty as it was.
                if (_authStatus != value)
                {
                    Dirty = true;
                    _authStatus = value;
                }
            }
        }

        [XMLSingleNode("Date")]
        [ColumnMapping("ProcDate")]
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                Dirty = true;
                _date = value;
            }
        }

        /// <summary>
        /// Has a column mapping but, unlike most mapped properties here, no XMLSingleNode
        /// attribute.
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProviderId
        {
            get
            {
                return _providerId;
            }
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
        /// Also carries a ForeignKey attribute to ProcCode, and AdaCode below is read from that
        /// table through this id.
        /// </summary>
        [XMLSingleNode("ProcCodeId")]
        [ForeignKey("ProcCode", "ProcCodeId")]
        [ColumnMapping("ProcCodeId")]
        public int ProcCodeId
        {
            get
            {
                return _procCodeId;
            }
            set
            {
                Dirty = true;
                _procCodeId = value;
            }
        }

        [XMLSingleNode("ClaimId")]
        [ColumnMapping("ClaimId")]
        public int ClaimId
        {
            get
            {
                return _claimId;
            }
            set
            {
                Dirty = true;
                _claimId = value;
            }
        }

        [XMLSingleNode("PreauthId")]
        [ColumnMapping("PreauthId")]
        public int PreauthId
        {
            get
            {
                return _preauthId;
            }
            set
            {
                Dirty = true;
                _preauthId = value;
            }
        }

        /// <summary>
        /// An auto-property filled through ForeignColumn from the ADACode column of ProcCode,
        /// joined on ProcCodeId. Setting it does not mark the record Dirty.
        /// </summary>
        [XMLSingleNode("AdaCode")]
        [ForeignColumn("ProcCode", "ADACode", "ProcCodeId")]
        public string AdaCode { get; set; }

        /// <summary>
        /// Mapped to a column, but as an auto-property its changes do not set Dirty. AmtSInsPaid
        /// below has no mapping attribute at all.
        /// </summary>
        [ColumnMapping("AmtPrimInsPaid")]
        public decimal AmtPInsPaid { get; set; }

        public decimal AmtSInsPaid { get; set; }

        /// <summary>
        /// Primary reads the mapped PrPreAuthAmt, and Secondary reads the dollars-and-cents pair
        /// through ScPreAuthAmt. Any other position yields 0.
        /// </summary>
        public decimal GetAmtPreAuth(
          EInsurancePosition pos)
        {
            return pos == EInsurancePosition.Primary ? PrPreAuthAmt : (pos == EInsurancePosition.Secondary ? ScPreAuthAmt : new Decimal(0));
        }

        /// <summary>
        /// Positions other than Primary and Secondary are ignored, so nothing changes and Dirty is
        /// not set.
        /// </summary>
        public void SetAmtPreAuth(EInsurancePosition pos, decimal amt)
        {
            if (pos == EInsurancePosition.Primary)
                PrPreAuthAmt = amt;
            else if (pos == EInsurancePosition.Secondary)
                ScPreAuthAmt = amt;
        }

        [XMLSingleNode("Amount")]
        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                Dirty = true;
                _amount = value;
            }
        }

        [XMLSingleNode("PrPreAuthAmt")]
        [ColumnMapping("AmtPreauth")]
        public decimal PrPreAuthAmt
        {
            get
            {
                return _prPreAuthAmt;
            }
            set
            {
                Dirty = true;
                _prPreAuthAmt = value;
            }
        }

        /// <summary>
        /// The secondary amount is stored as two short columns rather than one decimal, and this
        /// property joins and splits them.
        /// </summary>
        public decimal ScPreAuthAmt
        {
            get
            {
                // Example: dollars 12 and cents 34 give 12 + 34/100 = 12.34. When cents are 0 the
                // division is skipped.
                decimal num = new decimal((int)ScPreAuthDollars);
                if (ScPreAuthCents != 0)
                    num += (Decimal)ScPreAuthCents / new Decimal(100);
                return num;
            }
            set
            {
                // Convert.ToInt16 rounds to the nearest integer, with ties going to the even
                // number, and throws OverflowException outside the short range. For 12.75 the
                // dollars become 13, so the cents become (12.75 - 13) * 100 = -25, and the getter
                // returns 13 - 0.25 = 12.75. For 12.34 the pair is 12 and 34. Both setters mark
                // the record Dirty.
                ScPreAuthDollars = Convert.ToInt16(value);
                ScPreAuthCents = Convert.ToInt16((value - (Decimal)ScPreAuthDollars) * new Decimal(100));
            }
        }

        /// <summary>
        /// smartClone sets this pair directly instead of going through ScPreAuthAmt.
        /// </summary>
        [XMLSingleNode("ScPreAuthDollars")]
        [ColumnMapping("AmtSecPreauthDollar")]
        public short ScPreAuthDollars
        {
            get
            {
                return _scPreAuthDollars;
            }
            set
            {
                Dirty = true;
                _scPreAuthDollars = value;
            }
        }

        [XMLSingleNode("ScPreAuthCents")]
        [ColumnMapping("AmtSecPreauthCents")]
        public short ScPreAuthCents
        {
            get
            {
                return _scPreAuthCents;
            }
            set
            {
                Dirty = true;
                _scPreAuthCents = value;
            }
        }

        /// <summary>
        /// The secondary counterpart of AuthStatus, reached by position through GetAuthStatus and
        /// SetAuthStatus, and compared before Dirty is set.
        /// </summary>
        [XMLSingleNode("AuthStatus2")]
        [ColumnMapping("AuthStatus2")]
        public EPreAuthStatus AuthStatus2
        {
            get
            {
                return _authStatus2;
            }
            set
            {
                if (_authStatus2 != value)
                {
                    Dirty = true;
                    _authStatus2 = value;
                }
            }
        }

        /// <summary>
        /// Positions other than Primary and Secondary read as EPreAuthStatus.MISSING, just as
        /// GetAmtPreAuth returns 0 for them.
        /// </summary>
        public EPreAuthStatus GetAuthStatus(
          EInsurancePosition pos)
        {
            return pos == EInsurancePosition.Primary ? AuthStatus : (pos == EInsurancePosition.Secondary ? AuthStatus2 : EPreAuthStatus.MISSING);
        }

        public void SetAuthStatus(EInsurancePosition pos, EPreAuthStatus status)
        {
            if (pos == EInsurancePosition.Primary)
                AuthStatus = status;
            else if (pos == EInsurancePosition.Secondary)
                AuthStatus2 = status;
        }

        /// <summary>
        /// Sets the status first and then the amount. Both calls ignore positions other than
        /// Primary and Secondary, so for those positions nothing changes.
        /// </summary>
        public void SetOverride(EInsurancePosition pos, decimal amt)
        {
            SetAuthStatus(pos, EPreAuthStatus.OVERRIDE);
            SetAmtPreAuth(pos, amt);
        }

        [XMLSingleNode("RangeStart")]
        [ColumnMapping("ToothRangeStart")]
        public short RangeStart
        {
            get
            {
                return _rangeStart;
            }
            set
            {
                // Compares first, like AuthStatus, so an unchanged value does not mark the record
                // Dirty.
                if (_rangeStart != value)
                {
                    Dirty = true;
                    _rangeStart = value;
                }
            }
        }

        [XMLSingleNode("DonotBillIns")]
        [ColumnMapping("DoNotBillInsFlag")]
        public bool DonotBillIns
        {
            get
            {
                return _donotBillIns;
            }
            set
            {
                Dirty = true;
                _donotBillIns = value;
            }
        }

        /// <summary>
        /// Together with PatId, this is the value FILTER_GetProceduresByCaseId matches on. The
        /// setter compares before setting Dirty.
        /// </summary>
        [ColumnMapping("TxCaseId")]
        public int TxCaseId
        {
            get
            {
                return _txCaseId;
            }
            set
            {
                if (_txCaseId != value)
                {
                    Dirty = true;
                    _txCaseId = value;
                }
            }
        }

        /// <summary>
        /// Mapped to the ProcLogOrder column; the setter compares before setting Dirty.
        /// </summary>
        [ColumnMapping("ProcLogOrder")]
        public short TxCaseVistNumber
        {
            get
            {
                return _txCaseVistNumber;
            }
            set
            {
                if (_txCaseVistNumber != value)
                {
                    Dirty = true;
                    _txCaseVistNumber = value;
                }
            }
        }

        /// <summary>
        /// These mapped amounts are auto-properties, so changing them does not set Dirty.
        /// OrphanedPrim, OrphanedSec and TotalReceived below carry no mapping attribute.
        /// </summary>
        [ColumnMapping("PrimEstOverride4orphaned")]
        public decimal OrphanPrimInsAmt { get; set; }

        [ColumnMapping("SecEstOverride4orphaned")]
        public decimal OrphanSecInsAmt { get; set; }

        public bool OrphanedPrim { get; set; }

        public bool OrphanedSec { get; set; }

        public decimal TotalReceived { get; set; }

        /// <summary>
        /// Builds a new record from the listed fields of proc; the instance the method is called on
        /// is not read. PreauthId, both auth statuses, ProviderId, RangeStart, TxCaseId,
        /// TxCaseVistNumber, the orphan amounts and the unmapped flags keep their defaults. Because
        /// it assigns through the setters, the new record comes back Dirty, and KeyValueChanged is
        /// set when proc.ProcedureId is non-zero.
        /// </summary>
        public GuesProcedureRecord smartClone(GuesProcedureRecord proc)
        {
            return new GuesProcedureRecord()
            {
                PatId = proc.PatId,
                ProcedureId = proc.ProcedureId,
                GuarId = proc.GuarId,
                ChartStatus = proc.ChartStatus,
                Date = proc.Date,
                ProcCodeId = proc.ProcCodeId,
                ClaimId = proc.ClaimId,
                AmtPInsPaid = proc.AmtPInsPaid,
                AmtSInsPaid = proc.AmtSInsPaid,
                Amount = proc.Amount,
                PrPreAuthAmt = proc.PrPreAuthAmt,
                ScPreAuthDollars = proc.ScPreAuthDollars,
                ScPreAuthCents = proc.ScPreAuthCents,
                DonotBillIns = proc.DonotBillIns,
                AdaCode = proc.AdaCode
            };
        }

        /// <summary>
        /// Each finder of this kind hands its filter name and arguments to
        /// EntityCollection.LoadByFilter, which runs the matching DefineFilter clause on con.
        /// </summary>
        public static EntityCollection<GuesProcedureRecord> GetProceduresByClaimId(
          IConnection con,
          int ClaimId)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetProceduresByClaimId, ClaimId);
        }

        public static EntityCollection<GuesProcedureRecord> GetProceduresByPreauthId(
          IConnection con,
          int PreauthClaimId)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetProceduresByPreauthId, PreauthClaimId);
        }

        public static EntityCollection<GuesProcedureRecord> GetProceduresByGuarAndDate(
          IConnection con,
          int GuarId,
          DateTime Date)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetProceduresByGuarAndDate, GuarId, Date);
        }

        public static EntityCollection<GuesProcedureRecord> GetProceduresByPatIdAndDate(
          IConnection con,
          int PatId,
          DateTime Date)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetProceduresByPatIdAndDate, PatId, Date);
        }

        /// <summary>
        /// Unlike GetProceduresByDate, this filter also requires a fixed ChartStatus, so the two
        /// can return different sets for the same date.
        /// </summary>
        public static EntityCollection<GuesProcedureRecord> GetTodaysProcedures(
          IConnection con,
          DateTime Date)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetTodaysProcedures, Date);
        }

        public static EntityCollection<GuesProcedureRecord> GetProceduresByDate(
          IConnection con,
          DateTime Date)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetProceduresByDate, Date);
        }

        public static EntityCollection<GuesProcedureRecord> GetProceduresByCaseId(
          IConnection con,
          int PatientId,
          int TxCaseId)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetProceduresByCaseId, PatientId, TxCaseId);
        }

        /// <summary>
        /// Returns an empty collection without touching the database when claimIds is empty. With
        /// no cached claim rows, it queries by patient ids through
        /// PopulateGuesProcedureRecsForFamily. Otherwise it builds records from
        /// allGuesClaimRecords, using claimProcIndices to find the rows; patIds is used only on the
        /// database path.
        /// </summary>
        public static EntityCollection<GuesProcedureRecord> GetFamilyProceduresByClaimIds(
          IGenerationConnection con,
          List<int> patIds,
          List<int> claimIds,
          EntityCollection<GuesClaimProcedures> allGuesClaimRecords,
          List<ClaimProcIndice> claimProcIndices)
        {
            if (claimIds.Count == 0)
                return EntityCollection<GuesProcedureRecord>.EmptyCollection();
            if (allGuesClaimRecords == null)
                return GuesProcedureRecord.PopulateGuesProcedureRecsForFamily(con, patIds, claimIds);
            EntityCollection<GuesProcedureRecord> guesProcedureRecords = EntityCollection<GuesProcedureRecord>.EmptyCollection();
            // Each index entry points at a row of allGuesClaimRecords, which FillGuesProcedureRec
            // copies into the new record. Results come out grouped in the order of claimIds.
            foreach (ClaimProcIndice claimProcIndex in GuesProcedureRecord.GetClaimProcIndices(claimIds, claimProcIndices, allGuesClaimRecords))
            {
                GuesProcedureRecord Procedure = new GuesProcedureRecord();
                GuesClaimProcedures.FillGuesProcedureRec(ref Procedure, allGuesClaimRecords[claimProcIndex.index]);
                guesProcedureRecords.Add(Procedure);
            }
            return guesProcedureRecords;
        }

        /// <summary>
        /// Follows the same flow as GetFamilyProceduresByClaimIds, except that the database path
        /// filters by a single GuarId instead of a set of patient ids.
        /// </summary>
        public static EntityCollection<GuesProcedureRecord> GetProceduresByClaimIds(
          IGenerationConnection con,
          int GuarId,
          List<int> claimIds,
          EntityCollection<GuesClaimProcedures> allGuesClaimRecords,
          List<ClaimProcIndice> claimProcIndices)
        {
            if (claimIds.Count == 0)
                return EntityCollection<GuesProcedureRecord>.EmptyCollection();
            // con is passed by ref, so a connection that PopulateGuesProcedureRecords creates is
            // also assigned to this method's con parameter.
            if (allGuesClaimRecords == null)
                return GuesProcedureRecord.PopulateGuesProcedureRecords(ref con, GuarId, claimIds);
            EntityCollection<GuesProcedureRecord> guesProcedureRecords = EntityCollection<GuesProcedureRecord>.EmptyCollection();
            foreach (ClaimProcIndice claimProcIndex in GuesProcedureRecord.GetClaimProcIndices(claimIds, claimProcIndices, allGuesClaimRecords))
            {
                GuesProcedureRecord Procedure = new GuesProcedureRecord();
                GuesClaimProcedures.FillGuesProcedureRec(ref Procedure, allGuesClaimRecords[claimProcIndex.index]);
                guesProcedureRecords.Add(Procedure);
            }
            return guesProcedureRecords;
        }

        /// <summary>
        /// For each requested claim id, a binary search finds one entry with that id, so
        /// claimProcIndices must be sorted with equal claim ids next to each other. The top and
        /// bottom scans then widen the hit to the whole run; for example, entry claim ids [3, 5, 5,
        /// 5, 8] and a search for 5 that lands on index 2 give the range 1 to 3. An entry in the
        /// range is kept only if the claim row it points to has TheClaimsClaimId equal to the
        /// requested id. An id listed twice in claimIds adds its entries twice, and an id with no
        /// entry adds nothing.
        /// </summary>
        private static List<ClaimProcIndice> GetClaimProcIndices(
          List<int> claimIds,
          List<ClaimProcIndice> claimProcIndices,
          EntityCollection<GuesClaimProcedures> allGuesClaimRecords)
        {
            List<ClaimProcIndice> claimProcIndiceList = new List<ClaimProcIndice>();
            // One probe object is reused for every search, with only its claimId changed each
            // time.
            ClaimProcIndice probe = new ClaimProcIndice();
            foreach (int claimId in claimIds)
            {
                probe.claimId = claimId;
                int index = claimProcIndices.BinarySearch(probe);
                if (index >= 0 && index < claimProcIndices.Count)
                {
                    int topIndexClaimId = GuesProcedureRecord.GetTopIndexClaimId(claimProcIndices, claimId, index);
                    int bottomIndexClaimId = GuesProcedureRecord.GetBottomIndexClaimId(claimProcIndices, claimId, index);
                    for (int i = topIndexClaimId; i <= bottomIndexClaimId; ++i)
                    {
                        if (allGuesClaimRecords[claimProcIndices[i].index].TheClaimsClaimId == claimId)
                            claimProcIndiceList.Add(claimProcIndices[i]);
                    }
                }
            }
            return claimProcIndiceList;
        }

        [SuppressMessage("Microsoft.SqlInjection", "CA2100:Review SQL queries for security vulnerabilities")]
        private static EntityCollection<GuesProcedureRecord> PopulateGuesProcedureRecords(
          ref IGenerationConnection con,
          int GuarId,
          List<int> claimIds)
        {
            bool ownsConnection = false;
            // A connection is only opened here when the caller passed none, and ownsConnection records that.
            // Only a connection opened here is closed and disposed, so a caller's connection is
            // left open.
            if (con == null)
            {
                Manager manager = new Manager();
                con = manager.CreateConnection();
                ownsConnection = true;
            }
            // The base SELECT comes from the connection for this type. The WHERE clause is
            // appended by string formatting with the guarantor id, a fixed chart status and the
            // comma-joined ids; for example, claimIds [7, 9] become "claimid in (7,9)". Both
            // callers return early on an empty list, so from them the IN list is never empty.
            string sqlSelectStatementString = con.GenerateBaseSelectStatementStringForAdhocQuery<GuesProcedureRecord>();
            string sql = string.Format("{0} WHERE guarid = {1} AND chartstatus = {2} AND claimid in ({3})", sqlSelectStatementString, GuarId, 102, string.Join<int>(",", claimIds));
            // The rows returned by the query are wrapped in a new collection by
            // PopulatedCollection.
            EntityCollection<GuesProcedureRecord> guesProcedureRecords = EntityCollection<GuesProcedureRecord>.PopulatedCollection((IEnumerable<GuesProcedureRecord>)((IConnection)con).ExecuteSQLQuerySelect<GuesProcedureRecord>(sql));
            if (ownsConnection)
            {
                ((IConnection)con).Close();
                ((IDisposable)con).Dispose();
            }
            return guesProcedureRecords;
        }

        [SuppressMessage("Microsoft.SqlInjection", "CA2100:Review SQL queries for security vulnerabilities")]
        private static EntityCollection<GuesProcedureRecord> PopulateGuesProcedureRecsForFamily(
          IGenerationConnection con,
          List<int> patIds,
          List<int> claimIds)
        {
            // Uses the same connection ownership rule as PopulateGuesProcedureRecords, but con is
            // not passed by ref, so a connection created here is never seen by the caller.
            bool ownsConnection = false;
            if (con == null)
            {
                Manager manager = new Manager();
                con = manager.CreateConnection();
                ownsConnection = true;
            }
            string sqlSelectStatementString = con.GenerateBaseSelectStatementStringForAdhocQuery<GuesProcedureRecord>();
            // Filters by the comma-joined patient ids instead of a guarantor, with the same fixed
            // chart status and claim id list.
            string sql = string.Format("{0} WHERE patid IN ({1}) AND chartstatus = {2} AND claimid in ({3})", sqlSelectStatementString, string.Join<int>(",", patIds), 102, string.Join<int>(",", claimIds));
            EntityCollection<GuesProcedureRecord> guesProcedureRecords = EntityCollection<GuesProcedureRecord>.PopulatedCollection((IEnumerable<GuesProcedureRecord>)((IConnection)con).ExecuteSQLQuerySelect<GuesProcedureRecord>(sql));
            if (ownsConnection)
            {
                ((IConnection)con).Close();
                ((IDisposable)con).Dispose();
            }
            return guesProcedureRecords;
        }

        /// <summary>
        /// Walks backward from startIndex while the claim ids match and returns the first index of
        /// the run, or 0 when the run reaches the start of the list. Example: ids [3, 5, 5] scanned
        /// from index 2 stop at index 0 and return 1.
        /// </summary>
        private static int GetTopIndexClaimId(List<ClaimProcIndice> records, int claimId, int startIndex)
        {
            for (int index = startIndex; index >= 0; --index)
            {
                if (records[index].claimId != claimId)
                    return index + 1;
            }
            return 0;
        }

        /// <summary>
        /// Walks forward and returns the last index of the run, or Count - 1 when the run reaches
        /// the end of the list. Example: ids [5, 5, 8] scanned from index 0 stop at index 2 and
        /// return 1.
        /// </summary>
        private static int GetBottomIndexClaimId(List<ClaimProcIndice> records, int claimId, int startIndex)
        {
            for (int index = startIndex; index < records.Count; ++index)
            {
                if (records[index].claimId != claimId)
                    return index - 1;
            }
            return records.Count - 1;
        }

        public static EntityCollection<GuesProcedureRecord> GetProcedureByProcId(IConnection con, int ProcId)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetProcedureByProcId, ProcId);
        }

        public static EntityCollection<GuesProcedureRecord> GetTxByGuar(IConnection con, int GuarId)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetTxByGuar, GuarId);
        }

        /// <summary>
        /// Passes TreatmentPlanA as the ChartStatus parameter, and the fixed OR terms of the filter
        /// add further statuses to it.
        /// </summary>
        public static EntityCollection<GuesProcedureRecord> GetAllTxProcedures(IConnection con)
        {
            return EntityCollection<GuesProcedureRecord>.LoadByFilter(con, GuesProcedureRecord.FILTER_GetTxByChartStatus, EChartStatus.TreatmentPlanA);
        }

        /// <summary>
        /// Orders by GuarId alone, so records for the same guarantor compare as 0 whatever their
        /// other fields; for example, GuarId 4 against GuarId 9 gives -1. A sort therefore groups
        /// records by guarantor without a defined order inside each group.
        /// </summary>
        int IComparable<GuesProcedureRecord>.CompareTo(GuesProcedureRecord other)
        {
            int num = 0;
            if (GuarId > other.GuarId)
                num = 1;
            else if (GuarId < other.GuarId)
                num = -1;
            return num;
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            GuesProcedureRecord guesProcedureRecord = obj as GuesProcedureRecord;
            return guesProcedureRecord != null && guesProcedureRecord.ProcedureId == ProcedureId;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
