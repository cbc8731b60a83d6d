using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Common.Progress;
using Rallato.PORep.FamilyFile;
using Rallato.Shared.Legacy;

namespace Rallato.PORep.Finance
{
    /// <summary>
    /// Every record saves with ChartStatus fixed to FinanceCharge through ConstantColumnParameter,
    /// whatever Chart_Status holds in memory.
    /// </summary>
    [TableMapping("FullProcLog")]
    // I would like to make the class be one of two types but I can't because of how
    // these records are saved off
    [ConstantColumnParameter("ChartStatus", (int)EChartStatus.Financial)]
    [DefineFilter(SELBY_PATID, "PatId = ?", "@PatId")]
    [DefineFilter(SELFINANCE_AND_LATE_BY_PATID, "(proclogclass = 8 OR proclogclass = 4) AND PatId = ?", "@PatId")]
    [DefineFilter(SELBY_CLASS_DATE_NOT_HISTORY, "proclogclass = ? AND ProcDate = ? AND History = 0", "@ProcClass", "@Date")]
    public class ChargesRecord : Persistent, IFinanceData
    {
        private int _patid;
        private const string SELBY_PATID = "SelByPatId";
        private const string SELBY_CLASS_DATE_NOT_HISTORY = "SelByClassAndDateAndNotInHistory";
        private const string SELFINANCE_AND_LATE_BY_PATID = "SelChargesOnly_ByPatId";
        private int _chargeId;
        private int _guarantorId;
        private DateTime _chargeDate;
        private string _providerId;
        private bool _history;
        private decimal _amount;
        private DateTime _createDate;
        private EProcLogClass _chargeClass;
        private int _order;
        private EChartStatus _chartstatus;
        private int _procCodeId;
        private ChargeNoteRecord _noteRecord;

        /// <summary>
        /// Constructor
        /// </summary>
        public ChargesRecord()
        {
        }

        /// <summary>
        /// Constructor take the charge id
        /// </summary>
        /// <param name="chargeId"></param>
        public ChargesRecord(int chargeId)
        {
            Load<ChargesRecord>(chargeId);
        }

