/*
 * Maps the FullProcLog table to ProcLogRecord entities, which track edits through Dirty and
 * KeyValueChanged and also serve as transaction entries through ITransactionEntry. Static loaders
 * run the DefineFilter queries by guarantor, by guarantor with chart status or provider while
 * skipping zero amounts, and for a guarantor's single balance-forward and initial-balance rows.
 * ADAcode and Description read a ProcCodeRecord that is built on first access and cached in the
 * record. Records sort by ProcedureId through the explicit CompareTo.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.XMLEngine;
using Rallato.Common.Progress;
using Rallato.Common.Finance;
using Rallato.PORep.Misc;

namespace Rallato.PORep.Production
{
	/// <summary>
	/// Summary description for ProcLogRecord
	/// </summary>
    [TableMapping("FullProcLog")]
    [DefineFilter("GetByChartStatusAndGuarIdNoZero", "ChartStatus = ? AND GuarId = ? AND Amt <> 0", "@ChartStatus", "@GuarId")]
    [DefineFilter("GetByChartStatusAndGuarIdNoZeroForProvider", "GuarId = ? AND ProvId = ? AND Amt <> 0 ", "@GuarId", "@ProvId")]
    [DefineFilter("ByGuarId", "GuarId = ?", "@GuarId")]
    [DefineFilter("ByGuarIdBalForward", "GuarId = ? AND ProcLogOrder = 0 AND ChartStatus = 90 AND procLogClass = 0", "@GuarId" )]
    [DefineFilter("ByGuarIdInitialBalance", "GuarId = ? AND ProcLogOrder = 1 AND ChartStatus = 90 AND procLogClass = 0", "@GuarId")]
    public class ProcLogRecord : Persistent, IComparable<ProcLogRecord>, ITransactionEntryAging, ITransactionEntry
    {
        #region Private Consts
        /// <summary>
        /// Despite its name, the filter this string selects tests GuarId, ProvId and a nonzero Amt,
        /// but not ChartStatus.
        /// </summary>
        private const string BY_GUARID_NOZERO_FOR_PROVIDER = "GetByChartStatusAndGuarIdNoZeroForProvider";
        private const string SELBY_GUARID = "ByGuarId";
        /// <summary>
        /// The balance-forward and initial-balance filters differ only in ProcLogOrder, 0 versus 1;
        /// both also require ChartStatus 90 and procLogClass 0.
        /// </summary>
        private const string GUARID_BALANCE_FORWARD = "ByGuarIdBalForward";
        private const string GUARID_INITIAL_BALANCE = "ByGuarIdInitialBalance";
        private int _procedureId;
        private int _patId;
        private int _guarId;
        private DateTime _date;
        private byte _ProcLogOrder;
        private int _procCodeId;
        private DateTime _tpDate;
        private string _providerId;
        private EChartStatus _chartStatus;
        private EProcLogClass _procLogClass;
        private decimal _amount;
        private decimal _amtPrimInsPaid;
        private decimal _amtSecInsPaid;
        private decimal _materialCost;
        private decimal _labExpense;
        private DateTime _createDate;
        private Byte _surfm;
        private bool _history;

        /// <summary>
        /// Cache shared by ADAcode and Description; it is filled from ProcCodeId on the first read
        /// of either and never refreshed, so a later change to ProcCodeId does not reach it.
        /// </summary>
        private ProcCodeRecord _procCodeRecord;
        #endregion

        #region ITransactionEntry Members

        /// <summary>
        /// Reads and writes the same field as ProcCodeId, but its setter does not raise Dirty, so a
        /// change made through it is not flagged the way a ProcCodeId change is.
        /// </summary>
        public int Pay_Adj_PatientID
        {
            get { return this._procCodeId; }
            set { this._procCodeId = value; }
        }
        #endregion

        #region Ctor(s)

        public ProcLogRecord() { }
        #endregion

        #region ITransactionEntry explicit interface implementation

        /// <summary>
        /// Patient and guarantor come straight from the mapped PatId and GuarId columns.
        /// </summary>
        int ITransactionEntry.PatientId
        {
            get { return this.PatId; }
        }

        int ITransactionEntry.GuarantorId
        {
            get { return this.GuarId; }
        }

        /// <summary>
        /// Returns Pay_Adj_PatientID, which holds the ProcCodeId value.
        /// </summary>
        int ITransactionEntry.LinkedToPatientID
        {
            get { return this.Pay_Adj_PatientID; }
        }
        #endregion

        #region Column Mapped Properties

		[XMLSingleNode("ProcedureId")]
        [ColumnMapping("ProcId"), AutoNumber]
        public int ProcedureId
        {
            get
            {
                return _procedureId;
            }
            set
            {
                if (_procedureId != value)
                {
                    // As the AutoNumber key column, a change here also raises KeyValueChanged
                    // alongside Dirty.
                    KeyValueChanged = true;
                    Dirty = true;
                    _procedureId = value;
                }
            }
        }

        [ColumnMapping("PatId")]
        public int PatId
        {
            get
            {
                return _patId;
            }
            set
            {
                if (_patId != value)
                {
                    Dirty = true;
                    _patId = value;
                }
            }
        }

        [ColumnMapping("GuarId")]
        public int GuarId
        {
            get
            {
                return _guarId;
            }
            set
            {
                if (_guarId != value)
                {
                    Dirty = true;
                    _guarId = value;
                }
            }
        }

        [ColumnMapping("ProcDate")]
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (_date != value)
                {
                    Dirty = true;
                    _date = value;
                }
            }
        }

        [ColumnMapping("ProcLogOrder")]
        public byte ProcLogOrder
        {
            get
            {
                return _ProcLogOrder;
            }
            set
            {
                if (_ProcLogOrder != value)
                {
                    Dirty = true;
                    _ProcLogOrder = value;
                }
            }
        }

        [ColumnMapping("ProcCodeId")]
        public int ProcCodeId
        {
            get
            {
                return _procCodeId;
            }
            set
            {
                if (_procCodeId != value)
                {
                    Dirty = true;
                    _procCodeId = value;
                }
            }
        }

        [ColumnMapping("InvalidAsOfFlagsTpDate")]
        public DateTime TpDate
        {
            get
            {
                return this._tpDate;
            }
            set
            {
                if (this._tpDate != value)
                {
                    this.Dirty = true;
                    this._tpDate = value;
                }
            }
        }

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
                // Unlike most setters here, this one marks the record dirty even when the value is
                // unchanged; ProcLogClass below does the same.
                Dirty = true;
                _chartStatus = value;
            }
        }

        [ColumnMapping("procLogClass")]
        public EProcLogClass ProcLogClass
        {
            get { return this._procLogClass; }
            set
            {
                this.Dirty = true;
                this._procLogClass = value;
            }
        }

        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                if (this._amount != value)
                {
                    this.Dirty = true;
                    this._amount = value;
                }
            }
        }

        [ColumnMapping("AmtPrimInsPaid")]
        public decimal AmtPrimInsPaid
        {
            get
            {
                return this._amtPrimInsPaid;
            }
            set
            {
                if (this._amtPrimInsPaid != value)
                {
                    this.Dirty = true;

                    this._amtPrimInsPaid = value;
                }
            }
        }

        [ColumnMapping("AmtSecInsPaid")]
        public decimal AmtSecInsPaid
        {
            get
            {
                return this._amtSecInsPaid;
            }
            set
            {
                if (this._amtSecInsPaid != value)
                {
                    this.Dirty = true;

                    this._amtSecInsPaid = value;
                }
            }
        }

        [ColumnMapping("MaterialCost")]
        public decimal MaterialCost
        {
            get
            {
                return _materialCost;
            }
            set
            {
                if (this._materialCost != value)
                {
                    this.Dirty = true;


                    this._materialCost = value;
                }
            }
        }

        [ColumnMapping("LabExpense")]
        public decimal LabExpense
        {
            get
            {
                return _labExpense;
            }
            set
            {
                if (this._labExpense != value)
                {
                    this.Dirty = true;


                    this._labExpense = value;
                }
            }
        }

        [ColumnMapping("CreateDate")]
        public DateTime CreateDate
        {
            get
            {
                return this._createDate;
            }
            set
            {
                if (this._createDate != value)
                {
                    this.Dirty = true;

                    this._createDate = value;
                }
            }
        }

        [ColumnMapping("surfm")]
        public byte SurfM
        {
            get
            {
                return this._surfm;
            }
            set
            {
                // Assignment goes through the base class's SetValue<byte> rather than the inline
                // compare-then-Dirty pattern used by the other setters.
                SetValue<byte>(ref this._surfm, value);
            }
        }

        /// <summary>
        /// LITERALLY DOES THE SAME THING
        /// !!! FOR LEGACY ONLY
        /// </summary>
        public byte AdjustmentFlag
        {
            get { return this.SurfM; }
            set { this.SurfM = value; }
        }

        [ColumnMapping("History")]
        public bool History
        {
            get { return this._history; }
            set
            {
                if (this._history != value)
                {
                    this.Dirty = true;
                    this._history = value;
                }
            }
        }

        #endregion

        #region Read Only Properties

        public string ADAcode
        {
            get
            {
                string adaCode = string.Empty;
                
                // The first call constructs a ProcCodeRecord from the current ProcCodeId and keeps
                // it, so Description reuses the same instance instead of building another.
                if (this._procCodeRecord == null)
                {
                    this._procCodeRecord = new ProcCodeRecord(this.ProcCodeId);
                }
                
                if (this._procCodeRecord != null)
                {
                    adaCode = this._procCodeRecord.ADACode;
                }
                return adaCode;
            }
        }

        public string Description
        {
            get
            {
                string description = string.Empty;

                if (this._procCodeRecord == null)
                {
                    this._procCodeRecord = new ProcCodeRecord(this.ProcCodeId);

                }
                if (this._procCodeRecord != null)
                {
                    description = this._procCodeRecord.Description;
                }
                return description;
            }
        }

        public bool IsOffsettingAdjustment
        {
            // Convert.ToBoolean on a byte is true for any nonzero value, so SurfM of 1 or 2 both
            // count, while a Financial Adjustment with SurfM 0 is not offsetting.
            get { return this.ChartStatus == EChartStatus.Financial &&
                         this.ProcLogClass == EProcLogClass.Adjustment &&
                         Convert.ToBoolean(this.SurfM);
            }
        }
        #endregion

        #region Public Static Methods
        
        /// <summary>
        /// Uses the LoadByFilter overload that takes no connection, unlike ByGuarantorID below,
        /// which runs the same filter on the caller's connection.
        /// </summary>
        public static EntityCollection<ProcLogRecord> ByGuarID(int GuarId )
        {
            return EntityCollection<ProcLogRecord>.LoadByFilter(SELBY_GUARID, GuarId);
        }

        public static EntityCollection<ProcLogRecord> ByGuarantorID(int guarantorId, IConnection connection)
        {
            return EntityCollection<ProcLogRecord>.LoadByFilter(connection, SELBY_GUARID, guarantorId);
        }

        public static ProcLogRecord ByBalanceForward(int guarantorId, IConnection connection)
        {
            // When no row matches, the caller gets this new, unsaved record with default values
            // such as ProcedureId 0 and Amount 0, never null.
            ProcLogRecord balForward = new ProcLogRecord();
            EntityCollection<ProcLogRecord> balForwards = EntityCollection<ProcLogRecord>.LoadByFilter(connection, GUARID_BALANCE_FORWARD, guarantorId);
            if (balForwards.Count > 0)
            {
                // Takes the first row in the order LoadByFilter returns them; any further matches
                // are ignored.
                foreach (ProcLogRecord r in balForwards)
                {
                    balForward = r;
                    break; // get first and exit because there should only be one balance forward
                }
            }
            return balForward;
        }

        public static ProcLogRecord ByInitialBalance(int guarantorId, IConnection connection)
        {
            // Same pattern as ByBalanceForward: a default new record when nothing matches,
            // otherwise the first loaded row.
            ProcLogRecord initialBalance = new ProcLogRecord();
            EntityCollection<ProcLogRecord> initialBalances = EntityCollection<ProcLogRecord>.LoadByFilter(connection, GUARID_INITIAL_BALANCE, guarantorId);
            if (initialBalances.Count > 0)
            {
                foreach (ProcLogRecord r in initialBalances)
                {
                    initialBalance = r;
                    break; // get first and exit because there should only be one initial balance
                }
            }
            return initialBalance;
        }

        public static EntityCollection<ProcLogRecord> ByChartStatusAndGuarIdNoZero(EChartStatus chartStatus, int guarId)
        {
            // Forwards a null connection to the three-argument overload.
            return ByChartStatusAndGuarIdNoZero(chartStatus, guarId, null);
        }

        public static EntityCollection<ProcLogRecord> ByChartStatusAndGuarIdNoZero(EChartStatus chartStatus, int guarId, IConnection con)
        {
            // The enum is cast to byte before binding to the ChartStatus placeholder; guarId binds
            // second, matching the filter's parameter order, and the filter drops rows whose Amt
            // is 0.
            byte bStatus = (byte)chartStatus;
            return EntityCollection<ProcLogRecord>.LoadByFilter(con, "GetByChartStatusAndGuarIdNoZero", bStatus, guarId);
        }

        public static EntityCollection<ProcLogRecord> ByGuarIdNoZeroForProvider(int guarId, string providerId)
        {
            // Forwards a null connection to the overload below.
            return ByGuarIdNoZeroForProvider(guarId, providerId, (Connection)null);
        }

        public static EntityCollection<ProcLogRecord> ByGuarIdNoZeroForProvider(int guarId, string providerId, Connection con)
        {
            // guarId and providerId bind to the GuarId and ProvId placeholders in that order, and
            // the Amt <> 0 condition drops zero-amount rows.
            return EntityCollection<ProcLogRecord>.LoadByFilter(con,
                BY_GUARID_NOZERO_FOR_PROVIDER,
                guarId, providerId);
        }
        #endregion

        #region IComparable<ProcLogRecord> Members

        /// <summary>
        /// Orders by ProcedureId only; two records with the same ProcedureId compare equal.
        /// </summary>
        int IComparable<ProcLogRecord>.CompareTo(ProcLogRecord other)
        {
            int result = 0;
            if (this.ProcedureId > other.ProcedureId)
            {
                result = 1;
            }
            else if (this.ProcedureId < other.ProcedureId)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
            return result;
        }
        #endregion

    }
}
