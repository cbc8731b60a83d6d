/*
 * Represents one adjustment row of Adjustment_View as a persistent entity that can also be handed
 * around as a payment or adjustment entry. Every mapped setter raises Dirty only when the value
 * really changes. The static loaders query through the named filters declared on the class. The
 * adjustment's note lives in a separate FullNotes record, loaded lazily, that shares the
 * adjustment's id. Insert posts the row as XML through a stored procedure, reloads it and then
 * saves the note. Update and Delete handle the note first and then go through PaymentEntryUpdate.
 */
namespace Rallato.PORep.Finance
{
	using Rallato.Common.Finance;
    using Rallato.PORep.FamilyFile;
    using Rallato.PORep.Misc;
    using Rallato.Persist;
	using Rallato.Persist.Common;
	using Rallato.Persist.Core;
    using Pelnero.Common.Entities;
    using System;
    using System.Collections.Generic;
    using System.Text;
	
	/// <summary>
	/// Each DefineFilter name pairs a SQL condition with the parameter names that fill its
	/// placeholders in order. The offsetting filter takes a guarantor and a date and also requires
	/// surfm = 1, so it returns only offsetting adjustments.
	/// </summary>
	[
	TableMapping("Adjustment_View"),
	DefineFilter("SBPID", "PatId = ?", "@PatId"),
	DefineFilter("SBGID", "GuarId = ?", "@GuarId"),
	DefineFilter("SBCLID", "ClaimId = ?", "@ClaimId"),
	DefineFilter("SELBYGUARIDDATEOFFSETTING", "GuarId = ? and AdjustmentDate = ? and surfm = 1", new string[] { "@GuarId", "@Date" }),
	ConstantColumnParameter("AdjustmentClass", (byte)2),
	IgnoreAutoTimestamp()
	]

