/*
 * Keeps one guarantor's balance as a row of the Aging table, loaded and saved through the
 * Persistent base. The balance is split into four buckets by age (0-30, 31-60, 61-90 and 91+ days
 * before AgingDate). ApplyTransactionAmount files charges into a bucket by their date and spends
 * payments and credit adjustments against the oldest buckets first. A positive credit amount
 * instead rebuilds all four buckets from the guarantor's family transaction history. Callers clone
 * the record before a change so TotalsRecord can adjust totals from the before and after values
 * once Update succeeds. Recalculate takes a separate path: a database procedure rebuilds the row,
 * and the new values are then read back into this instance.
 */
using System;
using System.Data;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep.Production;

namespace Rallato.PORep.Finance
{
    #region [AgingRecord]
    ///<summary><para>
    ///Persistent aging balances (0-30, 31-60, 61-90 and 91+ days) of a guarantor.
    ///
    ///NOTE!!! Every persistent column must have a default value if Rallato.AutoConvert sees it as null 
    ///and variables of type System.DateTime must have default initial values set to minimum or 
    ///Nullable.
    ///
    ///</para>
    /// 
    /// <autogenindexpreserve21102013>AgingRecord()</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>AgingRecord(guaratorId As Integer)</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>AgingRecord(guaratorId As Integer, con As Persist.Common.IConnection)</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>GuarantorId</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>Aging0to30</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>Aging31to60</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>Aging61to90</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>Aging91plus</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>AgingDate</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>LastPayDate</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>LastPayAmount</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>LastInsurancePayDate</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>LastInsurancePayAmt</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>LastBillingDate</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>BillingType</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>BillingPref</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>PhoneTextConsent</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>LoadInsByGuarId(GuarId As System.Int32) As Persist.EntityCollection(Of AgingRecord)</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>TotalBalance</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>ApplyAmountForDate(date As DateTime, amount As Decimal)</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>ApplyTransactionAmount(data As IFinanceData, updateTotals As Bool, connection As Persist.Common.IConnection)</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>UpdateLastPayDates(data As IFinanceData)</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>ApplyTransactionAmount(data As IFinanceData)</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>Recalculate(data As IFinanceData, updateTotals As Bool, connection As Persist.Common.IConnection, initialAging As AgingRecord)</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>Update(optional con As Persist.Common.IConnection) As Bool</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>Insert(optional con As Persist.Common.IConnection) As Bool</autogenindexpreserve21102013>
    /// <autogenindexpreserve21102013>ValidateForUpdate() As Bool</autogenindexpreserve21102013>
    /// </summary>
    [TableMapping("Aging")]
    [DefineFilter("SELBY_GUARID", "GuarId = ?", "@GuarId")]
    public class AgingRecord : Persistent, ICloneable
    {
        #region Variable Declarations

        private const byte ORDER_INITIAL_BAL = 1;
        /// <summary>
        /// Backing fields are written directly only by Clone; all other code changes them through
        /// the properties, so Dirty is raised.
        /// </summary>
        private int _guaratorId;
        private decimal _aging0to30;
        private decimal _aging31to60;
        private decimal _aging61to90;
        private decimal _aging91plus;
        private System.DateTime _agingDate;
        private System.DateTime _lastPayDate;
        private decimal _lastPayAmount;
        private System.DateTime _lastInsurancePayDate;
        decimal _lastInsurancePayAmt;
        private System.DateTime _lastBillingDate;
        private byte _billingType;
        private byte _billingPref;
        private byte _phoneTextConsent;

        #endregion Variable Declarations

        #region Constructors

        public AgingRecord() { }

        public AgingRecord(int guarantorId) : this(guarantorId, null) { }