        #region Properties
        /// <summary>
        /// Gets/Sets the patient id associated with this charge
        /// </summary>
        [ColumnMapping("Patid")]
        public int Patid
        {
            get { return _patid; }
            set
            {
                // The equality guard keeps Dirty false when a value is set to what it already is,
                // so saving an unchanged record does no needless write; every setter below follows
                // this rule.
                if (_patid != value)
                {
                    Dirty = true;
                    _patid = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the unique Id for this charge
        /// </summary>
        [ColumnMapping("ProcId")]
        [AutoNumber()]
        public int ChargeId
        {
            get { return _chargeId; }
            set
            {
                if (_chargeId != value)
                {
                    // Changing the auto-numbered key also marks the key as changed, so the
                    // persistence layer can tell the row identity moved.
                    KeyValueChanged = true;
                    Dirty = true;
                    _chargeId = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the guarantor Id associated with this charge
        /// </summary>
        [ColumnMapping("Guarid")]
        public int GuarantorId
        {
            get { return _guarantorId; }
            set
            {
                if (_guarantorId != value)
                {
                    Dirty = true;
                    _guarantorId = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the date of the charge
        /// </summary>
        [ColumnMapping("ProcDate")]
        public DateTime ChargeDate
        {
            get { return _chargeDate; }
            set
            {
                if (_chargeDate != value)
                {
                    Dirty = true;
                    _chargeDate = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the provider associated with this procedure
        /// </summary>
        [ColumnMapping("Provid")]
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
        /// Gets/Sets the Procedure Code Id
        /// </summary>
        [ColumnMapping("ProcCodeID")]
        public int PatientId
        {
            // Despite its name, this property maps ProcCodeID and holds the procedure code id; the
            // patient id is in Patid.
            get { return _procCodeId; }
            set
            {
                if (_procCodeId != value)
                {
                    Dirty = true;
                    _procCodeId = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets whether or not the procedure is in the history tables
        /// </summary>
        [ColumnMapping("History")]
        public bool History
        {
            get { return _history; }
            set
            {
                if (_history != value)
                {
                    Dirty = true;
                    _history = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the amount of the charge.
        /// Could be a late charge or finance charge.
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
        /// Gets/Sets the date the charge was created
        /// </summary>
        [ColumnMapping("Createdate")]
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
        /// Gets/Sets the Charge class.
        /// This will always be either a late charge or finance charge
        /// </summary>
        [ColumnMapping("proclogclass")]
        public EProcLogClass ChargeClass
        {
            get { return _chargeClass; }
            set
            {
                if (_chargeClass != value)
                {
                    Dirty = true;
                    _chargeClass = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Chart status, always a finance charge for these
        /// </summary>
        [ColumnMapping("chartstatus")]
        public EChartStatus Chart_Status
        {
            get { return _chartstatus; }
            set
            {
                if (_chartstatus != value)
                {
                    Dirty = true;
                    _chartstatus = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the order in which this charge is applied to txcase payments.
        /// </summary>
        [ColumnMapping("proclogorder")]
        public int Order
        {
            get { return _order; }
            set
            {
                if (_order != value)
                {
                    Dirty = true;
                    _order = value;
                }
            }
        }

        #region InterfaceMembers
        /// <summary>
        /// This transaction is either a finance charge or a late charge
        /// </summary>
        public EFinanceType FinanceType
        {
            get
            {
                // Any class other than LateCharge is reported as a finance charge; validation on
                // insert allows only those two classes.
                if(ChargeClass == EProcLogClass.LateCharge)
                    return EFinanceType.LateCharge;
                else
                    return EFinanceType.FinanceCharge;
            }
        }

        /// <summary>
        /// These transaction never apply to a payment agreement
        /// </summary>
        public bool ApplyToPaymentAgreement
        {
            get { return false; }
        }
        #endregion
        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date
        {
            // The interface date is the creation date, not ChargeDate.
            get { return CreateDate; }
        }

        /// <summary>
        /// This is the record that holds the note text
        /// </summary>
        private void LoadNoteRecord()
        {
            if (_noteRecord == null)
            {
                // A charge that has no id yet gets a blank note; otherwise the note is loaded
                // using the charge id as its note key.
                if (ChargeId == 0)
                    _noteRecord = new ChargeNoteRecord();
                else
                    _noteRecord = new ChargeNoteRecord(ChargeId);
            }
        }
        /// <summary>
        /// Gets/Sets the text of the comment associated with this charge.
        /// </summary>
        public string NoteText
        {
            get
            {
                // The note loads lazily on first use and is then cached for the life of this
                // object.
                LoadNoteRecord();
                return _noteRecord.Text;
            }
            set
            {
                LoadNoteRecord();
                if (_noteRecord.Text != value)
                {
                    _noteRecord.Text = value;
                    // A note edit marks the charge itself dirty, so saving the charge picks it up.
                    Dirty = true;
                }
            }
        }
        #endregion
        #region Methods
        public override bool ValidateForInsert(IConnection con = null)
        {
            // The record is refused unless it is a current, non-history finance or late charge
            // with a nonzero amount, a four-character provider, a set date and nonzero patient,
            // charge, guarantor and procedure code ids.
            if (
                (ChargeClass != EProcLogClass.FinanceCharge && ChargeClass != EProcLogClass.LateCharge)
                || (History)
                || (Amount == 0m)
                || (string.IsNullOrWhiteSpace(ProviderId) || ProviderId.Length != 4)
                || (Patid == 0)
                || (ChargeId == 0)
                || (GuarantorId == 0)
                || ChargeDate == DateTime.MinValue
                || PatientId == 0
                )
                return false;
            return true;
        }
        ///<summary>
        /// Inserts this object into the DB
        ///</summary>
        ///<param name="con">Open connection to use to save the object</param>
        ///<returns>True if the object saved off.  False otherwise.</returns>
        public override bool Insert(IConnection con)
        {
            // needToRelease means this method opened its own connection; needToCommit means it
            // started a transaction on the caller's connection. Either way it must end that
            // transaction itself.
            bool needToRelease = false;
            bool needToCommit = false;
            bool returnValue = false;
            decimal remainingPayAmountNotAppliedToPayAgree = 0;
            if (con == null)
            {
                Manager manager = new Manager();
                con = manager.CreateConnection();
                needToRelease = true;

                con.Open();
                con.BeginTransaction();
            }
            else if (!con.IsTransactionOpened())
            {
                // A caller's connection without a transaction is opened again in read-only mode
                // before the transaction starts.
                con.Open(readOnly: true);
                con.BeginTransaction();
                needToCommit = true;
            }

            // CreateDate is set from the server clock, truncated to the day, before validation, so
            // any CreateDate the caller set is overwritten.
            CreateDate = con.GetServerTime().Date;

            if (ValidateForInsert(con))
            {
                // A record that fails validation is not inserted, and the method returns false
                // without an exception; a transaction it started is rolled back.
                returnValue = base.Insert(con);
            }

            if (returnValue)
            {
                // Aging and totals are updated only after the row is stored, and in the same
                // transaction, so a failure there rolls back the insert as well.
                UpdateAgingTotalsTxCaseRecordsForInsert(con, ref returnValue, ref remainingPayAmountNotAppliedToPayAgree);
            }

            // When the caller owns the transaction, nothing is committed or rolled back here; the
            // caller has to check the return value.
            if (needToRelease || needToCommit)
            {
                if (returnValue)
                    con.Commit();
                else
                    con.Rollback();
            }
            if (needToRelease)
                (con as Connection).Close();
            return returnValue;
        }

        /// <summary>
        ///  Updates the Aging and Txcase records
        /// </summary>
        /// <param name="con"></param>
        /// <param name="returnValue"></param>
        /// <param name="remainingPayAmountNotAppliedToPayAgree"></param>
        private void UpdateAgingTotalsTxCaseRecordsForInsert(IConnection con, ref bool returnValue, ref decimal remainingPayAmountNotAppliedToPayAgree)
        {
            // CreateDate is today's server date, so a different ChargeDate means the charge was
            // entered for another day, and that is written to the audit log.
            if (CreateDate != ChargeDate)
            {
                //this is to keep track of initial entries. All finance charges are done in one week
                BuildInitialFinanceProcAudit(con, false);
            }

            AgingRecord aging = new AgingRecord((int)GuarantorId, con);
            // A guarantor with no aging row skips the aging step, and returnValue stays true, so
            // totals are still updated.
            if (aging.GuarantorId != 0)
            {
                returnValue = AgingRecord.ApplyTransactionAmountToAgingAndTotals(this, false, con);
            }
            if (returnValue)
            {
                remainingPayAmountNotAppliedToPayAgree = TotalsRecord.ShouldAmountApplyToPayAgreement(this);

                TotalsRecord.ETotalsFTransType procedureTotalsType = TotalsRecord.TotalTransType(this);
                // The three zeros are passed positionally to Total_Update; their meaning is set by
                // that method.
                returnValue = TotalsRecord.Total_Update(con, 0, 0, 0, this.ProviderId, procedureTotalsType, this.Amount, remainingPayAmountNotAppliedToPayAgree);

                LinkProcToDefaultTxCaseIfNeeded(this);
            }
        }

        ///<summary>
        /// Deletes all records associated with this object from the DB
        ///</summary>
        ///<param name="con">Open connection to use to save the object</param>
        ///<returns>True if the object saved off.  False otherwise.</returns>
        public override bool Delete(IConnection con)
        {
            bool returnValue = false;
            bool needToCommit = false;
            bool needToRelease = false;

            decimal remainingPayAmountNotAppliedToPayAgree = 0;
            if (con == null)
            {
                Manager manager = new Manager();
                con = manager.CreateConnection();
                needToRelease = true;

                con.Open();
                con.BeginTransaction();
            }
            else if (!con.IsTransactionOpened())
            {
                con.BeginTransaction();
                needToCommit = true;
            }

            // The audit line is written before anything is deleted, so it still holds the record's
            // values; it is written even if the delete later fails.
            BuildInitialFinanceProcAudit(con, true);

            LoadNoteRecord();

            // A stored note is deleted first; if that fails, the charge row stays and the method
            // returns false.
            if (_noteRecord.NoteId != 0)
            {
                if (_noteRecord.Delete(con))
                {
                    returnValue = base.Delete(con);
                }
            }
            else
            {
                returnValue = base.Delete(con);
            }

            if (returnValue)
            {
                UpdateAgingTotalsAndTxCaseRecordsForDelete(con, ref returnValue, ref remainingPayAmountNotAppliedToPayAgree);
            }

            if (needToRelease || needToCommit)
            {
                if (returnValue)
                    con.Commit();
                else
                    con.Rollback();
            }
            if (needToRelease)
                (con as Connection).Close();
            return returnValue;
        }

        /// <summary>
        /// Update the Aging and TxCase records
        /// </summary>
        /// <param name="con"></param>
        /// <param name="returnValue"></param>
        /// <param name="remainingPayAmountNotAppliedToPayAgree"></param>
        private void UpdateAgingTotalsAndTxCaseRecordsForDelete(IConnection con, ref bool returnValue, ref decimal remainingPayAmountNotAppliedToPayAgree)
        {
            AgingRecord aging = new AgingRecord((int)GuarantorId, con);
            // Aging is reversed by negating Amount in place, so after a delete this object
            // holds the negative amount. The totals update below uses that negated amount too.
            Amount = -Amount;
            if (aging.GuarantorId != 0)
            {
                returnValue = AgingRecord.ApplyTransactionAmountToAgingAndTotals(this, false, con);
            }

            if (returnValue)
            {
                remainingPayAmountNotAppliedToPayAgree = TotalsRecord.ShouldAmountApplyToPayAgreement(this);

                TotalsRecord.ETotalsFTransType ft = TotalsRecord.TotalTransType(this);
                returnValue = TotalsRecord.Total_Update(con, 0, 0, 0, this.ProviderId, ft, Amount, remainingPayAmountNotAppliedToPayAgree);

                LinkProcToDefaultTxCaseIfNeeded(this);
            }
        }

        /// <summary>
        /// This just creates an audit since the client wants a trail.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="bDelete"></param>
        /// <returns></returns>
        private bool BuildInitialFinanceProcAudit(IConnection con, bool bDelete)
        {
            string StrOut = string.Empty;
            string StrNew = string.Empty;
            BuildProcedureAuditLine(ref StrOut, con);
            if (bDelete)
            {
                StrNew = "-<DELETED>-";
            }
            else
            {
                StrNew = "-<INITIAL ENTRY, CHANGED DATE>-";
            }

            (con as Connection).WriteAuditLog((byte)ETableIndex.FullProcLog, StrOut, StrNew, true);

            return true;
        }

        /// <summary>
        /// Build a string with the info of the procedure
        /// </summary>
        /// <param name="StrOut"></param>
        /// <param name="con"></param>
        private void BuildProcedureAuditLine(ref string StrOut, IConnection con)
        {
            string sName = string.Empty;
            string sDateOfSvc = string.Empty;
            string sProcDesc = string.Empty;
            string sPrice = string.Empty;
            string sProvId = string.Empty;
            SmallPatientRecord smallNamesRecord = new SmallPatientRecord(Patid, con);
            // The name is right-aligned in 25 characters, then padded to 30 characters below, to
            // keep the audit columns fixed width.
            sName = String.Format(" {0,25}", smallNamesRecord.Name_LFM);

            sDateOfSvc = CreateDate.ToShortDateString();

            if (ChargeClass == EProcLogClass.FinanceCharge)
                sProcDesc = "Finance Charge   ";
            else if (ChargeClass == EProcLogClass.LateCharge)
                sProcDesc = "Late Charge      ";

            sPrice = String.Format("{0:0.00}", Amount);
            sProvId = ProviderId;
            // The layout is date (11 characters), name (30), description (30) and amount (8,
            // right-aligned), then two spaces and the provider. For example, 12.5 is shown as "
            // 12.50".
            StrOut = String.Format("{0}{1}{2}{3}  {4}", sDateOfSvc.PadRight(11), sName.PadRight(30), sProcDesc.PadRight(30), sPrice.PadLeft(8), sProvId);
            return;
        }

        /// <summary>
        /// This isn't supposed to be overriden!  Use other semantic meanings to edit procedures!!
        /// </summary>
        /// <param name="con"></param>
        public override bool Update(IConnection con = null)
        {
            //Can't do this because this just updates the object in memory and 
            //returns true.  I would need an original object to reference back
            //to and change the financial data.
            throw new Exception("I haven't taken the time to write this yet.");
        }

        /// <summary>
        /// Loads all charges and late charges for the given patient
        /// </summary>
        /// <param name="con">Open DB connection</param>
        /// <param name="patId">Given Patient Id</param>
        /// <returns>Entity Collection of records</returns>
        public static EntityCollection<ChargesRecord> LoadFinanceAndLateCharges_ByPatId(Core.Connection con, int patId)
        {
            // Class values 8 and 4 are written into the filter text, so they must stay in step
            // with the EProcLogClass values for the two charge kinds.
            return EntityCollection<ChargesRecord>.LoadByFilter(con, SELFINANCE_AND_LATE_BY_PATID, patId);
        }

        /// <summary>
        /// Loads all records with the given class and
        /// date and are not an history record
        /// </summary>
        /// <param name="con">Open DB connection</param>
        /// <param name="procClass">The ProcClass to filter on</param>
        /// <param name="date">The date to filter on</param>
        /// <returns>Populated entity collection</returns>
        public static EntityCollection<ChargesRecord> LoadByClassAndDateAndNotInHistory(Core.Connection con, int procClass, DateTime date)
        {
            return EntityCollection<ChargesRecord>.LoadByFilter(con, SELBY_CLASS_DATE_NOT_HISTORY, procClass, date);
        }

        /// <summary>
        /// Deletes the fin chg or ln chg by its procid
        /// </summary>
        /// <param name="procedureId">The procedure to look up</param>
        /// <returns></returns>
        public static bool DeleteFinanceChargeLateCharge(IConnection connection, int procedureId)
        {
            // Any exception from the stored procedure is caught and written to the console, and
            // the method returns false; the caller decides whether to roll back.
            bool returnVlue = true;

            SPParamTuple[] arrParams = new SPParamTuple[]
            {
                new SPParamTuple("procedureId" , procedureId),
                new SPParamTuple("executingUser" , Password.GetLoggedUserId()),
            };

            try
            {
                connection.ExecuteStoredProc("admin.p_sp_deletefinancelatecharge", arrParams);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("An error occurred deleting this procedure: " + e.Message);
                returnVlue = false;
            }

            return returnVlue;
        }

        /// <summary>
        /// Deletes all charges with the given class and date.
        /// You MUST use a connection with a transaction open
        /// if you plan on rolling back the records.
        /// </summary>
        /// <param name="chargeType">Type of charges to delete</param>
        /// <param name="dateToDelete">Date to delete records</param>
        /// <returns>Returns the number of records deleted.</returns>
        public static int DeleteChargesByDate(EProcLogClass chargeType, DateTime dateToDelete)
        {
            bool result = false;
            int numberDeleted = 0;
            using (Core.Connection connection = Manager.GetNewConnection())
            {
                // This connection is opened read-only, and it is then committed or rolled back
                // below as one unit.
                connection.Open(readOnly: true);
                try
                {
                    EntityCollection<ChargesRecord> procsToDelete = LoadByClassAndDateAndNotInHistory(connection, (int)chargeType, dateToDelete);
                    // The count is the number of records loaded, not the number deleted. It is
                    // reset to 0 on any failure, because the rollback undoes every delete.
                    numberDeleted = procsToDelete.Count;
                    foreach (ChargesRecord currentProc in procsToDelete)
                    {
                        // A failure stops the loop, and the whole batch is rolled back.
                        result = DeleteFinanceChargeLateCharge(connection, currentProc.ChargeId);
                        if (!result)
                        {
                            break;
                        }
                    }

                    // With no matching records, the loop never runs, result stays false, and an
                    // empty batch is rolled back and returns 0.
                    if (result)
                    {
                        connection.Commit();
                    }
                    else
                    {
                        connection.Rollback();
                        numberDeleted = 0;
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("Error deleting charges : " + e.Message);
                    connection.Rollback();
                    numberDeleted = 0;
                }
                connection.Close();
                return numberDeleted;
            }
        }

        //This used to automatically link these claims to the chart if the
        //patient has any values in it but we switched to opening up the tx case
        //as soon as the charge/payment was made so this isn't needed anymore
        private static void LinkProcToDefaultTxCaseIfNeeded(ChargesRecord ChargeRec)
        {
            if (ChargeRec == null)
                return;

            // Every branch only breaks, so this method changes nothing whatever the chart status.
            switch (ChargeRec.Chart_Status)
            {
                case EChartStatus.TxCaseOpenNoProcs:
                case EChartStatus.TxCaseOpenWithProcs:
                    break;
                case EChartStatus.Active:
                    break;
            }
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// Notes are stored in FullNotes, fixed to the procedure-log note type, and use the owning
        /// charge's id as NoteId.
        /// </summary>
        [TableMapping("FullNotes")]
        [ConstantColumnParameter("NoteType", (byte)NoteRecord.ENoteType.ProcLogNote)]
        public class ChargeNoteRecord : Persistent, ICloneable
        {
            private int _noteId;
            private string _text;

            /// <summary>
            /// Constructor
            /// </summary>
            public ChargeNoteRecord()
            {
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="noteId"></param>
            public ChargeNoteRecord(int noteId)
            {
                Load<ChargesRecord.ChargeNoteRecord>(noteId);
            }

            #region Properties
            /// <summary>
            /// Gets/Sets the note id.
            /// </summary>
            [ColumnMapping("NoteId")]
            [KeyColumn()]
            public int NoteId
            {
                get { return _noteId; }
                set
                {
                    if (_noteId != value)
                    {
                        KeyValueChanged = true;
                        Dirty = true;
                        _noteId = value;
                    }
                }
            }
            /// <summary>
            /// Gets/Sets the note text
            /// </summary>
            [ColumnMapping("NoteText")]
            public string Text
            {
                get { return _text; }
                set
                {
                    if (_text != value)
                    {
                        Dirty = true;
                        _text = value;
                    }
                }
            }
            #endregion

            #region Methods

            /// <summary>
            /// The copy takes the Dirty and KeyValueChanged flags too, so it saves the same way the
            /// source would.
            /// </summary>
            public object Clone()
            {
                ChargeNoteRecord copy = new ChargeNoteRecord();
                copy._noteId = _noteId;
                copy._text = _text;
                copy.Dirty = Dirty;
                copy.KeyValueChanged = KeyValueChanged;

                return copy;
            }
            #endregion
        }
        #endregion
    }
}
