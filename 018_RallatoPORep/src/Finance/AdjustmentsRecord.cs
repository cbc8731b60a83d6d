/*
 * Maps financial adjustment rows of the FullProcLog table and keeps the guarantor's aging, the
 * running totals and the claim's adjusted totals in step whenever an adjustment is inserted,
 * updated or deleted. Each save runs on one connection in a fixed order: the base class writes the
 * row, then the note is saved, then aging and totals are updated, then the claim. The first step
 * that fails or throws makes the whole call return false, and that rolls back when the record
 * opened the connection itself. The amount, date and provider captured after a successful keyed
 * load are the baseline for update and delete deltas. The definition text decides whether an
 * adjustment is a charge or a credit adjustment, and that choice picks the aging path, the claim
 * column and the sign rule used in validation.
 */
using Pelnero.Common.Entities;
using Rallato.Common.Finance;
using Rallato.Common.Progress;
using Rallato.PORep.Misc;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Rallato.PORep.Finance
{
    /// <summary>
    /// These constant column parameters pin the same chart status and class values that the
    /// parameterless constructor assigns to the mapped properties.
    /// </summary>
    [TableMapping("FullProcLog")]
    [ConstantColumnParameter("ChartStatus", (byte)EChartStatus.Financial)]
    [ConstantColumnParameter("proclogclass", (byte)EProcLogClass.Adjustment)]
    public class AdjustmentsRecord : Persistent, IFinanceDataMutable, IFinanceData, IAdjustmentEntry, IPaymentEntry, ICloneable 
    {
        /// <summary>
        /// Set only by Load() and Load(IConnection); it stays false after a failed load, so the
        /// next call tries again, and it is never set while the Id is 0.
        /// </summary>
        private bool _isLoaded;
        private int _id;
        private int _patiendId;
        private int _claimId;
        private int _guarantorId;
        private int _linkedToId;
        private String _providerId;
        private bool _isInHistory;
        private decimal _amount;
        private DateTime _date;
        private DateTime _createDate;
        /// <summary>
        /// Bank number as ASCII bytes; readers trim trailing NUL characters, so a padded value and
        /// its unpadded text compare equal.
        /// </summary>
        private byte[] _bankNumberArray;
        private bool _isDorroRix;
        private EProcLogClass _class;
        private EChartStatus _chartstatus;
        /// <summary>
        /// Created lazily by LoadNote and kept for the record's lifetime; SaveNote and DeleteNote
        /// reach it through NoteText, which makes sure it exists first.
        /// </summary>
        private AdjustmentsNoteRecord _noteRecord;
        /// <summary>
        /// Cached definition; LoadDefinition replaces it whenever its Id no longer equals
        /// DefinitionId.
        /// </summary>
        private DefAdjustmentRecord _definitionRecord;
        /// <summary>
        /// Stays null until LoadCareCreditNoteRecord fills it, and IsCareCredit treats any non-null
        /// value as a care credit entry.
        /// </summary>
        private PaymentRecord.CareCreditNotes _careCreditNotes = null;
        private bool _isOffsetting;
        /// <summary>
        /// Stored as sbyte in proclogorder and also surfaced as IFinanceData.Order and the obsolete
        /// TypeId.
        /// </summary>
        private sbyte _definitionId;

        public AdjustmentsRecord() 
        {
            _class = EProcLogClass.Adjustment;
            _chartstatus = EChartStatus.Financial;
        }

        public AdjustmentsRecord(int id) : this()
        {
            _id = id;
        }
        #region Public properties

        #region IAdjustmentEntry
        [ColumnMapping("ProcId")]
        [AutoNumber]
        public int Id
        {
            get { return _id; }
            set { SetValue(ref _id, value); }
        }

        [ColumnMapping("Patid")]
        public int PatientId
        {
            get { return _patiendId; }
            set { SetValue(ref _patiendId, value); }
        }

        [ColumnMapping("Guarid")]
        public int GuarantorId
        {
            get { return _guarantorId; }
            set { SetValue(ref _guarantorId, value); }
        }

        [ColumnMapping("Provid")]
        public string ProviderId
        {
            get { return _providerId; }
            set { SetValue(ref _providerId, value); }
        }

        [ColumnMapping("ProcCodeID")]
        public int LinkedToId
        {
            get { return _linkedToId; }
            set { SetValue(ref _linkedToId, value); }
        }

        [ColumnMapping("ClaimId")]
        public int ClaimId
        {
            get { return _claimId; }
            set { SetValue(ref _claimId, value); }
        }

        [ColumnMapping("History")]
        public bool IsInHistory
        {
            get { return _isInHistory; }
            set { SetValue(ref _isInHistory, value); }
        }

        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get { return _amount; }
            set { SetValue(ref _amount, value); }
        }

        [ColumnMapping("Createdate")]
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { SetValue(ref _createDate, value); }
        }

        [ColumnMapping("proclogclass")]
        public EProcLogClass Class
        {
            get { return _class; }
            set { SetValue(ref _class, value); }
        }

        [ColumnMapping("chartstatus")]
        public EChartStatus ChartStatus
        {
            get { return _chartstatus; }
            set { SetValue(ref _chartstatus, value); }
        }

        [ColumnMapping("proclogorder")]
        public sbyte DefinitionId
        {
            get { return _definitionId; }
            set { SetValue(ref _definitionId, value); }
        }

        [ColumnMapping("procdate")]
        public DateTime Date
        {
            get { return _date; }
            set { SetValue(ref _date, value); }
        }

        [ColumnMapping("IsDorroRix")]
        public bool IsDorroRix
        {
            get { return _isDorroRix; }
            set { SetValue(ref _isDorroRix, value); }
        }

        #endregion

        [ColumnMapping("surfm")]
        public bool IsOffsetting
        {
            get { return _isOffsetting; }
            set { SetValue(ref _isOffsetting, value); }
        }

        #region IAdjustmentEntry

        /// <summary>
        /// Casts through byte on read and to sbyte on write, so DefinitionId -1 reads as 255 and,
        /// in an unchecked context, writing 200 stores -56.
        /// </summary>
        [System.Obsolete("Use DefinitionId istead.")]
        public short TypeId 
        {
            get { return (byte)_definitionId;}
            set { SetValue(ref _definitionId, (sbyte)value); }
        }

        /// <summary>
        /// If Load(IConnection) has not run, reading creates the note holder on first use; that
        /// path passes no connection, so a saved record's note is built from Id without its Load
        /// being called.
        /// </summary>
        public string NoteText
        {
            get 
            {
                LoadNote();
                return _noteRecord.Text;
            }
            set 
            {
                LoadNote();

                // Dirty is raised only for a real change, so assigning the same text does not flag
                // the adjustment for saving.
                if (_noteRecord.Text != value)
                {
                    _noteRecord.Text = value;
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// Read-only description of the definition, loaded without a connection; GetFinanceType
        /// derives the charge or credit kind from it.
        /// </summary>
        public string Definition 
        {
            get 
            {
                LoadDefinition();
                return _definitionRecord.Description;
            }
        }

        public int LinkAdjustmentId { get; set; }

        /// <summary>
        /// Evaluated on every read, which reloads the definition if DefinitionId has changed since
        /// the last read.
        /// </summary>
        public virtual EFinanceType FinanceType
        {
            get { return GetFinanceType(); }
        }

        EChartStatus IFinanceData.Chart_Status
        {
            get { return ChartStatus; }
        }

        EProcLogClass IFinanceData.ChargeClass
        {
            get { return Class; }            
        }

        int IFinanceData.Order
        {
            get { return DefinitionId; }
        }

        bool IFinanceData.ApplyToPaymentAgreement
        {
            get { return false; }
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Baselines written by SaveInitials after a successful keyed load; on a never-loaded
        /// record they keep their defaults, so an insert's delta is the full Amount.
        /// </summary>
        protected decimal InitialAmount { get; set; }

        decimal IFinanceDataMutable.InitialAmount
        {
            get { return InitialAmount; }
        }

        protected DateTime InitialDate { get; set; }

        DateTime IFinanceDataMutable.InitialDate
        {
            get { return InitialDate; }
        }

        protected String InitialProviderId { get; set; }

        string IFinanceDataMutable.InitialProviderId
        {
            get { return InitialProviderId; }
        }  

        /// <summary>
        /// Set by Insert, Update and Delete before any dependent step, because GetAmountToUpdate
        /// and UpdateAgingAndTotals branch on it.
        /// </summary>
        protected FinanceAction Action { get; set; }

        FinanceAction IFinanceDataMutable.Action
        {
            get { return Action; }
        }
        #endregion

        #region IPaymentEntry

        /// <summary>
        /// Adjustments carry no EasyPay transaction: the id always reads 0 and setting it throws.
        /// </summary>
        int IPaymentEntry.EasyPayTransactionId
        {
            get { return 0; }
            set { throw new NotSupportedException(); }
        }

        bool IPaymentEntry.IsAdjustment
        {
            get { return true; }
        }

        /// <summary>
        /// These two interface properties have no column mapping, so their values live only in this
        /// instance.
        /// </summary>
        bool IPaymentEntry.ApplyToPaymentAgreement { get; set; }

        string IPaymentEntry.CheckNumber { get; set; }

        string IPaymentEntry.BankNumber
        {
            // Loads the row first if needed, so reading the bank number of an unloaded record with
            // a nonzero Id goes to the database.
            get 
            {
                Load();
                if (_bankNumberArray == null)
                    return null;

                return Encoding.ASCII.GetString(_bankNumberArray).TrimEnd('\0');
            }
            set 
            {
                // Compares against the decoded, NUL-trimmed text, so assigning the same number
                // leaves Dirty unchanged while bytes are present; ASCII encoding turns non-ASCII
                // characters into '?'.
                if (_bankNumberArray == null || Encoding.ASCII.GetString(_bankNumberArray).TrimEnd('\0') != value)
                {
                    Dirty = true;
                    if (value == null)
                    {
                        _bankNumberArray = null;
                        return;
                    }

                    _bankNumberArray = Encoding.ASCII.GetBytes(value);
                } 
            }
        }

        #endregion

        #region ICarePayment

        /// <summary>
        /// Every member in this region throws NotSupportedException on both get and set.
        /// </summary>
        public int PatientPaymentLink
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public int EasyPayTransId
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public int PaymentId
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public short PaymentTypeId
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public string PracticeMemoText
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public string FinanceOptionText
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #endregion

        #region CRUD
        /// <summary>
        /// The stored-procedure and executing-user overloads are not supported; only the
        /// connection-based Insert, Update and Delete overrides do work.
        /// </summary>
        public bool Delete(IConnection connection, bool useStoredProcedure, string executingUser)
        {
            throw new NotSupportedException();
        }

        public bool Delete(IConnection connection, bool useStoredProcedure)
        {
            throw new NotSupportedException();
        }

        public bool Update(IConnection connection, bool useStoredProcedure, string executingUser)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// All three validations run the same check, so even a delete needs a definition with a
        /// nonzero DefId and an amount whose sign matches the adjustment kind.
        /// </summary>
        public override bool ValidateForInsert(IConnection con)
        {
            return Validate(con);
        }

        public override bool ValidateForUpdate(IConnection con)
        {
            return Validate(con);
        }

        public override bool ValidateForDelete(IConnection con)
        {
            return Validate(con);
        }

        /// <summary>
        /// Passing null routes the insert through SaveOnOwnConnection, which gives it a transaction
        /// of its own.
        /// </summary>
        public override bool Insert()
        {
            return Insert((IConnection)null);
        }

        public override bool Insert(IConnection con)
        {   
            // Without a connection the call re-enters itself on a fresh one inside
            // SaveOnOwnConnection.
            if (con == null)
                return SaveOnOwnConnection(Insert);
            try
            {
                // The creation date is the server's date with the time stripped, not the client
                // clock.
                CreateDate = con.GetServerTime().Date;
                Action = FinanceAction.Add;

                // Order matters: the note takes this record's Id, and the aging and claim steps
                // read Action and the stored amounts, so all of them follow the row write;
                // short-circuiting stops at the first false.
                if (base.Insert(con) && SaveNote(con) && UpdateAgingAndTotals(con) && UpdateClaimTotals(con))
                    return true;

                // Turning a false step into an exception sends every failure through the one catch
                // below, which reports it as false.
                throw new InvalidOperationException();
            }
            catch (Exception) 
            {
                return false;
            }
        }

        public override bool Delete(IConnection con)
        {
            if (con == null)
                return SaveOnOwnConnection(Delete);
            try
            {
                Action = FinanceAction.Delete;

                // DeleteNote passes without touching the database when there is no note text or
                // the note was never saved; aging and the claim then receive the negated initial
                // amount.
                if (base.Delete(con) && DeleteNote(con) && UpdateAgingAndTotals(con) && UpdateClaimTotals(con))
                    return true;

                throw new InvalidOperationException();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool Update()
        {
            return Update(null);
        }
        
        public override bool Update(IConnection con)
        {
            if (con == null)
                return SaveOnOwnConnection(Update);
            try
            {
                Action = FinanceAction.Update;
                if (base.Update(con) && SaveNote(con) && UpdateAgingAndTotals(con) && UpdateClaimTotals(con))
                    return true;

                throw new InvalidOperationException();
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only this keyed overload records the initial values, and only when the load succeeds.
        /// </summary>
        public override bool Load<T>(object[] keyValues, IConnection con = null)
        {
            bool res = base.Load<T>(keyValues, con);
            if (res) OnLoaded();
            return res;
        }

        public void Load()
        {
            // Loads the row alone; the note and the definition stay lazy and are fetched without a
            // connection on first use.
            if (!_isLoaded && _id != 0)
                _isLoaded = base.Load<AdjustmentsRecord>(_id);
        }

        /// <summary>
        /// Loads the row, the note and the definition on the same connection, once per instance.
        /// </summary>
        public void Load(IConnection connection)
        {
            if (!_isLoaded && _id != 0)
            {
                _isLoaded = base.Load<AdjustmentsRecord>(_id, connection);
                LoadNote(connection);
                LoadDefinition(connection);
            }
        }

        /// <summary>
        /// Copies the mapped values and clones the note, but shares the definition record; initial
        /// values, Action, the bank and check numbers, LinkAdjustmentId and care credit notes are
        /// not copied, so the clone's InitialAmount is 0.
        /// </summary>
        public object Clone()
        {
            return new AdjustmentsRecord()
            {
                Id = this.Id,
                PatientId = this.PatientId,
                GuarantorId = this.GuarantorId,
                ProviderId = this.ProviderId,
                LinkedToId = this.LinkedToId,
                ClaimId = this.ClaimId,
                IsInHistory = this.IsInHistory,
                Amount = this.Amount,
                CreateDate = this.CreateDate,
                Class = this.Class,
                ChartStatus = this.ChartStatus,
                DefinitionId = this.DefinitionId,
                Date = this.Date,
                IsDorroRix = this.IsDorroRix,
                IsOffsetting = this.IsOffsetting,
                _noteRecord = this._noteRecord?.Clone() as AdjustmentsNoteRecord,
                _definitionRecord = _definitionRecord
            };
        }
        #endregion

        protected void OnLoaded()
        {
            SaveInitials();
        }

        #region Private methods
        /// <summary>
        /// Without a caller's connection the save runs on one of its own, in a transaction of its own:
        /// it reads the server's time and writes the note, the aging and the claim's totals through it.
        /// </summary>
        private static bool SaveOnOwnConnection(Func<IConnection, bool> save)
        {
            using (IConnection con = Manager.GetNewConnection())
            {
                con.BeginTransaction();
                bool res = save(con);
                // Insert, Update and Delete catch their own exceptions, so any failure reaches
                // here as false and undoes every write made through this connection.
                if (res) con.Commit(); else con.Rollback();
                return res;
            }
        }

        /// <summary>
        /// Three outcomes: keep an existing holder, create an empty one for an unsaved record, or
        /// create one keyed by Id and load it only when a connection is given.
        /// </summary>
        private void LoadNote(IConnection connection = null)
        {
            if (_noteRecord != null)
                return;

            if (Id == 0)
            {
                _noteRecord = new AdjustmentsNoteRecord();
                return;
            }

            _noteRecord = new AdjustmentsNoteRecord(Id);

            if(connection != null)
                _noteRecord.Load(connection);
        }

        private bool SaveNote(IConnection connection)
        {
            bool res = false;
            // Blank or whitespace-only text means the note is removed rather than saved empty.
            if (String.IsNullOrWhiteSpace(NoteText))
            {
                res = _noteRecord.Delete(connection);
            }
            else
            {
                // A note with Id 0 has not been stored yet, so it is inserted under this
                // adjustment's Id.
                if (_noteRecord.Id != 0)
                    res = _noteRecord.Update(connection);
                else
                {
                    _noteRecord.Id = Id;
                    res = _noteRecord.Insert(connection);
                }
            }

            return res;
        }

        private bool DeleteNote(IConnection connection)
        {
            // Succeeds without a database call when there is no text or the note was never stored;
            // otherwise the result is that of deleting the note.
            return String.IsNullOrWhiteSpace(NoteText) || _noteRecord.Id == 0 || _noteRecord.Delete(connection);
        }

        private void LoadDefinition(IConnection connection = null)
        {
            // The cache holds only while the loaded record's Id still matches DefinitionId.
            if (_definitionRecord != null && _definitionRecord?.Id == DefinitionId)
                return;

            // DefinitionId 0 yields an empty definition instead of a lookup.
            if (DefinitionId == 0)
            {
                _definitionRecord = new DefAdjustmentRecord();
                return;
            }

            _definitionRecord = new DefAdjustmentRecord(DefinitionId, connection);
        }

        /// <summary>
        /// Adds the change in amount to the claim's pay-adjusted or charge-adjusted total, chosen
        /// by finance type, and 0 to the other; a credit adjustment edited from -40 to -50 adds -10
        /// to totalpayadjusted.
        /// </summary>
        private bool UpdateClaimTotals(IConnection connection)
        {
            // Adjustments not tied to a claim have nothing to update and count as success.
            if (ClaimId == 0)
                return true;

            decimal chargeadjusted = 0;
            decimal payadjusted = 0;

            if (FinanceType == EFinanceType.CreditAdjustment)
            {
                payadjusted = GetAmountToUpdate();
            }
            if (FinanceType == EFinanceType.ChargeAdjustment)
            {
                chargeadjusted = GetAmountToUpdate();
            }

            #region SQL Query
            // InvariantCulture keeps '.' as the decimal separator whatever the current culture is.
            string sql = String.Format(CultureInfo.InvariantCulture, @"UPDATE admin.{0} 
                                                                  SET 
                                                                     totalpayadjusted = totalpayadjusted + {1}, 
                                                                     totalchgadjusted = totalchgadjusted + {2}  
                                                                  WHERE claimID = {3}", "Claim", payadjusted, chargeadjusted, ClaimId);
            #endregion

            // Fails the whole save when no Claim row has this ClaimId.
            return connection.ExecuteSQLNonQuery(sql) > 0;
        }

        /// <summary>
        /// Delete reverses the loaded amount, while insert and update send the difference from it:
        /// loaded at 30 and changed to 45 gives 15, deleting it gives -30, and a new 20 gives 20
        /// because InitialAmount is 0.
        /// </summary>
        private decimal GetAmountToUpdate()
        {
            if (Action == FinanceAction.Delete)
                return InitialAmount * -1;
            else
                return Amount - InitialAmount;
        }

        private bool UpdateAgingAndTotals(IConnection connection)
        {
            // Offsetting adjustments leave aging and totals untouched.
            if (IsOffsetting)
                return true;

            // Snapshots of the current amount, date and provider; the helpers overwrite Amount
            // while applying deltas, and the finally block puts all three back.
            decimal initialAmount = Amount;
            DateTime initialDate = Date;
            string initialProviderId = ProviderId;

            try
            {
                // ar is the record the helpers change, and its clone is passed as the pre-change
                // aging for totals and recalculation.
                AgingRecord ar = new AgingRecord(GuarantorId, connection);
                AgingRecord aging = ar.Clone() as AgingRecord;

                // A loaded aging record with GuarantorId 0 falls through to return false, failing
                // the save.
                if (ar.GuarantorId != 0)
                {
                    switch (Action)
                    {
                        // Add, and any action not listed, applies the full amount to aging.
                        case (FinanceAction.Add):
                        default:
                            return ar.ApplyTransactionAmount(this, true, connection);

                        case (FinanceAction.Update):
                            {
                                if (FinanceType == EFinanceType.ChargeAdjustment)
                                    return UpdateAgingAndTotalsOnUpdateChargeAdjustment(connection, ar, aging);
                                else
                                    return UpdateAgingAndTotalsOnUpdateCreditAdjustment(connection, initialAmount, ar, aging);
                            }

                        case (FinanceAction.Delete):
                            {
                                if (FinanceType == EFinanceType.ChargeAdjustment)
                                    return UpdateAgingAndTotalsOnChargeAdjustmentDelete(connection, ar, aging);
                                else
                                    return UpdateAgingAndTotalsOnCreditAdjustmentDelete(connection, initialAmount, ar, aging);
                            }
                    }
                }
            }
            finally
            {
                Amount = initialAmount;
                Date = initialDate;
                ProviderId = initialProviderId;
            }

            return false;
        }

        /// <summary>
        /// Applies the reversal of the loaded amount (-20 is applied as +20), then restores the
        /// current amount before updating totals; both steps must succeed.
        /// </summary>
        private bool UpdateAgingAndTotalsOnCreditAdjustmentDelete(IConnection connection, decimal amount, AgingRecord aging, AgingRecord initialAging)
        {
            Amount = InitialAmount * -1;
            bool deleted = aging.ApplyTransactionAmount(this, false, connection);
            bool totalsUpdated = false;
            
            if (deleted)
            {
                Amount = amount;
                totalsUpdated = UpdateTotals(connection, initialAging, aging);
            }

            return deleted && totalsUpdated;
        }

        /// <summary>
        /// Charge adjustments, on update and on delete alike, recalculate aging against the
        /// pre-change snapshot.
        /// </summary>
        private bool UpdateAgingAndTotalsOnChargeAdjustmentDelete(IConnection connection, AgingRecord aging, AgingRecord initialAging)
        {
            return aging.Recalculate(this, true, connection, initialAging);
        }

        /// <summary>
        /// Applies only the difference: loaded at -20 and now -35, aging receives -15, and the
        /// totals then see the full current amount.
        /// </summary>
        private bool UpdateAgingAndTotalsOnUpdateCreditAdjustment(IConnection connection, decimal amount, AgingRecord aging, AgingRecord initialAging)
        {
            Amount = amount - InitialAmount;
            bool updated = aging.ApplyTransactionAmount(this, false, connection);
            bool totalsUpdated = false;
            if (updated)
            {
                Amount = amount;
                totalsUpdated = UpdateTotals(connection, initialAging, aging);
            }
            
            return updated && totalsUpdated;
        }

        private bool UpdateAgingAndTotalsOnUpdateChargeAdjustment(IConnection connection, AgingRecord aging, AgingRecord initialAging)
        {
            return aging.Recalculate(this, true, connection, initialAging);
        }

        /// <summary>
        /// Any exception from the totals update is swallowed and reported as false.
        /// </summary>
        private bool UpdateTotals(IConnection connection, AgingRecord initialAging, AgingRecord newAging)
        {
            try
            {
                TotalsRecord.UpdateCurrentTotals(initialAging, newAging, this, connection);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private EFinanceType GetFinanceType()
        {
            // All whitespace is removed first, so " + Late fee" counts as a charge adjustment;
            // null, empty or any other leading character gives a credit adjustment.
            if (Definition != null)
            {
                string text = Regex.Replace(Definition, @"\s+", "");
                if (text.StartsWith("+"))
                    return EFinanceType.ChargeAdjustment;
            } 
            return EFinanceType.CreditAdjustment;
        }

        /// <summary>
        /// Baseline for GetAmountToUpdate and the aging deltas; InitialDate and InitialProviderId
        /// are exposed through IFinanceDataMutable.
        /// </summary>
        private void SaveInitials()
        {
            InitialAmount = Amount;
            InitialDate = Date;
            InitialProviderId = ProviderId;
        }

        private bool Validate(IConnection connection)
        {
            if (ValidateDefinitionRecord(connection))
            {
                // GetFinanceType returns only these two kinds, so this test only filters values
                // from an override of FinanceType.
                if (FinanceType == EFinanceType.ChargeAdjustment || FinanceType == EFinanceType.CreditAdjustment)
                    return ValidateAmount();
            }

            return false;
        }

        private bool ValidateAmount()
        {
            // Charge adjustments must be zero or positive and credit adjustments zero or negative;
            // zero passes either way.
            if (FinanceType == EFinanceType.ChargeAdjustment)
                return Amount >= 0;
            else
                return Amount <= 0;
        }

        private bool ValidateDefinitionRecord(IConnection connection)
        {
            // Loads the definition on the validation connection unless it is already cached for
            // this DefinitionId.
            LoadDefinition(connection);
            return _definitionRecord.DefId != 0;
        }

        /// <summary>
        /// Caches the lookup; for an unsaved record an empty holder is created only when add is
        /// true, and IsCareCredit always passes false.
        /// </summary>
        private void LoadCareCreditNoteRecord(bool add)
        {
            if (_careCreditNotes != null)
                return;

            if (Id == 0)
            {
                if (add)
                    _careCreditNotes = new PaymentRecord.CareCreditNotes();
                return;
            }

            _careCreditNotes = PaymentRecord.CareCreditNotes.Load(Id);
        }
        #endregion Private methods

        #region Public methods
        /// <summary>
        /// Once a lookup returns a non-null holder, the answer stays cached for this instance.
        /// </summary>
        public bool IsCareCredit()
        {
            LoadCareCreditNoteRecord(false);
            return _careCreditNotes != null;
        }
        #endregion Public methods
    }
}