        /// <summary>
        /// Loads the Aging row whose GuarId key equals the given id, using the given connection;
        /// the one-argument constructor passes null for it.
        /// </summary>
        public AgingRecord(int guaratorId, IConnection con)
        {
            Load<AgingRecord>(guaratorId, con);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Key column: a changed value raises KeyValueChanged as well as Dirty.
        /// </summary>
        [ColumnMapping("GuarId"), KeyColumn()]
        public int GuarantorId
        {
            get { return this._guaratorId; }
            set
            {
                if (this._guaratorId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _guaratorId = value;
                }
            }
        }

        /// <summary>
        /// Like every setter here, this raises Dirty only when the value differs, so assigning an
        /// equal value leaves the record clean.
        /// </summary>
        [ColumnMapping("Aging0to30")]
        public decimal Aging0to30
        {
            get { return this._aging0to30; }
            set { if (this._aging0to30 != value) { Dirty = true; _aging0to30 = value; } }
        }

        [ColumnMapping("Aging31to60")]
        public decimal Aging31to60
        {
            get { return this._aging31to60; }
            set { if (this._aging31to60 != value) { Dirty = true; _aging31to60 = value; } }
        }

        [ColumnMapping("Aging61to90")]
        public decimal Aging61to90
        {
            get { return this._aging61to90; }
            set { if (this._aging61to90 != value) { Dirty = true; _aging61to90 = value; } }
        }

        [ColumnMapping("Aging91plus")]
        public decimal Aging91plus
        {
            get { return this._aging91plus; }
            set { if (this._aging91plus != value) { Dirty = true; _aging91plus = value; } }
        }

        [ColumnMapping("Agingdate")]
        public DateTime AgingDate
        {
            get { return this._agingDate; }
            set { if (this._agingDate != value) { Dirty = true; _agingDate = value; } }
        }

        [ColumnMapping("LastPayDate")]
        public DateTime LastPayDate
        {
            get { return this._lastPayDate; }
            set { if (this._lastPayDate != value) { Dirty = true; _lastPayDate = value; } }
        }

        [ColumnMapping("LastPayAmt")]
        public decimal LastPayAmount
        {
            get { return this._lastPayAmount; }
            set { if (this._lastPayAmount != value) { Dirty = true; _lastPayAmount = value; } }
        }

        [ColumnMapping("LastInsPayDate")]
        public DateTime LastInsurancePayDate
        {
            get { return this._lastInsurancePayDate; }
            set { if (this._lastInsurancePayDate != value) { Dirty = true; _lastInsurancePayDate = value; } }
        }

        [ColumnMapping("LastInsPayAmt")]
        public decimal LastInsurancePayAmt
        {
            get { return this._lastInsurancePayAmt; }
            set { if (this._lastInsurancePayAmt != value) { Dirty = true; _lastInsurancePayAmt = value; } }
        }

        [ColumnMapping("LastBillingDate")]
        public DateTime LastBillingDate
        {
            get { return this._lastBillingDate; }
            set { if (this._lastBillingDate != value) { Dirty = true; _lastBillingDate = value; } }
        }

        [ColumnMapping("BillingType")]
        public byte BillingType
        {
            get { return this._billingType; }
            set { if (this._billingType != value) { Dirty = true; _billingType = value; } }
        }

        [ColumnMapping("BillingPref")]
        public byte BillingPref
        {
            get { return this._billingPref; }
            set { if (this._billingPref != value) { Dirty = true; _billingPref = value; } }
        }

        [ColumnMapping("PhoneTextConsent")]
        public byte PhoneTextConsent
        {
            get { return this._phoneTextConsent; }
            set { if (this._phoneTextConsent != value) { Dirty = true; _phoneTextConsent = value; } }
        }
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Runs the SELBY_GUARID filter declared on the class, which matches rows on GuarId = the
        /// given id.
        /// </summary>
        [Obsolete("Just Use the constructor")]
        public static EntityCollection<AgingRecord> LoadInsByGuarId(Int32 GuarId) {
            return EntityCollection<AgingRecord>.LoadByFilter("SELBY_GUARID", GuarId);
        }

        /// <summary>
        /// Buckets can be negative after credits, e.g. 0-30 at -20 and 91+ at 80 give a total of
        /// 60.
        /// </summary>
        public decimal TotalBalance => Aging0to30 + Aging31to60 + Aging61to90 + Aging91plus;

        #endregion Public Methods

        /// <summary>
        /// Filled on the first read of AllFamilyTransactions and reused after that, so a later
        /// change to GuarantorId does not reload it.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Rallato.Common.Finance.ITransactionEntryAging> _allFamilyProcedures = null;
        public System.Collections.Generic.IEnumerable<Rallato.Common.Finance.ITransactionEntryAging> AllFamilyTransactions
        {
            get
            {
                if (_allFamilyProcedures == null)
                {
                    _allFamilyProcedures = ProcLogRecord.ByGuarID(GuarantorId);
                }
                return _allFamilyProcedures;
            }
        }

        /// <summary>
        /// Selects which age range RunInitialAgingPassForBucket sums.
        /// </summary>
        protected enum EAgingBucket
        {
            zero_thirty,
            thirtyone_sixty,
            sixtyone_ninety,
            ninetyone_plus
        }
        /// <summary>
        /// Rebuilds one bucket from transactions alone, before any credits are applied. It adds two
        /// parts. The first part covers billed Primary entries with ProcLogOrder 1 and a positive
        /// Amount, and sums a different field per bucket: AmtPrimInsPaid, AmtSecInsPaid,
        /// MaterialCost or LabExpense. The second part sums the positive Amount of other charges
        /// whose date falls in the bucket's window counted back from agingAsOfDate.
        /// </summary>
        protected static decimal RunInitialAgingPassForBucket(System.Collections.Generic.IEnumerable<Rallato.Common.Finance.ITransactionEntryAging> procs, EAgingBucket bucket, System.DateTime agingAsOfDate)
        {
            decimal bucketSum = 0;

            switch (bucket)
            {
                // Because && binds tighter than ||, the charge test reads as Unbilled, or Billed
                // and neither postClaim nor Primary. Only dates later than 30 days before the
                // as-of date count here, so with an as-of date of Mar 31 a charge on Mar 1 is left
                // for the 31-60 bucket.
                case EAgingBucket.zero_thirty:
                    {
                    // This essentiall uses the new Adjudication fields, however the logic is embedded here for efficiency. 
                    bucketSum = procs.Where(proc => proc.ChartStatus == Common.Progress.EChartStatus.Billed && proc.ProcLogClass == Common.Progress.EProcLogClass.Primary && proc.ProcLogOrder == 1 && proc.Amount > 0)
                        .Select(proc => proc.AmtPrimInsPaid).Sum() +
                    procs.Where(proc => (
                        proc.ChartStatus == Common.Progress.EChartStatus.Unbilled || 
                        proc.ChartStatus == Common.Progress.EChartStatus.Billed 
                                                          && proc.ProcLogClass != Common.Progress.EProcLogClass.postClaim 
                                                          && proc.ProcLogClass != Common.Progress.EProcLogClass.Primary
                        )
                        && proc.Amount > 0
                        && proc.Date.Date > agingAsOfDate.AddDays(-30).Date)
                        .Select(proc => proc.Amount).Sum();

                    break;
                    }
                    
                case EAgingBucket.thirtyone_sixty:
                    // Window is more than 60 and at most 30 days back; with an as-of date of Mar
                    // 31 this holds Mar 1 but not Mar 2.
                    bucketSum = procs.Where(proc => proc.ChartStatus == Common.Progress.EChartStatus.Billed && proc.ProcLogClass == Common.Progress.EProcLogClass.Primary && proc.ProcLogOrder == 1 && proc.Amount > 0)
                        .Select(proc => proc.AmtSecInsPaid).Sum() +
                        procs.Where(proc => (
                                            proc.ChartStatus == Common.Progress.EChartStatus.Unbilled || 
                                            proc.ChartStatus == Common.Progress.EChartStatus.Billed 
                                                          && proc.ProcLogClass != Common.Progress.EProcLogClass.postClaim 
                                                          && proc.ProcLogClass != Common.Progress.EProcLogClass.Primary
                                           ) 
                                            && proc.Amount > 0
                                            && proc.Date.Date > agingAsOfDate.AddDays(-60)
                                            && proc.Date.Date <= agingAsOfDate.AddDays(-30).Date
                                         )
                        .Select(proc => proc.Amount).Sum();
                    break;
                case EAgingBucket.sixtyone_ninety:
                    // Same shape as the 31-60 case, with the window moved to more than 90 and at
                    // most 60 days back.
                    bucketSum = procs.Where(proc => proc.ChartStatus == Common.Progress.EChartStatus.Billed && proc.ProcLogClass == Common.Progress.EProcLogClass.Primary && proc.ProcLogOrder == 1 && proc.Amount > 0)
                        .Select(proc => proc.MaterialCost).Sum() +
                        procs.Where(proc => ( proc.ChartStatus == Common.Progress.EChartStatus.Unbilled || 
                                             proc.ChartStatus == Common.Progress.EChartStatus.Billed 
                                                          && proc.ProcLogClass != Common.Progress.EProcLogClass.postClaim 
                                                          && proc.ProcLogClass != Common.Progress.EProcLogClass.Primary) 
                                            && proc.Amount > 0
                                            && proc.Date.Date > agingAsOfDate.AddDays(-90)
                                             && proc.Date.Date <= agingAsOfDate.AddDays(-60).Date
                                         )
                        .Select(proc => proc.Amount).Sum();
                    break;
                case EAgingBucket.ninetyone_plus:
                    // No lower limit: every qualifying charge dated 90 or more days before the
                    // as-of date lands here.
                    bucketSum = procs.Where(proc => proc.ChartStatus == Common.Progress.EChartStatus.Billed && proc.ProcLogClass == Common.Progress.EProcLogClass.Primary && proc.ProcLogOrder == 1 
                        && proc.Amount > 0)
                        .Select(proc => proc.LabExpense).Sum() +
                        procs.Where(proc => (proc.ChartStatus == Common.Progress.EChartStatus.Unbilled || 
                                             proc.ChartStatus == Common.Progress.EChartStatus.Billed 
                                                          && proc.ProcLogClass != Common.Progress.EProcLogClass.postClaim 
                                                          && proc.ProcLogClass != Common.Progress.EProcLogClass.Primary) 
                                            && proc.Amount > 0
                                            && proc.Date.Date <= agingAsOfDate.AddDays(-90).Date
                                         )
                        .Select(proc => proc.Amount).Sum();
                    break;
            }
            return bucketSum;
        }

        /// <summary>
        /// Spends a negative credit total against the buckets from oldest to newest. A bucket the
        /// credit fully covers is added into the credit and zeroed. The first bucket it cannot
        /// cover takes the rest, and the walk stops there. Example: credits -150 with 91+=80,
        /// 61-90=0, 31-60=50, 0-30=100 leaves 0, 0, 0 and 80. A zero total fails the first test and
        /// adds nothing. The method returns true on every path.
        /// </summary>
        private static bool RunCreditAgingPass(decimal credits, ref decimal zero_thirty, ref decimal thirtyone_sixty, ref decimal sixtyone_ninety, ref decimal ninetyone_plus)
        {
            // This essentially shifts values from one bucket to a higher / older one as a credit that was aged in that lesser bucket
            // is not large enough to cover the current total. It takes one or more of the higher bucket values to pay off the difference.
            if (Math.Abs(credits) >= ninetyone_plus && credits != 0)
            {
                credits += ninetyone_plus;
                ninetyone_plus = 0;
            }
            else
            {
                // The credit is smaller than this bucket, so the bucket is reduced by it and the
                // older-to-newer walk ends.
                ninetyone_plus += credits;
                return true;
            }

            if (Math.Abs(credits) >= sixtyone_ninety && credits != 0)
            {
                credits += sixtyone_ninety;
                sixtyone_ninety = 0;
            }
            else
            {
                sixtyone_ninety += credits;
                return true;
            }

            if (Math.Abs(credits) >= thirtyone_sixty && credits != 0)
            {
                credits += thirtyone_sixty;
                thirtyone_sixty = 0;
            }
            else
            {
                thirtyone_sixty += credits;
                return true;
            }
            // Whatever credit is left after the three older buckets goes to 0-30, which can then
            // become negative.
            zero_thirty += credits;
            return true;
        }

        /// <summary>
        /// Returns the bucket's new value and leaves in amount the part the bucket could not
        /// absorb. For bucket 40 and amount -100 it returns 0 and sets amount to -60. For amount
        /// -25 it returns 15 and sets amount to 0. A zero bucket leaves both values unchanged. A
        /// negative bucket returns 0 and adds its value into amount.
        /// </summary>
        private decimal CalcApplyCreditAmount(decimal bucket, ref decimal amount)
        {
            decimal nextAmount = bucket;
            if (bucket != 0)
            {
                nextAmount = Math.Max(bucket + amount, 0);
                amount = Math.Min(bucket + amount, 0);
            }
            return nextAmount;
        }

        private void ApplyCreditAmount(decimal amount)
        {
            // debits hitting the oldest bin first
            if (amount < 0)
            {
                Aging91plus = CalcApplyCreditAmount(Aging91plus, ref amount);
                if (amount != 0)
                    Aging61to90 = CalcApplyCreditAmount(Aging61to90, ref amount);
                if (amount != 0)
                    Aging31to60 = CalcApplyCreditAmount(Aging31to60, ref amount);
                // Any remainder lands in 0-30 without a floor, so an overpayment shows there as a
                // negative balance.
                if (amount != 0)
                    Aging0to30 += amount;
            }
            else if (amount > 0)
            {
                // A positive amount undoes earlier credit, so the buckets are rebuilt from history
                // instead of being adjusted in place.
                RevokeCreditAmount(amount);
            }
        }

        /// <summary>
        /// Recomputes every bucket from the family transactions as of AgingDate, then spends the
        /// total credit again, reduced by the returned amount. The four computed values replace the
        /// current buckets, so any earlier in-memory bucket changes are discarded.
        /// </summary>
        private void RevokeCreditAmount(decimal amount)
        {
            decimal zero_thirty = RunInitialAgingPassForBucket(AllFamilyTransactions, EAgingBucket.zero_thirty, AgingDate);
            decimal thirtyone_sixty = RunInitialAgingPassForBucket(AllFamilyTransactions, EAgingBucket.thirtyone_sixty, AgingDate);
            decimal sixtyone_ninety = RunInitialAgingPassForBucket(AllFamilyTransactions, EAgingBucket.sixtyone_ninety, AgingDate);
            decimal ninetyone_plus = RunInitialAgingPassForBucket(AllFamilyTransactions, EAgingBucket.ninetyone_plus, AgingDate);

            // Example: with billed credits summing to -200 and a returned amount of 50, a credit
            // of -150 is spread from the oldest bucket down.
            RunCreditAgingPass(GetCreditSum() + amount, ref zero_thirty, ref thirtyone_sixty, ref sixtyone_ninety, ref ninetyone_plus);

            // Assign bucket results.
            Aging0to30 = zero_thirty;
            Aging31to60 = thirtyone_sixty;
            Aging61to90 = sixtyone_ninety;
            Aging91plus = ninetyone_plus;
        }

        /// <summary>
        /// Adds the negative Amounts of billed entries: those that are not Primary, plus Primary
        /// entries whose ProcLogOrder is 1. The result is zero or below.
        /// </summary>
        public decimal GetCreditSum()
        {
            return AllFamilyTransactions.Where(p => p.ChartStatus == Common.Progress.EChartStatus.Billed && p.ProcLogClass != Common.Progress.EProcLogClass.Primary)
                .Where(p => p.Amount < 0)
                .Select(p => p.Amount).Sum() +
                AllFamilyTransactions.Where(p => p.ChartStatus == Common.Progress.EChartStatus.Billed && p.ProcLogClass == Common.Progress.EProcLogClass.Primary && p.ProcLogOrder == 1)
                .Where(p => p.Amount < 0)
                .Select(p => p.Amount).Sum();
        }

        #region Update & Custom Public Methods

        /// <summary>
        /// Boundaries are inclusive: with AgingDate Mar 31, an amount dated Mar 1 goes to 0-30,
        /// while ApplyChargeAmountForDate would put it in 31-60. Dates after AgingDate also go to
        /// 0-30.
        /// </summary>
        [System.Obsolete("Use ApplyChargeAmountForDate")]
        internal void ApplyAmountForDate(DateTime date, decimal amount)
        {
            date = date.Date;
            DateTime agingDate = AgingDate.Date;
            if (date >= agingDate.AddDays(-30))
            {
                Aging0to30 += amount;
                return;
            }
            if (date >= agingDate.AddDays(-60))
            {
                Aging31to60 += amount;
                return;
            }
            if (date >= agingDate.AddDays(-90))
            {
                Aging61to90 += amount;
                return;
            }
            Aging91plus += amount;
        }

        /// <summary>
        /// Uses strict boundaries matching the windows of RunInitialAgingPassForBucket, so a charge
        /// dated exactly 30 days before AgingDate goes to 31-60. The time of day is dropped from
        /// both dates first.
        /// </summary>
        internal void ApplyChargeAmountForDate(DateTime date, decimal amount)
        {
            date = date.Date;
            DateTime agingDate = AgingDate.Date;
            if (date > agingDate.AddDays(-30))
            {
                Aging0to30 += amount;
                return;
            }
            if (date > agingDate.AddDays(-60))
            {
                Aging31to60 += amount;
                return;
            }
            if (date > agingDate.AddDays(-90))
            {
                Aging61to90 += amount;
                return;
            }
            Aging91plus += amount;
        }

        /// <summary>
        /// Returns false with nothing changed when there is no guarantor id or no connection.
        /// Otherwise it applies the transaction, saves, and optionally moves totals. The result
        /// reflects only the save, not the totals update.
        /// </summary>
        public Boolean ApplyTransactionAmount(IFinanceData data, Boolean updateTotals, IConnection connection)
        {
            if (GuarantorId == 0 || connection == null) return false;

            // The snapshot must be taken before any bucket changes, because TotalsRecord receives
            // it as the before-state.
            var oldAging = this.Clone() as AgingRecord;

            ApplyTransactionAmount(data);
            if (data.FinanceType == EFinanceType.Payment)
                UpdateLastPayDates(data);
            // An exception from ApplyTransactionAmount for an unsupported type stops here before
            // Update, so nothing is saved.
            bool results = Update(connection);
            if (results && updateTotals)
                TotalsRecord.UpdateCurrentTotals(oldAging, this, data, connection);
            return results;
        }

        /// <summary>
        /// Loads the aging row for data.GuarantorId on the connection. If no row loads, it returns
        /// false without changes. When totals are requested, the result becomes that of
        /// TotalsRecord.AdjustAgingBins, unlike the instance method, which uses UpdateCurrentTotals
        /// and ignores its outcome.
        /// </summary>
        public static Boolean ApplyTransactionAmountToAgingAndTotals(IFinanceData data, Boolean updateTotals, IConnection con) {

            
            Boolean results = false;
            if (con == null) return false;

            AgingRecord beforeAging;
            var afterAging = new AgingRecord();
            if (afterAging.Load<AgingRecord>(data.GuarantorId, con)) {
                beforeAging = (AgingRecord)afterAging.Clone();
                afterAging.ApplyTransactionAmount(data);
                if (data.FinanceType == EFinanceType.Payment) {
                    afterAging.UpdateLastPayDates(data);
                }
                results = afterAging.Update(con);
                if (results && updateTotals) {

                    results = TotalsRecord.AdjustAgingBins(con, beforeAging, afterAging, data);
                }

            }
            return results;
        }

        /// <summary>
        /// Payment amounts are stored with their sign flipped, so a payment of -75 records 75. A
        /// payment on the same date as the stored one is added to it, a later one replaces it, and
        /// an earlier one is ignored. The insurance fields follow the same rules.
        /// </summary>
        private void UpdateLastPayDates(IFinanceData data)
        {
            if (data.FinanceType == EFinanceType.Payment)
            {
                if (data.Date == LastPayDate)
                {
                    LastPayAmount += -data.Amount;
                }
                else if (data.Date > LastPayDate)
                {
                    LastPayDate = data.Date;
                    LastPayAmount = -data.Amount;
                }
            }
            else if (data.FinanceType == EFinanceType.InsurancePayment)
            {
                if (data.Date == LastInsurancePayDate)
                {
                    LastInsurancePayAmt += -data.Amount;
                }
                else if (data.Date >= LastInsurancePayDate)
                {
                    LastInsurancePayDate = data.Date;
                    LastInsurancePayAmt = -data.Amount;
                }
            }
        }

        /// <summary>
        /// Chooses the bucket logic by transaction type and throws for InsurancePayment and every
        /// type not listed, before touching any bucket.
        /// </summary>
        private void ApplyTransactionAmount(IFinanceData data)
        {
            switch (data.FinanceType)
            {
                case EFinanceType.ChargeAdjustment:
                    // Procedures and charge adjustments use the strict 30/60/90-day boundaries.
                    ApplyChargeAmountForDate(data.Date, data.Amount);
                    break;
                case EFinanceType.Procedure:
                    ApplyChargeAmountForDate(data.Date, data.Amount);
                    break;
                case EFinanceType.FinanceCharge:
                    // Finance and late charges use the older inclusive boundaries.
                    ApplyAmountForDate(data.Date, data.Amount);
                    break;
                case EFinanceType.LateCharge:
                    ApplyAmountForDate(data.Date, data.Amount);
                    break;
                case EFinanceType.Payment:
                case EFinanceType.CreditAdjustment:
                    // Payments and credit adjustments are aged by amount rather than by date.
                    ApplyCreditAmount(data.Amount);
                    break;
                case EFinanceType.InsurancePayment:
                default:
                    throw new Exception("Not implmented yet.");
            }
        }

        /// <summary>
        /// Has the database procedure rebuild the guarantor's aging row, then reads it back into
        /// this instance. When updateTotals is set, TotalsRecord receives initialAging as the
        /// before-state, so callers must capture it before calling. Any exception is written to the
        /// console and reported as false.
        /// </summary>
        public Boolean Recalculate(IFinanceData data, Boolean updateTotals, IConnection connection, AgingRecord initialAging) {
            if (connection == null) return false;

            var parms = new[] { new SPParamTuple("guarid", GuarantorId) };
            bool results = false;
            try {
                // The procedure works only from the guarantor id; data is used only for the totals
                // update.
                connection.ExecuteSQLNonQuery("CALL admin.p_sp_recalculateaging(?)", parms);
                RefreshCurrentAging(connection);

                if (updateTotals)
                    TotalsRecord.UpdateCurrentTotals(initialAging, this, data, connection);
                results = true;
            }
            catch (Exception ex) {
                System.Console.WriteLine($"An error occurred recalculating the aging: {ex.Message}");
                results = false;
            }
            return results;
        }

        /// <summary>
        /// Throws when no row exists for GuarantorId; Recalculate catches this. LastPayDate,
        /// BillingPref and PhoneTextConsent keep their in-memory values, since only the listed
        /// fields are copied.
        /// </summary>
        private void RefreshCurrentAging(IConnection connection) {
            var guarantorAging = new AgingRecord();
            if (!guarantorAging.Load<AgingRecord>(GuarantorId, connection))
            {
                throw new Exception($"Error loading aging record for guarantor with ID {GuarantorId}");
            }
            // Assigning through the setters raises Dirty for every value that differs from memory.
            this.Aging0to30 = guarantorAging.Aging0to30;
            this.Aging31to60 = guarantorAging.Aging31to60;
            this.Aging61to90 = guarantorAging.Aging61to90;
            this.Aging91plus = guarantorAging.Aging91plus;
            this.AgingDate = guarantorAging.AgingDate;
            this.BillingType = guarantorAging.BillingType;
            this.LastBillingDate = guarantorAging.LastBillingDate;
            this.LastPayAmount = guarantorAging.LastPayAmount;
            this.LastInsurancePayAmt = guarantorAging.LastInsurancePayAmt;
            this.LastInsurancePayDate = guarantorAging.LastInsurancePayDate;
        }

        /// <summary>
        /// Returns false only when validation fails, and in that case nothing is written.
        /// </summary>
        public override Boolean Update(IConnection con = null)
        {
            Boolean results = false;
            if (ValidateForUpdate())
            {
                /*Note, that I do not worry about base.Update returning false */
                /*It can only fail if exceptions are off.  */
                base.Update(con);
                results = true;
            }
            return results;
        }

        /// <summary>
        /// Unlike Update, this returns the base Insert result when validation passes.
        /// </summary>
        public override Boolean Insert(IConnection con = null)
        {
            Boolean results = false;
            if (ValidateForUpdate())
            {
                results = base.Insert(con);
            }
            return results;
        }
        #region Transaction Validation
        public override Boolean ValidateForUpdate()
        {
            Boolean results = true;
            // A zero guarantor id makes both Update and Insert return false without calling the
            // base class.
            if (this.GuarantorId == 0)
            {
                return false;
            }
            if (AgingDate == null)
            {
                return false;
            }
            return results;
        }
        #endregion Transaction Validation

        #endregion Update & Custom Public Methods

        #region Object Clone

        /// <summary>
        /// Assigns backing fields directly, so the copy's setters never run. The transaction cache
        /// is not assigned, so the copy stays null until its first read of AllFamilyTransactions.
        /// The callers in this class use the copy as the before-state for totals.
        /// </summary>
        public object Clone()
        {
            AgingRecord tmp = new AgingRecord
            {
                // Copy all value type explicitly
                _guaratorId = this._guaratorId,
                _aging0to30 = this._aging0to30,
                _aging31to60 = this._aging31to60,
                _aging61to90 = this._aging61to90,
                _aging91plus = this._aging91plus,
                _agingDate = this._agingDate,
                _lastPayDate = this._lastPayDate,
                _lastPayAmount = this._lastPayAmount,
                _lastInsurancePayDate = this._lastInsurancePayDate,
                _lastInsurancePayAmt = this._lastInsurancePayAmt,
                _lastBillingDate = this._lastBillingDate,
                _billingType = this._billingType,
                _billingPref = this._billingPref,
                _phoneTextConsent = this._phoneTextConsent

            };

            return tmp;

        }

        #endregion
    }
    #endregion[/AgingRecord]

}
