/*
 * Represents one payment row read from Payment_view and writes it back along separate paths. An
 * insert maps the payment onto a ProcedureRecord, applies its amount to aging totals, and may
 * write an audit line and a note. Updates and deletes go either through PaymentEntryUpdate or
 * through admin stored procedures, which receive an XML image of the payment. Setters mark the
 * record Dirty only on a real change. Insert and Update always validate first, while deletes
 * validate only on the obsolete overload and on the stored-procedure path. A free-text note and a
 * JSON-encoded pair of care-credit notes are kept in FullNotes under the payment's id and loaded
 * lazily; nested types map those rows and the payment-type definitions.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc;
using Rallato.PORep.Progress;
using Pelnero.Common.Entities;
using Rallato.Common.Finance;
using System.Runtime.Serialization.Json;

namespace Rallato.PORep.Finance
{
	/// <summary>
	/// Reads through Payment_view and declares three named filters whose placeholders are filled in
	/// order by the LoadBy methods below. The filter names must match the SELBY_ constants exactly,
	/// because the loaders pass only the name.
	/// </summary>
	[TableMapping("Payment_view")]
    [IgnoreAutoTimestamp]
    [DefineFilter("SelByPatId", "PatId = ?", "@PatId")]
    [DefineFilter("SelByGuarId", "GuarId = ?", "@GuarId")]
    [DefineFilter("SelectByLinkAndGuar", "PatPaymentLink = ? AND GuarId = ?", "@FamilyLink", "@GuarId")]
    public class PaymentRecord : Persistent, IFinanceData, IPaymentEntry, ICloneable
	{
		// This value is the Universal FilterID
		private const string SELBY_PATID = "SelByPatId";
        /// <summary>
        /// Must equal the name in the SelByGuarId filter attribute above.
        /// </summary>
        private const string SELBY_GUARID = "SelByGuarId";
        /// <summary>
        /// Must equal the two-parameter filter name; LoadByPatPaymentId supplies the family link
        /// first and the guarantor second, matching the placeholder order.
        /// </summary>
        private const string SELBY_LINKANDGUAR = "SelectByLinkAndGuar";

        /// <summary>
        /// Upper bound checked by ValidateForInsert only; a 21-character check number makes the
        /// insert fail, while an update does not check it.
        /// </summary>
        private const int MAX_CHECK_NUMBER_LEN = 20;
        /// <summary>
        /// Compared with the decoded BankNumber string length in ValidateForInsert, so a
        /// 19-character ASCII value passes and 20 fails.
        /// </summary>
        private const int MAX_BANK_NUMBER_LEN = 19;
		/// <summary>
		/// ProviderId must be exactly this many characters for both insert and update validation;
		/// "AB1" or "AB123" is rejected.
		/// </summary>
		private const int PROVIDERIDLEN = 4;

        /// <summary>
        /// Created on first read or write of NoteText and left null otherwise, which
        /// HandleNoteUpdate treats as "no note change to save".
        /// </summary>
        private PaymentNoteRecord _noteRecord;
        /// <summary>
        /// Stays null when no care-credit row exists for a saved payment, so each access retries
        /// the load; it is also null for unsaved payments unless created through the parameterless
        /// loader.
        /// </summary>
        private CareCreditNotes _careCreditNotes;

        private int _patId;
        private int _paymentId;
        private int _guarId;
        private DateTime _date;
        private int _patientPaymentLink;
        private int _easyPayTransId;
        private short _paymentType;
        private string _providerId;
        private bool _history;
        private decimal _amount;
        private DateTime _createDate;
        private string _checkNumber;
        /// <summary>
        /// Raw bytes of the BankNum column; BankNumber decodes and encodes them as ASCII.
        /// </summary>
        private byte[] _bankNumberArray;
        private bool _applyToPaymentAgreement;

        private bool _isDorroRix;

        internal const string DTXUTILS = "RallatoUtils_Dll.dll";

		#region Interface members for IPaymentEntry
		/// <summary>
		/// The explicit IPaymentEntry members forward to the public properties, so setting them
		/// marks the record Dirty in the same way.
		/// </summary>
		int IPaymentEntry.Id
	    {
            get { return this.PaymentId; } 
            set { this.PaymentId = value; }
        }

        short IPaymentEntry.TypeId
        {
            get { return this.PaymentTypeId; }
            set { this.PaymentTypeId = value; }
        }

        int IPaymentEntry.EasyPayTransactionId
        {
            get { return this.EasyPayTransId; }
            set { this.EasyPayTransId = value; }
        }

        int IPaymentEntry.LinkedToId
        {
            get { return this.PatientPaymentLink; }
            set { this.PatientPaymentLink = value; }
        }

        bool IPaymentEntry.IsAdjustment
        {
            // A payment entry is never an adjustment.
            get { return false; }
        }

        #endregion

        [ColumnMapping("PatId")]
		public int PatientId 
		{ 
			get { return _patId; } 
			set 
			{ 
				// Every mapped setter follows this pattern: Dirty is raised only when the new
				// value differs, so assigning the current value leaves an unchanged record clean.
				if (this.PatientId != value) 
				{
					Dirty = true;
					_patId = value;
				}
			} 
		}

		[ColumnMapping("PaymentId")]
        [AutoNumber]
		public int PaymentId
        {
			get { return _paymentId; }
			set
            {
				if (this.PaymentId != value)
                {
					Dirty = true;
					_paymentId = value;
                    // Changing the auto-number key also flags KeyValueChanged; InsertPayment
                    // clears that flag after copying the generated id back.
                    KeyValueChanged = true;
				}
			}
		}

        [ColumnMapping("GuarId")]
		public int GuarantorId
		{
			get { return _guarId; }
			set
            {
				if (this.GuarantorId != value)
                {
					Dirty = true;
					_guarId = value;
				}
			}
		}
            
        [ColumnMapping("PaymentDate")]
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

        [ColumnMapping("PatPaymentLink")]
		public int PatientPaymentLink
        {
			get { return _patientPaymentLink; }
			set
            {
				if (_patientPaymentLink != value)
                {
					Dirty = true;
					_patientPaymentLink = value;
				}
			}
		}

        [ColumnMapping("EasypayTransId")]
        public int EasyPayTransId
        {
            get { return _easyPayTransId; }
            set
            {
                if (_easyPayTransId != value)
                {
                    Dirty = true;
                    _easyPayTransId = value;
                }
            }
        }

        [ColumnMapping("DefPayId")]
        public short PaymentTypeId 
		{
			get { return _paymentType; }
			set
            {
				if (_paymentType != value)
                {
					Dirty = true;
					_paymentType = value;
				}
			}
		}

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

        [ColumnMapping("History")]
		public bool IsInHistory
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
        /// Kept only as an alias; reads and writes go straight to IsInHistory and its Dirty
        /// handling.
        /// </summary>
        [Obsolete("For new development, please use IsInHistory flag")]
        public bool History
        {
            get { return IsInHistory; }
            set { IsInHistory = value; }
        }

        /// <summary>
        /// These four values are fixed for every payment and do not depend on any stored column.
        /// </summary>
        public EProcLogClass ChargeClass 
		{
			get { return EProcLogClass.Payment; } 
		}

        public EChartStatus Chart_Status
		{
			get { return EChartStatus.Financial; } 
		}

		public int Order 
		{
			get { return 0; } 
		}

		public EFinanceType FinanceType
		{
			get { return EFinanceType.Payment; } 
		}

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

        [ColumnMapping("CheckNum")]
		public string CheckNumber
		{
			get { return _checkNumber; }
			set
            {
				if (_checkNumber != value)
                {
					Dirty = true;
					_checkNumber = value;
				}
			}
		}

        [ColumnMapping("BankNum")]
        public byte[] BankNumArray
        {
            get { return _bankNumberArray; }
            set
            {
                if (_bankNumberArray != value)
                {
                    Dirty = true;
                    _bankNumberArray = value;
                }
            }
        }

        public string BankNumber
        { 
            get 
            { 
                // A null byte array is reported as null rather than an empty string.
                if (_bankNumberArray == null)
                {
                    return null;
                }
                else
                {
                    ASCIIEncoding enc = new ASCIIEncoding();
                    // Trailing NUL bytes are removed, so a buffer holding "123" followed by zero
                    // bytes reads back as "123".
                    return enc.GetString(_bankNumberArray).TrimEnd('\0');
                }
            }
            set
            {
                // The comparison is against the array object's ToString text, not the decoded
                // digits, so this branch runs whenever the array is null or not literally equal to
                // that text.
                if (_bankNumberArray == null || _bankNumberArray.ToString() != value)
                {
                    Dirty = true;
                    ASCIIEncoding enc = new ASCIIEncoding();

                    // Assigning null clears the bytes after Dirty has already been raised.
                    if (value == null)
                    {
                        _bankNumberArray = null;
                        return;
                    }
                    _bankNumberArray = enc.GetBytes(value);
                }
            }
        }

        [ColumnMapping("appliedtopa")]
        public bool ApplyToPaymentAgreement
        {
            get { return _applyToPaymentAgreement; }
            set
            {
                if (_applyToPaymentAgreement != value)
                {
                    Dirty = true;
                    _applyToPaymentAgreement = value;
                }
            }
        }

        [ColumnMapping("IsDorroRix")]
        public bool IsDorroRix
        {
            get
            {
                return _isDorroRix;
            }

            set
            {
                if (_isDorroRix != value)
                {
                    Dirty = true;
                    _isDorroRix = value;
                }
            }

        }

        /// <summary>
        /// Loads without creating an empty notes object, so the result is true only when a
        /// care-credit row was found for a saved PaymentId, or one was already created in memory;
        /// an unsaved payment otherwise reports false.
        /// </summary>
        public bool IsCareCredit()
        {
            LoadCareCreditNoteRecord(false);
            if (_careCreditNotes != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the mapped properties, this member has no ColumnMapping attribute and no Dirty
        /// handling.
        /// </summary>
        int IPaymentEntry.ClaimId { get; set; }

        #region NoteText
        /// <summary>
        /// The note row shares its key with the payment, so a saved payment loads the note whose id
        /// is PaymentId; an unsaved one starts with an empty record whose NoteId stays 0 until
        /// InsertPayment or HandleNoteUpdate assigns it.
        /// </summary>
        private void LoadNoteRecord()
        {
            if (this._noteRecord == null)
            {
                if (this.PaymentId == 0)
                {
                    this._noteRecord = new PaymentNoteRecord();
                }
                else
                {
                    this._noteRecord = new PaymentNoteRecord(this.PaymentId);
                }
            }
        }

        private void LoadCareCreditNoteRecord()
        {
            LoadCareCreditNoteRecord(true);
        }

        /// <summary>
        /// With add false, an unsaved payment gets no object; with add true it gets an empty one. A
        /// saved payment always attempts a load, and a null result keeps the field null so the next
        /// call tries again.
        /// </summary>
        private void LoadCareCreditNoteRecord(bool add)
        {
            if (this._careCreditNotes == null)
            {
                if (this.PaymentId == 0)
                {
                    if (add == true)
                    {
                        this._careCreditNotes = new CareCreditNotes();
                    }
                }
                else
                {
                    this._careCreditNotes = CareCreditNotes.Load(this.PaymentId);
                }
            }
        }


        /// <summary>
        /// Reading or writing this property forces the note to load, so later saves call
        /// HandleNoteUpdate or the note insert for it.
        /// </summary>
        public string NoteText 
        {
			get
            {
                this.LoadNoteRecord();

				return this._noteRecord.Text;
			}
			set
            {
				this.LoadNoteRecord();

                // Only a real text change marks the payment Dirty, since the note is saved as part
                // of saving the payment.
                if (this._noteRecord.Text != value)
                {
					this._noteRecord.Text = value;
					this.Dirty = true;
				}
			}
		}

        public string PracticeMemoText
        {
            get
            {
                // An unsaved payment gets no notes object here, so "None" is returned for it
                // instead of null.
                this.LoadCareCreditNoteRecord(false);
                if (_careCreditNotes == null || String.IsNullOrEmpty(_careCreditNotes.PracticeMemoText))
                {
                    return "None";
                }
                return _careCreditNotes.PracticeMemoText;
            }
            set
            {
                throw new NotImplementedException("CareCreditNote write is not yet implemented");
            }
        }
        public string FinanceOptionText
        {
            get
            {
                // Same lookup as PracticeMemoText: a missing notes object or empty text both yield
                // "None".
                this.LoadCareCreditNoteRecord(false);
                if (_careCreditNotes == null || String.IsNullOrEmpty(_careCreditNotes.FinanceOptionText))
                {
                    return "None";
                }
                return _careCreditNotes.FinanceOptionText;
            }
            set
            {
                throw new NotImplementedException("CareCreditNote write is not yet implemented");
            }
        }
        #endregion
        #region Public Constructors
        /// <summary>
        /// Empty instance for a new payment; PaymentId stays 0, which ValidateForInsert requires.
        /// </summary>
        public PaymentRecord()
		{
		}

		public PaymentRecord(int paymentId)
        {
			// Loads the row with this PaymentId through the persistence base; the note and
			// care-credit data are not loaded until first used.
			this.Load<PaymentRecord>(paymentId);
		}
        
        public PaymentRecord(int paymentId, IConnection connection)
        {
            this.Load<PaymentRecord>(paymentId, connection);
        }
        #endregion

        /// <summary>
        /// Deletes the payment through PaymentEntryUpdate and then its care-credit note. If the
        /// first call returns true and the note delete throws, the exception is caught and the
        /// method still returns true. A throw from the first call returns false and skips the note
        /// delete.
        /// </summary>
        private bool DeletePayment()
        {
            bool result = false;
            try
            {
                result = PaymentEntryUpdate.Delete(this);

                // always try to remove the note, even if the delete returned false
                CareCreditNotes.Delete(this.PaymentId);
            }
            catch(Exception e)
            {
                Console.WriteLine("UpdateProcedureFinancials Error:" + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Copies the payment onto a ProcedureRecord so it is inserted as a payment-class procedure
        /// row. Several columns are reused: BankNumber goes to Surface, EasyPayTransId to
        /// PreAuthId, the family link to ProcCodeId, and PaymentId to ProcedureId.
        /// </summary>
        private ProcedureRecord MapToProcedureRecord()
        {
            //Map to ProcedureRecord
            ProcedureRecord record = new ProcedureRecord();
            record.Amount = Amount;
            if(CheckNumber != null) record.CheckNumber = CheckNumber;
            if (BankNumber != null) record.Surface = BankNumber;
            record.CreateDate = CreateDate;
            record.Date = Date;
            record.PreAuthId = this.EasyPayTransId;
            // The byte cast keeps the low eight bits of the type id: 7 stays 7, while 300 would
            // become 44.
            record.TxCaseVistNumber = (byte)this.PaymentTypeId;
            record.GuarantorId = GuarantorId;
            record.History = IsInHistory;
            record.PatientId = PatientId;
            record.ProcCodeId = PatientPaymentLink;
            record.ProcedureId = PaymentId;
            record.ProviderId = ProviderId;
            // Cleared so the copied PaymentId (0 on insert) is not treated as a changed key by the
            // procedure record.
            record.KeyValueChanged = false;
            record.ApplyToPaymentAgreement = ApplyToPaymentAgreement;
            //set HARD CODED pay id
            record.ProcedureClass = ((int)EProcLogClass.Payment);
            record.ChartStatus = EChartStatus.Financial;
            record.IsDorroRix = _isDorroRix;

            return record;
        }

        [DllImport("RallatoUtils_Dll.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, EntryPoint = "DTXUTILS_UpdateProcedureFinancials")]
		private static extern int DTXUTILS_UpdateProcedureFinancials(int procedureId);

        /// <summary>
        /// Returns false both when PaymentEntryUpdate reports failure and when it throws; the
        /// exception is only written to the console.
        /// </summary>
        private bool UpdateProcedure()
        {
            bool result = false;
            try
            {
                result = PaymentEntryUpdate.Update(this);
            }
            catch (Exception e)
            {
                Console.WriteLine("Update Procedure Error:" + e.Message);
            }
            return result;
        }

        /// <summary>
        /// Passing null makes the method open and own a connection, which it closes and disposes at
        /// the end. A transaction is started only when none is already open on the connection, and
        /// then this method alone commits or rolls it back. Validation failure and exceptions both
        /// return false.
        /// </summary>
        private bool DeletePaymentWithStoredProc(IConnection con, string executingUser)
        {
            bool retVal = true;
            bool newConnectionWasUsed = false;

            if (con == null)
            {
                newConnectionWasUsed = true;
                con = Manager.GetNewConnection();
                con.Open();
            }
            // A caller that already has a transaction open keeps control of it; the stored
            // procedure then runs inside that transaction without a commit here.
            bool mustCommit = !con.IsTransactionOpened();
            try
            {
                if (mustCommit)
                    con.BeginTransaction();
                if (this.ValidateForDelete(con))
                {
                    SPParamTuple[] parameters = { new SPParamTuple("paymentId", this.PaymentId),
                                                  new SPParamTuple("executingUser", executingUser) };
                    con.ExecuteStoredProc("admin.p_sp_deletepayment", parameters);
                    if (mustCommit)
                        con.Commit();
                }
                else
                {
                    retVal = false;
                    if (mustCommit)
                        con.Rollback();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error deleting payment with stored procedure: " + ex.Message);
                retVal = false;
                if (mustCommit)
                    con.Rollback();
            }
            if (newConnectionWasUsed)
            {
                con.Close();
                ((IDisposable)con).Dispose();
            }
            return retVal;
        }

        /// <summary>
        /// Sends the whole payment as XML plus the note text to admin.p_sp_editpayment in one call,
        /// so the note and payment change together. The connection is opened here only if it is
        /// closed. In that case this method commits, or rolls back on error, and then closes it; an
        /// already open connection is used as is.
        /// </summary>
        private bool UpdateProcedureWithStoredProc(String executingUser, IConnection connection)
        {
            bool retVal = true;

            bool newConnectionWasUsed = false;
            bool mustCommit = false;
            IConnection usedConnection = connection;
            
            if (connection == null)
            {
                newConnectionWasUsed = true; 
                usedConnection = Manager.GetNewConnection();

            }

            try
            {
                // An open connection passed in is treated as the caller's, so mustCommit stays
                // false and nothing is committed or closed here.
                if (usedConnection.IsConnectionOpen() == false)
                {
                    mustCommit = true;
                    usedConnection.Open(true);
                }

                // A null note is sent as an empty string.
                SPParamTuple[] parameters = { new SPParamTuple("_data", this.GetPaymentXML()),
                                              new SPParamTuple("_note", NoteText ?? String.Empty),
                                              new SPParamTuple("executingUser", executingUser) };
                usedConnection.ExecuteStoredProc("admin.p_sp_editpayment", parameters);
                if (mustCommit)
                    usedConnection.Commit();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error updating payment with stored procedure: " + ex.Message);
                retVal = false;
                if (mustCommit)
                    usedConnection.Rollback();
            }
            finally
            {
                if (mustCommit)
                    usedConnection.Close();
                // A connection created here is disposed even if opening it failed.
                if (newConnectionWasUsed)
                    ((IDisposable)usedConnection).Dispose();
            }

            return retVal;
        }

        /// <summary>
        /// Builds the XML body for the edit procedure. The three string fields are escaped for XML
        /// special characters, the date is written as yyyy-MM-dd, and the booleans appear as True
        /// or False. The element names follow the procedure-log columns, so the family link goes in
        /// proccodeid, the bank number in surfacestring and the payment type in proclogorder.
        /// </summary>
        private string GetPaymentXML()
        {
            return "<ProcLog>" +
                        String.Format("<procid>{0}</procid>", PaymentId) +
                        String.Format("<patid>{0}</patid>", PatientId) +
                        String.Format("<guarid>{0}</guarid>", GuarantorId) +
                        String.Format("<proccodeid>{0}</proccodeid>", PatientPaymentLink) +
                        String.Format("<amt>{0}</amt>", Amount) +
                        "<provid>" + System.Security.SecurityElement.Escape(ProviderId) + "</provid>" +
                        "<procdate>" + Date.ToString("yyyy-MM-dd") + "</procdate>" +
                        String.Format("<history>{0}</history>", IsInHistory) +
                        "<checknum>" + System.Security.SecurityElement.Escape(CheckNumber) + "</checknum>" +
                        String.Format("<appliedtopa>{0}</appliedtopa>", ApplyToPaymentAgreement) +
                        "<surfacestring>" + System.Security.SecurityElement.Escape(BankNumber) + "</surfacestring>" +
                        String.Format("<proclogorder>{0}</proclogorder>", PaymentTypeId) +
                   "</ProcLog>";
        }

        #region New Code
        /// <summary>
        /// These overloads pass a null connection to the filter loader; the filter name selects the
        /// WHERE clause declared on the class.
        /// </summary>
        public static EntityCollection<PaymentRecord> LoadByPatId(int patId)
		{
			return LoadByPatId((Connection)null, patId);
		}

		public static EntityCollection<PaymentRecord> LoadByPatId(Connection con, int patId)
		{
			return EntityCollection<PaymentRecord>.LoadByFilter(con, SELBY_PATID, patId);
		}

        public static EntityCollection<PaymentRecord> LoadByGuarId(int guarId)
        {
            return LoadByGuarId((Connection)null, guarId);
        }

        public static EntityCollection<PaymentRecord> LoadByGuarId(Connection con, int guarId)
        {
            return EntityCollection<PaymentRecord>.LoadByFilter(con, SELBY_GUARID, guarId);
        }

        /// <summary>
        /// Returns the payments linked to one family member for one guarantor.
        /// </summary>
        public static EntityCollection<PaymentRecord> LoadByPatPaymentId(Connection con, int patPaymentId, int guarId)
        {
            return EntityCollection<PaymentRecord>.LoadByFilter(con, SELBY_LINKANDGUAR, patPaymentId, guarId);
        }
        #endregion

        /// <summary>
        /// Loads the family member named by PatientPaymentLink. If that member exists and now has a
        /// different guarantor, both PatientId and GuarantorId are set to that guarantor: a link
        /// whose member now has guarantor 17, on a record holding 9, leaves both ids at 17. Because
        /// the two ids end up equal, the PatientId == GuarantorId rule of ValidateForInsert still
        /// holds after this runs.
        /// </summary>
        private void ValidateFixGuarantorId()
        {
            // Check the link value in case a family edit has changed the family and message the user so they know what
            // is happening

            SmallPatientRecord _linkedFamilyMember = new SmallPatientRecord(PatientPaymentLink);
            if (_linkedFamilyMember.PatientId != 0 && _linkedFamilyMember.GuarantorId != GuarantorId)
            {
                PatientId = _linkedFamilyMember.GuarantorId;
                GuarantorId = _linkedFamilyMember.GuarantorId;
                Console.WriteLine("A family edit changed the guarantor, automatically remapping the procedure the the current guarantor");
            }
        }

        /// <summary>
        /// Does nothing and reports success when the note was never touched. An existing note
        /// (NoteId not 0) is updated when it has text and deleted when its text is empty. A new
        /// note is inserted under the payment's id only when it has text; an empty new note is not
        /// written.
        /// </summary>
        private bool HandleNoteUpdate(IConnection con)
        {
            bool returnValue = true;
            if (this._noteRecord == null)
            {
                return returnValue;
            }

            if (this._noteRecord.NoteId != 0)
            {
                // They are updating an existing note so there is either a new note to update or an empty note to delete
                if (this._noteRecord.Text != null && this._noteRecord.Text.Length != 0)
                {
                    returnValue = this._noteRecord.Update(con);
                }
                else
                {
                    returnValue = this._noteRecord.Delete(con);
                }
            }
            else
            {
                if (this._noteRecord.Text != null && this._noteRecord.Text.Length != 0)
                {
                    this._noteRecord.NoteId = this.PaymentId;
                    returnValue = this._noteRecord.Insert(con);

                    if (returnValue == false)
                    {
                        // If the insert failed we need to make sure the Note is in a state so it can retry the insert
                        // or update(even with stored procedures being used)
                        this._noteRecord.NoteId = 0;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Names are cut to 32 characters and padded to this width, so at least one space always
        /// separates the name from the payment description.
        /// </summary>
        private const int AUDIT_NAME_PAD_LENGTH = 33;
        /// <summary>
        /// Writes an audit line recording the original entry when the payment date differs from the
        /// creation date. The payer is the linked family member when PatientPaymentLink is set,
        /// otherwise the guarantor. A 40-character name is cut to 32 and padded to 33. The line
        /// then holds the type description padded to 32, the amount with two decimals and the
        /// provider id.
        /// </summary>
        private void WriteAuditForChangedInitialDate(IConnection con)
        {
            String payerName = String.Empty;
            // Load the small record that matches the id
            SmallPatientRecord payerRecord = new SmallPatientRecord();
            if (this.PatientPaymentLink != 0)
            {
                payerRecord.Load<SmallPatientRecord>(this.PatientPaymentLink, con);
                payerName = payerRecord.Name_LFM;
            }
            else
            {
                payerRecord.Load<SmallPatientRecord>(this.GuarantorId, con);
                payerName = payerRecord.Name_LFM;
            }
            if (payerName.Length > 32)
            {
                payerName = payerName.Substring(0, 32);
            }
            payerName = payerName.PadRight(AUDIT_NAME_PAD_LENGTH);

            // Looks up the payment type's description by the byte form of PaymentTypeId.
            PaymentTypeRecord ptRecord = new PaymentTypeRecord((Byte)PaymentTypeId);
            String payDescript = ptRecord.Description;

            String auditLine = String.Format(this.Date.ToShortDateString() + " " + payerName + "{0}{1:0.00} {2}",
                payDescript.PadRight(32), this.Amount, this.ProviderId);
            String action = "-<INITIAL ENTRY, CHANGED DATE>-";
            (con as Connection).WriteAuditLog((int)EAuditType.AuditTypePayment, auditLine, action, true);
        }

        /// <summary>
        /// Legacy entry point that always takes the non-stored-procedure path.
        /// </summary>
        [Obsolete]
        public override bool Update(IConnection con = null)
        {
            return Update(con, false, "");
        }
        /// <summary>
        /// Nothing is written unless ValidateForUpdate passes. The stored-procedure path saves the
        /// payment and note together. The other path saves the note first and skips the payment
        /// update if that fails, then re-checks the guarantor link before PaymentEntryUpdate writes
        /// the payment.
        /// </summary>
        public bool Update(IConnection con = null, bool useStoredProc = false, String executingUser = "")
        {
            bool returnValue = false;

            if (this.ValidateForUpdate(con))
            {
                if (useStoredProc)
                {
                    returnValue = UpdateProcedureWithStoredProc(executingUser, con);
                }
                else
                {
                    returnValue = this.HandleNoteUpdate(con);

                    if (returnValue == true)
                    {
                        ValidateFixGuarantorId();

                        returnValue = this.UpdateProcedure();
                    }
                }
            }
            return (returnValue);
        }

        /// <summary>
        /// With no connection passed, a new connection and transaction are opened here and finished
        /// below. With one passed, all writes join the caller's transaction and nothing is
        /// committed here. ValidateFixGuarantorId runs only after validation passed, then the
        /// payment is mapped to a ProcedureRecord and inserted.
        /// </summary>
        public override bool Insert(IConnection con = null)
		{
			bool returnValue = false;
			
			IConnection useConnection;

			if (con == null)
			{
				useConnection = Manager.GetNewConnection();
				useConnection.Open();
				useConnection.BeginTransaction();
			}
			else
			{
				useConnection = con;
			}

			if (this.ValidateForInsert(useConnection))
			{
				this.ValidateFixGuarantorId();

                ProcedureRecord insertMe = MapToProcedureRecord();

                returnValue = InsertPayment(returnValue, useConnection, insertMe);
			}
			// Only a connection opened here is committed and closed. It is committed only when
			// the insert succeeded, and rolled back otherwise. A caller that passes
			// its own connection owns that transaction.
			if (con == null)
			{
				if (returnValue)
					useConnection.Commit();
				else
					useConnection.Rollback();
				useConnection.Close();
			}
			return returnValue;
		}

        /// <summary>
        /// The returnValue argument is only the fallback result when the procedure insert fails.
        /// After a successful insert the amount is applied to aging and totals, and the audit line
        /// is written if the payment and creation dates differ, whatever the aging result. The note
        /// is inserted and the generated id is copied back only while every earlier step succeeded.
        /// </summary>
        private bool InsertPayment(bool returnValue, IConnection useConnection, ProcedureRecord insertMe)
        {
            if (insertMe.Insert(useConnection))
            {
                returnValue = AgingRecord.ApplyTransactionAmountToAgingAndTotals(this, true, useConnection);

                // If the creation date is NOT the same date as the payment date we need to write an 
                // audit stating what the value for the creation was originally set for 
                if (Date.Date != CreateDate.Date)
                {
                    WriteAuditForChangedInitialDate(useConnection);
                }

                if (returnValue == true)
                {
                    // no point in inserting a noterecord if for some reason the procedurerecord did not insert
                    if (this._noteRecord != null && this._noteRecord.Text != null && this._noteRecord.Text.Length != 0)
                    {
                        // The note key is the id just generated for the procedure row, which
                        // becomes this payment's PaymentId below.
                        this._noteRecord.NoteId = insertMe.ProcedureId;
                        returnValue = this._noteRecord.Insert(useConnection);
                    }
                }
                if (returnValue == true)
                {
                    // Copying the generated id sets KeyValueChanged through the setter, so it is
                    // cleared again straight after.
                    PaymentId = insertMe.ProcedureId;
                    KeyValueChanged = false;
                }
            }
            return returnValue;
        }

		/// <summary>
		/// Validates first, then deletes through PaymentEntryUpdate.
		/// </summary>
		[Obsolete]
		public override bool Delete(IConnection con)
		{
            bool returnValue = false;
			if (this.ValidateForDelete(con))
            {
                returnValue = DeletePayment();
            }
            return returnValue;
		}

        // new delete method. Prefered that you use stored proc.
        public bool Delete(IConnection con = null, bool useStoredProc = false, String executingUser = "")
        {
            if (useStoredProc)
            {
                return DeletePaymentWithStoredProc(con, executingUser);
            }
            else
            {
                return DeletePayment();
            }
        }

        // new delete method - use this if you need to re-insert the payment and vice versa somewhere else
        public bool Delete(IConnection con, bool useStoredProc)
        {
            if (useStoredProc)
            {
                return DeletePaymentWithStoredProc(con, String.Empty);
            }
            else
            {
                return DeletePayment();
            }
        }

        /// <summary>
        /// Insert rules: amount zero or negative, a four-character provider, non-zero patient and
        /// guarantor ids that are equal, a non-zero payment type, and PaymentId 0. Check and bank
        /// numbers must fit their limits. A payment applied to an agreement needs the guarantor's
        /// agreement dated on or before the payment: an agreement dated the 10th rejects a payment
        /// on the 9th, but accepts one on the 10th.
        /// </summary>
        public override bool ValidateForInsert(IConnection con)
		{
			if (this.Amount <= 0M &&
				!String.IsNullOrEmpty(this.ProviderId) && this.ProviderId.Length == PROVIDERIDLEN &&
				this.PatientId != 0 &&
				this.GuarantorId != 0 &&
				this.PatientId == this.GuarantorId &&
				this.PaymentTypeId != 0 &&
				this.PaymentId == 0)						// Always Insert 0
            {
                // Length failures return false without the console message that the outer else
                // writes.
                if (!String.IsNullOrEmpty(this.CheckNumber) && this.CheckNumber.Length > MAX_CHECK_NUMBER_LEN)
                {
                    return false;
                }

                if (!String.IsNullOrEmpty(this.BankNumber) && this.BankNumber.Length > MAX_BANK_NUMBER_LEN)
                {
                    return false;
                }
                if (this.ApplyToPaymentAgreement == true)
                {
                    // Needs to be a payment agreement for guarantor and the payment needs to be after the pa date
                    PmtAgreeRecord pmtAgreement = PmtAgreeRecord.GetPmtAgreementForGuar(this.GuarantorId, con);

                    // Only the date parts are compared, so the time of day on either value does
                    // not matter.
                    if (pmtAgreement == null || pmtAgreement.PADate.Date > this.Date.Date)
                    {
                        return false;
                    }
                }
				return true;
            }
			else
            {
				Console.WriteLine("Payment record is not in a valid state and will not be added to the database");
				return false;
			}
		}

        /// <summary>
        /// Only saved payments that are not in history can be deleted.
        /// </summary>
        public override bool ValidateForDelete(IConnection con)
        {
            if (this.PaymentId != 0 && this.IsInHistory == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same field rules as insert except that PaymentId must be non-zero and the patient need
        /// not equal the guarantor; check, bank number and agreement rules are not rechecked here.
        /// </summary>
        public override bool ValidateForUpdate(IConnection con)
        {
            bool returnValue = false;

			if (	this.Amount <= 0M &&
					!String.IsNullOrEmpty(this.ProviderId)	&& this.ProviderId.Length == PROVIDERIDLEN &&
					this.PatientId != 0 &&
					this.GuarantorId != 0 &&
					this.PaymentTypeId != 0 &&
					this.PaymentId != 0)						
            {
				returnValue = true;
			}
            else
            {
				Console.WriteLine("Payment record is not in a valid state and will not be added to the database");
			}
			
            return returnValue;
        }

        /// <summary>
        /// Builds the copy through the public setters, so any non-default value marks the clone
        /// Dirty and a non-zero PaymentId sets its KeyValueChanged. The bank number is trimmed of
        /// whitespace. Notes are not copied; the clone loads them lazily by PaymentId like any
        /// other instance.
        /// </summary>
        public object Clone()
        {
            return new PaymentRecord()
            {
                Amount = Amount,
                CheckNumber = CheckNumber,
                BankNumber = BankNumber != null ? BankNumber.Trim() : null,
                CreateDate = CreateDate,
                Date = Date,
                PaymentTypeId = PaymentTypeId,
                EasyPayTransId = EasyPayTransId,
                GuarantorId = GuarantorId,
                IsInHistory = IsInHistory,
                PatientId = PatientId,
                PatientPaymentLink = PatientPaymentLink,
                PaymentId = PaymentId,
                ProviderId = ProviderId,
                ApplyToPaymentAgreement = ApplyToPaymentAgreement,
                IsDorroRix = IsDorroRix
            };
        }


        /// <summary>
        /// Row of FullNotes with the fixed Notes note type, keyed by NoteId, which equals the
        /// payment id.
        /// </summary>
        [TableMapping("FullNotes")]
        [ConstantColumnParameter(parameterName: "NoteType", value: (Byte)EPORep.Notes)]
        public class PaymentNoteRecord : Persistent, ICloneable
        {
            private int _noteId;
            private String _text;

            public PaymentNoteRecord()
            {
            }

            public PaymentNoteRecord (int noteId)
	        {
		        this.Load<PaymentNoteRecord>(noteId);
	        }

            [ColumnMapping(name: "NoteId")]
            [KeyColumn]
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

            [ColumnMapping("NoteText")]
		    public String Text 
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

            /// <summary>
            /// Copies the fields directly instead of through the setters, so the clone keeps the
            /// original's Dirty and KeyValueChanged flags exactly.
            /// </summary>
            public object Clone()
            {
                return new PaymentNoteRecord
                {
                    _noteId = this._noteId,
                    _text = this._text,
                    Dirty = (bool)this.Dirty,
                    KeyValueChanged = (bool)this.KeyValueChanged
                };
            }
        }

            /// <summary>
            /// Shares the FullNotes table and NoteId key with PaymentNoteRecord; its fixed
            /// AdjustNotes note type keeps the two kinds of note for the same payment apart.
            /// NoteText holds the JSON produced by CareCreditNotes.
            /// </summary>
            [TableMapping("FullNotes")]
            [ConstantColumnParameter(parameterName: "NoteType", value: (Byte)EPORep.AdjustNotes)]
            public class PaymentCareCreditNoteRecord : Persistent
            {
                private int _noteId;
                private String _noteText;

                public PaymentCareCreditNoteRecord()
                {
                }

                public PaymentCareCreditNoteRecord(int noteId)
                {
                    this.Load<PaymentCareCreditNoteRecord>(noteId);
                }

                [ColumnMapping(name: "NoteId")]
                [KeyColumn]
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

                [ColumnMapping("NoteText")]
                public String NoteText
                {
                    get { return _noteText; }
                    set
                    {
                        if (_noteText != value)
                        {
                            Dirty = true;
                            _noteText = value;
                        }
                    }
                }

            }

            /// <summary>
            /// Pair of care-credit texts stored together as one JSON document in a
            /// PaymentCareCreditNoteRecord.
            /// </summary>
            public class CareCreditNotes
            {
                public String PracticeMemoText { get; set; }
                public String FinanceOptionText { get; set; }

                /// <summary>
                /// The row counts as found only when the loaded NoteId equals the requested payment
                /// id; otherwise null is returned, which the payment's accessors report as "None".
                /// </summary>
                public static CareCreditNotes Load(Int32 paymentId)
                {
                    PaymentCareCreditNoteRecord noteRecord = new PaymentCareCreditNoteRecord(paymentId);
                    if (noteRecord.NoteId == paymentId)
                    {
                        CareCreditNotes notes = new CareCreditNotes();
                        notes.FillNotesFromJSON(noteRecord.NoteText);
                        return notes;
                    }
                    return null;
                }

                /// <summary>
                /// Serializes both texts into one JSON string and inserts it under NoteId =
                /// paymentId on a default connection.
                /// </summary>
                public static Boolean Insert(Int32 paymentId, String practiceMemo, String financeOpt)
                {
                    PaymentCareCreditNoteRecord noteRecord = new PaymentCareCreditNoteRecord();
                    CareCreditNotes bank1 = new CareCreditNotes();

                    bank1.PracticeMemoText = practiceMemo;
                    bank1.FinanceOptionText = financeOpt;
                    String notes = bank1.GetJSONFromNotes();
                    
                    noteRecord.NoteText = notes;
                    noteRecord.NoteId = paymentId;
                    return noteRecord.Insert();
                }

                /// <summary>
                /// Loads the row by payment id and deletes it without passing a connection.
                /// </summary>
                public static Boolean Delete(Int32 paymentId)
                {
                    PaymentCareCreditNoteRecord noteRecord = new PaymentCareCreditNoteRecord(paymentId);
                    return noteRecord.Delete((IConnection)null);
                }

                /// <summary>
                /// Serializes this object's public properties and rewinds the stream before
                /// reading, since WriteObject leaves the position at the end.
                /// </summary>
                private string GetJSONFromNotes()
                {
                    MemoryStream stream1 = new MemoryStream();
                    DataContractJsonSerializer json1 = new DataContractJsonSerializer(typeof(CareCreditNotes));

                    json1.WriteObject(stream1, this);
                    stream1.Position = 0;

                    return new StreamReader(stream1).ReadToEnd();
                }

                /// <summary>
                /// A null or empty string leaves both texts as they are. Otherwise the JSON is
                /// written to a stream, which is flushed and rewound so the serializer reads from
                /// the start, then both texts are copied from the parsed object.
                /// </summary>
                private void FillNotesFromJSON(String json)
                {
                    if (!String.IsNullOrEmpty(json))
                    {
                        MemoryStream stream1 = new MemoryStream();
                        StreamWriter writer1 = new StreamWriter(stream1);

                        writer1.Write(json);
                        writer1.Flush();

                        stream1.Position = 0;
                        DataContractJsonSerializer streamReader1 = new DataContractJsonSerializer(typeof(CareCreditNotes));
                        CareCreditNotes notes1 = (CareCreditNotes)streamReader1.ReadObject(stream1);
                        PracticeMemoText = notes1.PracticeMemoText;
                        FinanceOptionText = notes1.FinanceOptionText;
                    }
                }

            }
        }

        /// <summary>
        /// Payment-type definition rows from FullDef with the fixed Payment definition type;
        /// WriteAuditForChangedInitialDate uses the description.
        /// </summary>
        [TableMapping("FullDef")]
        [ConstantColumnParameter(parameterName: "DefType", value: (Byte)EDefTypes.Payment)]
        public class PaymentTypeRecord : Persistent, IComparable<PaymentTypeRecord>, IPaymentType
        {
            private Byte _defid;
            private String _descript;

            public PaymentTypeRecord()
            {
            }

            public PaymentTypeRecord(Byte defid)
            {
                Load<PaymentTypeRecord>((short)defid); // the id as its number: a byte goes as a signed byte, and 200 would ask for -56
            }

            [ColumnMapping("DefId")]
            [KeyColumn]
            public Byte Id
            {
                get { return _defid; }
                set
                {
                    if (_defid != value)
                    {
                        KeyValueChanged = true;
                        Dirty = true;
                        _defid = value;
                    }
                }
            }

            /// <summary>
            /// Not mapped to a column, so it is never loaded or saved by the persistence layer.
            /// </summary>
            public Boolean DorroRixPayment { get; set; }

            [ColumnMapping("Descript")]
            public String Description
            {
                get { return _descript; }
                set
                {
                    if (_descript != value)
                    {
                        Dirty = true;
                        _descript = value;
                    }
                }
            }

            /// <summary>
            /// Insert goes through DefSaver with the id passed by reference, so the id chosen there
            /// is written straight into _defid without the Id setter's flags.
            /// </summary>
            public override bool Insert(IConnection con = null)
            {
                return DefSaver.Insert(EDefTypes.Payment, Description, ref _defid, con);
            }

            #region Implementation of IComparable
            /// <summary>
            /// Orders types by numeric id; a null argument throws, because its Id is read directly.
            /// </summary>
            public Int32 CompareTo(PaymentTypeRecord other)
            {
                return this.Id.CompareTo(other.Id);
            }
            #endregion

        }
    }