	public class AdjustmentRecord : 
		Persistent, IAdjustmentEntry,IPaymentEntry, System.ICloneable
	{
		#region  Filter constants
			// These strings must match the DefineFilter names on the class exactly, because
			// LoadByFilter looks filters up by name.
			const string SELBY_PATID = "SBPID";
			const string SELBY_GUARID = "SBGID";
			const string SELBY_CLAIMID = "SBCLID";
			const string SELBY_GUARID_DATE_OFFSETTING = "SELBYGUARIDDATEOFFSETTING";	
		#endregion

         #region AdjustmentNoteRecord
         // Holds the free text note for an adjustment in FullNotes with NoteType fixed at 1. Its
         // key is the owning adjustment's id, which is why the outer class loads it by
         // AdjustmentId and assigns NoteId from AdjustmentId before inserting.
         [TableMapping("FullNotes")]
         [ConstantColumnParameter("NoteType", (byte)1)]
         public class AdjustmentNoteRecord : Persistent, System.ICloneable
         {
             public AdjustmentNoteRecord()
             {
             }

             /// <summary>
             /// Loads the note whose key equals noteId; the outer class passes the adjustment's id
             /// here.
             /// </summary>
             public AdjustmentNoteRecord(Int32 noteId)
             {
                 Load<AdjustmentNoteRecord>(noteId);
             }

             [ColumnMapping("NoteId"), KeyColumn()]
             public Int32 NoteId
             {
                 get { return _noteId; }
                 set
                 {
                     // Unlike the outer class's AdjustmentId, a change here also sets
                     // KeyValueChanged, since NoteId is the key column of the note row.
                     if (this._noteId != value)
                     {
                         KeyValueChanged = true;
                         Dirty = true;
                         this._noteId = value;
                     }
                 }
             }

             private Int32 _noteId;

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
             private string _text;

             /// <summary>
             /// Copies the backing fields directly rather than going through the setters, so the
             /// copy keeps the source's Dirty and KeyValueChanged flags exactly instead of being
             /// marked dirty by assignment.
             /// </summary>
             public object Clone()
             {
                 return new AdjustmentNoteRecord
                 {
                    _noteId = _noteId,
                    _text = _text,
                    Dirty = Dirty,
                    KeyValueChanged = KeyValueChanged
                 };
             }
         }
         #endregion
         // Both stay null until first needed; LoadNoteRecord and LoadCareCreditNoteRecord fill
         // them on demand.
         private AdjustmentNoteRecord adjustmentNoteRecord = null;
         private PaymentRecord.CareCreditNotes _careCreditNotes = null;
		#region Constructors
		public AdjustmentRecord(){}

		public AdjustmentRecord(int adjustmentId) 
		{ 
			// Fills this instance from the row whose AdjustmentId matches.
			this.Load<AdjustmentRecord>(adjustmentId); 	
		}
		#endregion
		#region IPaymentEntry Members

		// The explicit IPaymentEntry members map the payment vocabulary onto adjustment columns,
		// for example LinkedToId onto PayAdjustPatId and IsInHistory onto History.
		int IPaymentEntry.Id
		{
			get { return AdjustmentId; }
			set { AdjustmentId= value; }
		}

		int IPaymentEntry.GuarantorId
		{
			get { return GuarId; }
			set { GuarId = value; }
		}

		int IPaymentEntry.PatientId
		{
			get { return PatId; }
			set { PatId = value; }
		}

		int IPaymentEntry.LinkedToId
		{
			get { return PayAdjustPatId; }
			set { PayAdjustPatId = value; }
		}

		string IPaymentEntry.ProviderId
		{
			get { return ProviderId; }
			set { ProviderId = value; }
		}

		// The short is cast down to SByte, so a value outside -128 to 127 wraps; for example 200
		// is stored as -56.
		short IPaymentEntry.TypeId
		{
			get { return DefinitionId; }
			set { DefinitionId = (SByte)value; }
		}

		// An adjustment has no EasyPay transaction: reading gives 0 and assigning throws
		// NotImplementedException.
		int IPaymentEntry.EasyPayTransactionId
		{
			get { return 0; }
			set { throw new NotImplementedException();}
		}

		bool IPaymentEntry.IsInHistory
		{
			get { return History; }
			set { History = value; }
		}

		// Always true, which lets code that holds an IPaymentEntry tell an adjustment from a
		// payment.
		bool IPaymentEntry.IsAdjustment
		{
			get { return true; }
		}

		DateTime IPaymentEntry.Date
		{
			get { return Date; }
			set { Date = value; }
		}

		string IPaymentEntry.CheckNumber
		{
			get { return CheckNumber; }
			set { CheckNumber = value; }
		}

		string IPaymentEntry.BankNumber
		{
			get { return BankNumber; }
			set { BankNumber = value; }
		}

		bool IPaymentEntry.ApplyToPaymentAgreement
		{
			get { return false; }
			set { throw new NotImplementedException();}
		}

		#endregion
		#region "Public Properties"
		// The mapped properties below follow one pattern: compare with the backing field and set
		// Dirty only on a real change, so assigning the same value leaves the record clean.
		[ColumnMapping("PatId")]
		public Int32 PatId
		{
			get { return _patId; }
			set 
			{
				if(_patId != value)
				{
					Dirty = true;
					_patId = value;
				}
			}
		}
		private Int32 _patId;

		// AutoNumber marks this as the generated key; Insert gets the new value back by reloading
		// from the id the stored procedure returns.
		[ColumnMapping("AdjustmentId"), AutoNumber()]
		public Int32 AdjustmentId
		{
			get { return _adjustmentId; }
			set 
			{
				if(_adjustmentId != value)
				{
					Dirty = true;
					_adjustmentId = value;
				}
			}
		}
		private Int32 _adjustmentId;

		[ColumnMapping("GuarId")]
		public Int32 GuarId
		{
			get { return _guarId; }
			set 
			{
				if(_guarId != value)
				{
					Dirty = true;
					_guarId = value;
				}
			}
		}
		private Int32 _guarId;

		[ColumnMapping("ClaimId")]
		public Int32 ClaimId
		{
			get { return _claimId; }
			set 
			{
				if(_claimId != value)
				{
					Dirty = true;
					_claimId = value;
				}
			}
		}
		private Int32 _claimId;

		[ColumnMapping("AdjustmentDate")]
		public DateTime Date
		{
			get { return _date; }
			set 
			{
				if(_date != value)
				{
					Dirty = true;
					_date = value;
				}
			}
		}
		private DateTime _date;

		[ColumnMapping("AdjustmentClass")]
		public EAdjustmentClass AdjustmentClass
		{
			get { return _adjustmentClass; }
			set 
			{
				if(_adjustmentClass != value) 
				{
					Dirty = true;
					_adjustmentClass = value;
				}
			}
		}
        private EAdjustmentClass _adjustmentClass;

		[ColumnMapping("PayAdjustPatId")]
		public Int32 PayAdjustPatId
		{
			get { return _payAdjustPatId; }
			set 
			{
				if(_payAdjustPatId != value) 
				{
					Dirty = true;
					_payAdjustPatId = value;
				}
			}
		}
        private Int32 _payAdjustPatId;
		
		// Maps to the AdjustmentOrder column and is also the key used to look up the adjustment
		// definition for audit descriptions.
		[ColumnMapping("AdjustmentOrder")]
		public SByte DefinitionId
		{
			get { return _definitionId; } 
			set 
			{
				SetValue<SByte>(ref _definitionId, value);
			}
		}

		// Reads and writes the same field as DefinitionId; a written Int16 is cast to SByte and
		// wraps outside -128 to 127.
		[Obsolete("Use DefinitionId instead.")]
		public Int16 OrderX
		{
			get { return _definitionId; }
			set 
			{
				SetValue<SByte>(ref _definitionId,(SByte)value);
			}
		}
        

		[ColumnMapping("ProvId")]
		public string ProviderId
		{
			get { return _providerId; }
			set 
			{
				if(_providerId != value)
				{
					Dirty = true;
					_providerId = value;
				}
			}
		}
		private string _providerId;

		[ColumnMapping("History")]
		public bool History
		{
			get { return _history; }
			set 
			{
				if(_history != value) 
				{
					Dirty = true;
					_history = value;
				}
			}
		}
		private bool _history;

		[ColumnMapping("Amt")]
		public Decimal Amount
		{
			get { return _amount; }
			set 
			{
				if(_amount != value)
				{
					Dirty = true;
					_amount = value;
				}
			}
		}
        private Decimal _amount;

		[ColumnMapping("CreateDate")]
		public DateTime CreateDate
		{
			get { return _createDate; }
			set 
			{
				if(_createDate != value)
				{
					Dirty = true;
					_createDate = value;
				}
			}
		}
		private DateTime _createDate;

		[ColumnMapping("IsDorroRix")]
		public bool IsDorroRix
		{
			get { return _isDorroRix; }
			set 
			{
				if(_isDorroRix != value)
				{
					Dirty = true;
					_isDorroRix = value;
				}
			}
		}
        private bool _isDorroRix;

   	    [ColumnMapping("surfm")]
		public bool SurfM
		{
			get { return _surfm; }
			set 
			{
				if(_surfm != value)
				{
					Dirty = true;
					_surfm = value;
				}
			}
		}
		private bool _surfm;

		// Kept as ASCII bytes and has no ColumnMapping attribute. The getter decodes the bytes and
		// trims trailing NUL characters, so a buffer of "123" followed by two zero bytes reads
		// back as "123".
		public string BankNumber
		{
			get 
			{ 
				if (_bankNumberArray == null)
				{
					return null;
				}
				else
				{
					ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
					return aSCIIEncoding.GetString(_bankNumberArray).TrimEnd('\0');
				}
			}
			set 
			{
				if(_bankNumberArray == null || _bankNumberArray.ToString() != value)
				{
					Dirty = true;
					ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
					// A null value clears the byte array, so the getter then returns null rather
					// than an empty string.
					if (value == null)
					{
						_bankNumberArray = null;
					}
					else
					{
						_bankNumberArray = aSCIIEncoding.GetBytes(value);
					}
				}
			}
		}

		// Has no ColumnMapping attribute; the value is only held on this instance.
		public string CheckNumber
		{
			get { return _checkNumber; }
			set 
			{
				if(_checkNumber != value)
				{
					Dirty = true;
					_checkNumber = value;
				}
			}
		}

		// OffsettingAdjustment and IsOffsetting are both aliases for SurfM, the column the
		// offsetting filter tests.
		public bool OffsettingAdjustment
		{
			get { return SurfM; }
			set { SurfM = value; }
		}
		#endregion
		#region Static Accessors.
		// The overloads without a connection pass null, leaving the connection choice to
		// LoadByFilter.
		public static EntityCollection<AdjustmentRecord> LoadByPatId(Int32 patId)
		{ 
			return AdjustmentRecord.LoadByPatId(null, patId);			
		}
		public static EntityCollection<AdjustmentRecord> LoadByPatId(Connection con, Int32 patId)
		{ 
			return EntityCollection<AdjustmentRecord>.LoadByFilter(con, SELBY_PATID, patId);			
		}

		public static EntityCollection<AdjustmentRecord> LoadByGuarId(Int32 guarId)
		{ 
			return AdjustmentRecord.LoadByGuarId(null, guarId);			
		}
		public static EntityCollection<AdjustmentRecord> LoadByGuarId(Connection con, Int32 guarId)
		{ 
			return EntityCollection<AdjustmentRecord>.LoadByFilter(con, SELBY_GUARID, guarId);			
		}

		public static EntityCollection<AdjustmentRecord> GetOffsettingAdjByGuarIdAndDate(Int32 guarId,  DateTime adjustmentDate)
		{ 
			return AdjustmentRecord.GetOffsettingAdjByGuarIdAndDate( guarId, adjustmentDate, null);			
		}
		// Returns the offsetting adjustments for one guarantor on one adjustment date, with the
		// two arguments filling @GuarId and @Date in that order.
		public static EntityCollection<AdjustmentRecord> GetOffsettingAdjByGuarIdAndDate(Int32 guarId,  DateTime adjustmentDate,  IConnection con)
		{ 
            return EntityCollection<AdjustmentRecord>.LoadByFilter(con, SELBY_GUARID_DATE_OFFSETTING, guarId, adjustmentDate);			
		}

        /// <summary>
        /// Sums adjustment(s) amounts for a claimId.
        /// </summary>
        /// <param name="claimId">The Claim Id for the adjustment.</param>
        /// <returns>The sum of the adjustment(s) amount(s) for the claimId</returns>
        public static decimal TotalAdjustmentsForClaim(int claimId)
        {
            // Opens a connection from a new Manager and delegates to the overload that takes a
            // connection.
            Manager man = new Manager();
            return TotalAdjustmentsForClaim(man.CreateConnection(), claimId);            
        }

        /// <summary>
        /// Sums adjustment(s) amounts for a claimId.
        /// </summary>
        /// <param name="con">The Connection to use for the query.</param>
        /// <param name="claimId">The Claim Id for the adjustment.</param>
        /// <returns>The sum of the adjustment(s) amount(s) for the claimId</returns>
        public static decimal TotalAdjustmentsForClaim(Connection con, int claimId)
        {
            string query = "SELECT SUM(amt) FROM admin.Adjustment_View WHERE claimId = ?";
            SPParamTuple[] parameters = { new SPParamTuple("@claimId", claimId) };
            // The scalar is cast to a nullable decimal, so a null result becomes 0 through
            // GetValueOrDefault.
            return ((decimal?)con.ExecuteSQLScalarQuery(query, parameters)).GetValueOrDefault();
        }
		#endregion

		#region AdjustmentNoteRecord Handling
		// Creates an empty note for an unsaved adjustment (AdjustmentId 0); otherwise it loads the
		// note keyed by AdjustmentId. Later calls reuse the cached record.
		private void LoadNoteRecord()
		{
			if (adjustmentNoteRecord == null)
			{
				if (this.AdjustmentId == 0)
				{
					this.adjustmentNoteRecord = new AdjustmentNoteRecord();                 
				}
				else
				{
					this.adjustmentNoteRecord = new AdjustmentNoteRecord(this.AdjustmentId);
				}
			}
		}
		public string NoteText
		{
			get
			{
				// Forces the note to load first, because adjustmentNoteRecord is null until
				// LoadNoteRecord runs.
				this.LoadNoteRecord();
				return this.adjustmentNoteRecord.Text;
			}
			set
			{
				this.LoadNoteRecord();
				if (this.adjustmentNoteRecord.Text != value)
				{
                    this.adjustmentNoteRecord.Text = value;
                    // Marks the adjustment itself dirty as well, so a change to the note alone
                    // still shows on the parent record.
                    Dirty = true;
				}
			}
		}

		#endregion
    
        #region IAdjustmentEntry Impliment
        public bool IsOffsetting
        {
            get 
            {
                return this.SurfM;
            }
        }

        #endregion 
		
		#region IPaymentEntry Not implimented
        // These IPaymentEntry members have no meaning for an adjustment and throw
        // NotImplementedException on every access or call.
        public int PatientPaymentLink
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int EasyPayTransId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public int PaymentId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public short PaymentTypeId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string PracticeMemoText
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        public bool Delete(IConnection connection, bool useStoredProcedure, string executingUser)
        {
            throw new NotImplementedException();
        }

        public bool Delete(IConnection connection, bool useStoredProcedure)
        {
            throw new NotImplementedException();
        }

        public bool Update(IConnection connection, bool useStoredProcedure, string executingUser)
        {
            throw new NotImplementedException();
        }

        public string FinanceOptionText
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

		#endregion
		
		#region Implimentations
        // For an unsaved adjustment a new empty record is made only when add is true; a saved one
        // is loaded by AdjustmentId. A null result is not cached, so the next call tries again.
        private void LoadCareCreditNoteRecord(bool add)
        {
            if (_careCreditNotes == null)
            {
                if (this.AdjustmentId == 0)
                {
                    if (add)
                    {
                        _careCreditNotes = new PaymentRecord.CareCreditNotes();
                    }
                }
                else
                {
                    _careCreditNotes = PaymentRecord.CareCreditNotes.Load(AdjustmentId);
                }
            }
        }

        // Passes add as false so no record is created; the answer is whether a care credit note
        // record is present after the load attempt, which for an unsaved adjustment is always
        // false.
        public bool IsCareCredit()
        {
            LoadCareCreditNoteRecord(false);
            return _careCreditNotes != null;
        }

        public override bool Update()
        {
            return Update(null);
        }

        // The && means PaymentEntryUpdate.Update runs only after the note saved successfully. Any
        // exception is written to the console and turned into false.
        public override bool Update(IConnection con)
        {
            try
            {
                return this.SaveNote(con) && PaymentEntryUpdate.Update(this);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error update the Adjustment: " + ex.Message);
                return false;
            }
        }

		// DeleteNote must succeed before PaymentEntryUpdate.Delete runs; exceptions are logged to
		// the console and reported as false.
		public override bool Delete(IConnection con)
		{
            try
            {
                return this.DeleteNote(con) && PaymentEntryUpdate.Delete(this);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error delete the Adjustment: " + ex.Message);
                return false;
            }
		}

        public override bool Insert(IConnection con)
        {
            // Without a caller's connection (the parameterless Insert) it posts on one of its own.
            if (con == null)
                using (IConnection own = Manager.GetNewConnection())
                    return Insert(own);
            try
            {
                // When ValidateForInsert fails, nothing is written and the method returns false.
                if (this.ValidateForInsert(con))
                {
                    List<SPParamTuple> parameters = new List<SPParamTuple>
                    {
                        new SPParamTuple("xml", this.BuildXmlText())
                    };
                    // The stored procedure takes the whole row as one XML argument and returns the
                    // new id as a scalar.
                    int? newId = con.ExecuteSQLScalarQuery("CALL admin.p_sp_addtransaction(?)", parameters.ToArray()) as int?;
                    // A null or zero id counts as failure; the exception thrown below is caught at
                    // the end of this method, which then returns false.
                    if (newId.GetValueOrDefault() != 0)
                    {
                        // Reloads the row just created on the same connection, so AdjustmentId and
                        // any values the database sets are filled in before the note is saved
                        // under that id.
                        this.Load<AdjustmentRecord>(newId.Value, con);
                        this.SaveNote(con);
                    }
                    else
                    {
                        throw new InvalidOperationException("Error write new adjustment to the database.");
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }
        #endregion
		
		#region SaveNote
        private string BuildXmlText()
        {
            // Formats the date as yyyy-MM-dd for the procDate element.
            string text = this.Date.ToString("yyyy-MM-dd");
            // Builds the ProcLog XML sent to p_sp_addtransaction with fixed ChartStatus and
            // ProcLogClass values. ProccodeId carries PayAdjustPatId, and the booleans are written
            // as True or False by string.Format.
            return "<ProcLog>" + string.Format("<PatId>{0}</PatId>", PatId) + string.Format("<ChartStatus>{0}</ChartStatus>", 90) + string.Format("<ProcLogClass>{0}</ProcLogClass>", 2) + string.Format("<ProcLogOrder>{0}</ProcLogOrder>", DefinitionId) + "<Provid>" + ProviderId + "</Provid>" + string.Format("<Amt>{0}</Amt>", Amount) + string.Format("<ProccodeId>{0}</ProccodeId>", PayAdjustPatId) + string.Format("<isdorrorix>{0}</isdorrorix>", IsDorroRix) + "<procDate>" + text + "</procDate>" + string.Format("<surfm>{0}</surfm>", SurfM) + string.Format("<ClaimId>{0}</ClaimId>", ClaimId) + "</ProcLog>";
        }
		private bool SaveNote(IConnection con)
		{
			bool outCome = false;
			// Reading NoteText also runs LoadNoteRecord, so adjustmentNoteRecord is guaranteed
			// non-null from here on.
			if (string.IsNullOrWhiteSpace(this.NoteText))
			{
				// A blank or whitespace-only note deletes the stored note record instead of saving
				// it.
				outCome = this.adjustmentNoteRecord.Delete(con);      
			}
			else 
			{
				// A nonzero NoteId means the note row already exists and is updated; otherwise it
				// takes the adjustment's id as its key and is inserted.
				if (adjustmentNoteRecord.NoteId != 0)
				{
					outCome = this.adjustmentNoteRecord.Update(con);
				}
				else
				{
					this.adjustmentNoteRecord.NoteId = this.AdjustmentId;
					outCome = this.adjustmentNoteRecord.Insert(con);
				}
			}
			return outCome;
		}
        #endregion
		
		#region Delete Note
		private bool DeleteNote(IConnection connection)
		{
			// The note is left alone and true returned when it still has text or has no stored
			// key. Only a blank note with a nonzero NoteId is actually deleted. NoteText is read
			// first so the note record is loaded before NoteId is read.
			return ((string.IsNullOrWhiteSpace(NoteText) == false) || 
				(adjustmentNoteRecord.NoteId == 0) ||
				(this.adjustmentNoteRecord.Delete(connection)));
		}
		#endregion  

		#region BuildAdjustmentAuditLine
		// Produces one fixed-width audit row: date padded to 11, patient name right-aligned in 25
		// characters after a space and padded to 30, definition description padded to 30, amount
		// right-aligned in 8, two spaces, then the provider.
		public void BuildAdjustmentAuditLine(ref string StrOut, string description, IConnection con)
		{
			string temp = string.Empty;
			string date = string.Empty;
			string procCode = string.Empty;
			string amount = string.Empty;
			string providerId = string.Empty;

			SmallPatientRecord spatrec = new SmallPatientRecord(this.PatId, con);
			temp = string.Format(" {0,25}", spatrec.Name_LFM);
			date = this.Date.ToShortDateString();
			procCode = GetAdjustmentDescription();
			// Amount always gets two decimals; for example 12.5 becomes "12.50", which the
			// PadLeft(8) below turns into "   12.50".
			amount = string.Format("{0:0.00}",this.Amount);
			providerId = this.ProviderId;
            StrOut = string.Format("{0}{1}{2}{3}  {4}",date.PadRight(11), temp.PadRight(30), procCode.PadRight(30), amount.PadLeft(8), providerId);
		}

        private string GetAdjustmentDescription()
        {
            // DefinitionId is an SByte cast to byte, so a negative id wraps, for example -1 looks
            // up definition 255.
            DefAdjustmentRecord defAdj = new DefAdjustmentRecord((byte)this.DefinitionId, null);
            return defAdj.Description;
        }
		#endregion

		#region CreateAdjustmentAuditLine
		 // Writes the audit line as an adjustment audit entry with a fixed action text. Any
		 // exception is printed to the console and the method returns false.
		 public bool CreateAdjustmentAuditLine(IConnection con)
		 {
			 bool outCome = false;
			 try
			 {
				 string description = "";

				 string strOut = string.Empty;
				 BuildAdjustmentAuditLine(ref strOut, description, con);

				 string action = "-<INITIAL ENTRY, CHANGED DATE for Offsetting Adjustment>-";
				 outCome = con.WriteAuditLog((int)Rallato.Common.EAuditType.AuditTypeAdjustment, strOut, action, true);
			 }
			 catch(Exception ex)
			 {
				 Console.WriteLine(ex.Message);
			 }
			 return outCome;
		 }
		#endregion

		#region ICloneble Implimentation
        // Assigns through the public setters, so the copy is marked dirty for every value that
        // differs from its default. The note record and the byte and string fields without column
        // mappings are not included.
        public object Clone()
        {
            return new AdjustmentRecord
            {
                PatId = this.PatId,
                AdjustmentId = this.AdjustmentId,
                GuarId = this.GuarId,
                ClaimId = this.ClaimId,
                Date = this.Date,
                AdjustmentClass = this.AdjustmentClass,
                PayAdjustPatId = this.PayAdjustPatId,
                DefinitionId = this.DefinitionId,
                ProviderId = this.ProviderId,
                History = this.History,
                Amount = this.Amount,
                CreateDate = this.CreateDate,
                IsDorroRix = this.IsDorroRix,
            };

        } 
        #endregion

		#region Privates
		// These back DefinitionId and OrderX, BankNumber and CheckNumber.
		private SByte _definitionId;
        private byte[] _bankNumberArray;
        private string _checkNumber;
        #endregion
    }
}
