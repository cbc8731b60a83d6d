/*
 * Maps one row of the webupdate table, holding a person's contact, employer and insurance details.
 * A nested record maps a FullNotes row with a fixed NoteType column and keys it by the outer
 * PatientId and Submitted values. Every setter sets Dirty only when the value really changes. The
 * key setters also set KeyValueChanged. NoteText loads the note lazily and keeps it. Insert,
 * Update and Delete write the note first when one is held, then call the base operation, whose
 * result they return.
 */
using System;

namespace Rallato.BridaTo.BraroTix
{

	/// <summary>
	/// TableMapping binds the class to its table, and each property's ColumnMapping names the
	/// column it is stored in.
	/// </summary>
	[Rallato.Persist.TableMapping("webupdate")]
	public class WebupdateRecord : Rallato.Persist.Persistent
	{

		/// <summary>
		/// Creates an empty record with every field at its default, ready to be filled and
		/// inserted.
		/// </summary>
		public WebupdateRecord()
		{
		}

		/// <summary>
		/// Fills the fields from the stored row whose id matches, through the base Load.
		/// </summary>
		public WebupdateRecord(int webupdId)
		{
			this.Load<WebupdateRecord>(webupdId);
		}

		private int _webupdId;
		/// <summary>
		/// Marked as the auto-number column; its setter also sets KeyValueChanged, so changing it
		/// changes the row identity the base class works with.
		/// </summary>
		[Rallato.Persist.ColumnMapping("Webupdid"),Rallato.Persist.AutoNumber()]
		public int WebupdId 
		{
			get { return _webupdId; }
			set 
			{
				// Assigning the current value changes nothing, so re-setting loaded data leaves
				// the record unmodified.
				if (_webupdId!=value)
				{
					KeyValueChanged = true;
					Dirty=true;
					_webupdId=value;
				}
			}
		}

		private byte _newPatientFlag;
		[Rallato.Persist.ColumnMapping("Newpatflag")]
		public byte NewPatientFlag 
		{
			get { return _newPatientFlag; }
			set 
			{
				if (_newPatientFlag!=value)
				{
					Dirty=true;
					_newPatientFlag=value;
				}
			}
		}

		private int _patientId;
		[Rallato.Persist.ColumnMapping("Patid")]
		public int PatientId 
		{
			get { return _patientId; }
			set 
			{
				if (_patientId!=value)
				{
					Dirty=true;
					_patientId=value;
				}
			}
		}

		private DateTime _submitted;
		[Rallato.Persist.ColumnMapping("Submitted")]
		public DateTime Submitted
		{
			get { return _submitted; }
			set
			{
				// Submitted is half of the note's key (see NoteText and Insert), so its value also
				// decides which note belongs to this record.
				if (_submitted != value)
				{
					Dirty = true;
					_submitted = value;
				}
			}
		}

		private int _updated;
		[Rallato.Persist.ColumnMapping("Updated")]
		public int Updated 
		{
			get { return _updated; }
			set 
			{
				if (_updated!=value)
				{
					Dirty=true;
					_updated=value;
				}
			}
		}

		private string _lastName;
		[Rallato.Persist.ColumnMapping("Lastname")]
		public string LastName 
		{
			get { return _lastName; }
			set 
			{
				// C# string != compares text, so an equal string doesn't mark the record dirty,
				// but null and empty count as different values.
				if (_lastName!=value)
				{
					Dirty=true;
					_lastName=value;
				}
			}
		}

		private string _firstName;
		[Rallato.Persist.ColumnMapping("Firstname")]
		public string FirstName 
		{
			get { return _firstName; }
			set 
			{
				if (_firstName!=value)
				{
					Dirty=true;
					_firstName=value;
				}
			}
		}

		private string _middleName;
		[Rallato.Persist.ColumnMapping("Mi")]
		public string MiddleName 
		{
			get { return _middleName; }
			set 
			{
				if (_middleName!=value)
				{
					Dirty=true;
					_middleName=value;
				}
			}
		}

		private string _preferredName;
		[Rallato.Persist.ColumnMapping("Prefname")]
		public string PreferredName
		{
			get { return _preferredName; }
			set
			{
				if (_preferredName != value)
				{
					Dirty = true;
					_preferredName = value;
				}
			}
		}

		private string _title;
		[Rallato.Persist.ColumnMapping("Title")]
		public string Title
		{
			get { return _title; }
			set
			{
				if (_title != value)
				{
					Dirty = true;
					_title = value;
				}
			}
		}

		private string _street1;
		[Rallato.Persist.ColumnMapping("Street1")]
		public string Street1 
		{
			get { return _street1; }
			set 
			{
				if (_street1!=value)
				{
					Dirty=true;
					_street1=value;
				}
			}
		}

		private string _street2;
		[Rallato.Persist.ColumnMapping("Street2")]
		public string Street2 
		{
			get { return _street2; }
			set 
			{
				if (_street2!=value)
				{
					Dirty=true;
					_street2=value;
				}
			}
		}

		private string _city;
		[Rallato.Persist.ColumnMapping("City")]
		public string City 
		{
			get { return _city; }
			set 
			{
				if (_city!=value)
				{
					Dirty=true;
					_city=value;
				}
			}
		}

		private string _state;
		[Rallato.Persist.ColumnMapping("State")]
		public string State 
		{
			get { return _state; }
			set 
			{
				if (_state!=value)
				{
					Dirty=true;
					_state=value;
				}
			}
		}

		private string _zipcode;
		/// <summary>
		/// Unlike most string columns, this one also carries FormatAsZip, as the employer zip code
		/// does; the phone-like columns carry FormatAsPhone instead.
		/// </summary>
		[Rallato.Persist.ColumnMapping("Zipcode"),Rallato.Persist.FormatAsZip()]
		public string Zipcode 
		{
			get { return _zipcode; }
			set 
			{
				if (_zipcode!=value)
				{
					Dirty=true;
					_zipcode=value;
				}
			}
		}

		private byte _cityflag;
		[Rallato.Persist.ColumnMapping("Cityflag")]
		public byte Cityflag 
		{
			get { return _cityflag; }
			set 
			{
				if (_cityflag!=value)
				{
					Dirty=true;
					_cityflag=value;
				}
			}
		}

		private string _cityId;
		[Rallato.Persist.ColumnMapping("Cityid")]
		public string CityId
		{
			get { return _cityId; }
			set
			{
				if (_cityId != value)
				{
					Dirty = true;
					_cityId = value;
				}
			}
		}

		private string _emailAddress;
		[Rallato.Persist.ColumnMapping("Emailaddr")]
		public string EmailAddress 
		{
			get { return _emailAddress; }
			set 
			{
				if (_emailAddress!=value)
				{
					Dirty=true;
					_emailAddress=value;
				}
			}
		}

		private string _phone;
		[Rallato.Persist.ColumnMapping("Phone"),Rallato.Persist.FormatAsPhone()]
		public string Phone 
		{
			get { return _phone; }
			set 
			{
				if (_phone!=value)
				{
					Dirty=true;
					_phone=value;
				}
			}
		}

		private string _workPhone;
		[Rallato.Persist.ColumnMapping("Workphone"),Rallato.Persist.FormatAsPhone()]
		public string WorkPhone 
		{
			get { return _workPhone; }
			set 
			{
				if (_workPhone!=value)
				{
					Dirty=true;
					_workPhone=value;
				}
			}
		}

		private string _workExt;
		[Rallato.Persist.ColumnMapping("Workext")]
		public string WorkExt 
		{
			get { return _workExt; }
			set 
			{
				if (_workExt!=value)
				{
					Dirty=true;
					_workExt=value;
				}
			}
		}

		private string _fax;
		[Rallato.Persist.ColumnMapping("Fax")]
		public string Fax 
		{
			get { return _fax; }
			set 
			{
				if (_fax!=value)
				{
					Dirty=true;
					_fax=value;
				}
			}
		}

		private string _pager;
		[Rallato.Persist.ColumnMapping("Pager"),Rallato.Persist.FormatAsPhone()]
		public string Pager 
		{
			get { return _pager; }
			set 
			{
				if (_pager!=value)
				{
					Dirty=true;
					_pager=value;
				}
			}
		}

		private string _otherPhone;
		[Rallato.Persist.ColumnMapping("Otherphone"),Rallato.Persist.FormatAsPhone()]
		public string OtherPhone 
		{
			get { return _otherPhone; }
			set 
			{
				if (_otherPhone!=value)
				{
					Dirty=true;
					_otherPhone=value;
				}
			}
		}

		private string _employerName;
		[Rallato.Persist.ColumnMapping("Empname")]
		public string EmployerName 
		{
			get { return _employerName; }
			set 
			{
				if (_employerName!=value)
				{
					Dirty=true;
					_employerName=value;
				}
			}
		}

		private string _employerStreet1;
		[Rallato.Persist.ColumnMapping("Empstreet1")]
		public string EmployerStreet1 
		{
			get { return _employerStreet1; }
			set 
			{
				if (_employerStreet1!=value)
				{
					Dirty=true;
					_employerStreet1=value;
				}
			}
		}

		private string _employerStreet2;
		[Rallato.Persist.ColumnMapping("Empstreet2")]
		public string EmployerStreet2 
		{
			get { return _employerStreet2; }
			set 
			{
				if (_employerStreet2!=value)
				{
					Dirty=true;
					_employerStreet2=value;
				}
			}
		}

		private string _employerCity;
		[Rallato.Persist.ColumnMapping("Empcity")]
		public string EmployerCity 
		{
			get { return _employerCity; }
			set 
			{
				if (_employerCity!=value)
				{
					Dirty=true;
					_employerCity=value;
				}
			}
		}

		private string _employerZipcode;
		[Rallato.Persist.ColumnMapping("Empzipcode"),Rallato.Persist.FormatAsZip()]
		public string EmployerZipcode 
		{
			get { return _employerZipcode; }
			set 
			{
				if (_employerZipcode!=value)
				{
					Dirty=true;
					_employerZipcode=value;
				}
			}
		}

		private string _employerPhone;
		[Rallato.Persist.ColumnMapping("Empphone"),Rallato.Persist.FormatAsPhone()]
		public string EmployerPhone 
		{
			get { return _employerPhone; }
			set 
			{
				if (_employerPhone!=value)
				{
					Dirty=true;
					_employerPhone=value;
				}
			}
		}

		private byte _employerFlag;
		[Rallato.Persist.ColumnMapping("Empflag")]
		public byte EmployerFlag 
		{
			get { return _employerFlag; }
			set 
			{
				if (_employerFlag!=value)
				{
					Dirty=true;
					_employerFlag=value;
				}
			}
		}

		private int _employerId;
		[Rallato.Persist.ColumnMapping("Empid")]
		public int EmployerId 
		{
			get { return _employerId; }
			set 
			{
				if (_employerId!=value)
				{
					Dirty=true;
					_employerId=value;
				}
			}
		}

		private string _primInssubscriber;
		[Rallato.Persist.ColumnMapping("Priminssubscriber")]
		public string PrimInssubscriber 
		{
			get { return _primInssubscriber; }
			set 
			{
				if (_primInssubscriber!=value)
				{
					Dirty=true;
					_primInssubscriber=value;
				}
			}
		}

		private string _primInscarrier;
		[Rallato.Persist.ColumnMapping("Priminscarrier")]
		public string PrimInscarrier 
		{
			get { return _primInscarrier; }
			set 
			{
				if (_primInscarrier!=value)
				{
					Dirty=true;
					_primInscarrier=value;
				}
			}
		}

		private string _secInssubscriber;
		[Rallato.Persist.ColumnMapping("Secinssubscriber")]
		public string SecInssubscriber 
		{
			get { return _secInssubscriber; }
			set 
			{
				if (_secInssubscriber!=value)
				{
					Dirty=true;
					_secInssubscriber=value;
				}
			}
		}

		private string _secInscarrier;
		[Rallato.Persist.ColumnMapping("Secinscarrier")]
		public string SecInscarrier 
		{
			get { return _secInscarrier; }
			set 
			{
				if (_secInscarrier!=value)
				{
					Dirty=true;
					_secInscarrier=value;
				}
			}
		}

		private string _primMedinssubscriber;
		[Rallato.Persist.ColumnMapping("Primmedinssubscriber")]
		public string PrimMedinssubscriber 
		{
			get { return _primMedinssubscriber; }
			set 
			{
				if (_primMedinssubscriber!=value)
				{
					Dirty=true;
					_primMedinssubscriber=value;
				}
			}
		}

		private string _primMedinscarrier;
		[Rallato.Persist.ColumnMapping("Primmedinscarrier")]
		public string PrimMedinscarrier 
		{
			get { return _primMedinscarrier; }
			set 
			{
				if (_primMedinscarrier!=value)
				{
					Dirty=true;
					_primMedinscarrier=value;
				}
			}
		}

		private string _secMedinssubscriber;
		[Rallato.Persist.ColumnMapping("Secmedinssubscriber")]
		public string SecMedinssubscriber 
		{
			get { return _secMedinssubscriber; }
			set 
			{
				if (_secMedinssubscriber!=value)
				{
					Dirty=true;
					_secMedinssubscriber=value;
				}
			}
		}

		private string _secMedinscarrier;
		[Rallato.Persist.ColumnMapping("Secmedinscarrier")]
		public string SecMedinscarrier 
		{
			get { return _secMedinscarrier; }
			set 
			{
				if (_secMedinscarrier!=value)
				{
					Dirty=true;
					_secMedinscarrier=value;
				}
			}
		}

		private byte _patientAlert;
		[Rallato.Persist.ColumnMapping("Patalert")]
		public byte PatientAlert 
		{
			get { return _patientAlert; }
			set 
			{
				if (_patientAlert!=value)
				{
					Dirty=true;
					_patientAlert=value;
				}
			}
		}

		private int _note;
		[Rallato.Persist.ColumnMapping("Note")]
		public int Note 
		{
			get { return _note; }
			set 
			{
				if (_note!=value)
				{
					Dirty=true;
					_note=value;
				}
			}
		}

		private byte _noteFlag;
		[Rallato.Persist.ColumnMapping("Noteflag")]
		public byte NoteFlag 
		{
			get { return _noteFlag; }
			set 
			{
				if (_noteFlag!=value)
				{
					Dirty=true;
					_noteFlag=value;
				}
			}
		}

		private string _employerState;
		[Rallato.Persist.ColumnMapping("Empstate")]
		public string EmployerState 
		{
			get { return _employerState; }
			set 
			{
				if (_employerState!=value)
				{
					Dirty=true;
					_employerState=value;
				}
			}
		}


		/// <summary>
		/// Builds "Last, First" and adds " Middle" only when a middle name is present; Doe, Jane, Q
		/// gives "Doe, Jane Q", and an empty middle name gives "Doe, Jane"; a null last name still
		/// yields a leading ", ".
		/// </summary>
		public string Name_LFM
		{
			get
			{
				string nameString = LastName + ", ";

				nameString += FirstName;

				if (!String.IsNullOrEmpty(MiddleName))
				{
					nameString = nameString + " " + MiddleName;

				}

				return nameString;
			}
		}

		/// <summary>
		/// Null until NoteText is first read; after that it holds the note loaded for the key
		/// values current at that moment.
		/// </summary>
		private WebupdateNoteRecord _webNoteRec;

		public string NoteText
		{
			get { 
				// The first read loads by PatientId and Submitted, so both must be set beforehand;
				// changing them later does not reload the cached note.
				if (this._webNoteRec == null)
				{
					_webNoteRec = new WebupdateNoteRecord(this.PatientId, this.Submitted);
				}

				return this._webNoteRec.Text; }
			// Reading NoteText first forces the note to load, so _webNoteRec is non-null before
			// the assignment, and only changed text is passed on.
			set { 
				if (value != this.NoteText)
				{
					this._webNoteRec.Text = value;
				}
			}
		}


		/// <summary>
		/// A held note is first given this record's keys so that it pairs with this row; its own
		/// Insert result is ignored and only the base result is returned.
		/// </summary>
		public override bool Insert(Rallato.Persist.Common.IConnection con = null)
		{
			if (_webNoteRec != null)
			{
				_webNoteRec.NoteId = this.PatientId;
				_webNoteRec.NoteDate = this.Submitted;
				_webNoteRec.Insert(con);
			}

			return base.Insert(con);
		}

		public override bool Update(Rallato.Persist.Common.IConnection con = null)
		{

			if (_webNoteRec != null)
			{
				// A NoteId of 0 with text means the note has no key yet, so it takes this record's
				// keys and is inserted; empty or null text deletes it; any other case updates it
				// in place.
				if (_webNoteRec.NoteId == 0 && !String.IsNullOrEmpty(_webNoteRec.Text))
				{
					_webNoteRec.NoteId = this.PatientId;
					_webNoteRec.NoteDate = this.Submitted;

					_webNoteRec.Insert(con);
				}
				else if (String.IsNullOrEmpty(_webNoteRec.Text))
				{
					_webNoteRec.Delete(con);
				}
				else
				{
					_webNoteRec.Update(con);
				}
			}

			return base.Update(con);
		}

		public override bool Delete(Rallato.Persist.Common.IConnection con = null)
		{
			// Reading NoteText loads the note if needed, which makes _webNoteRec usable for the
			// NoteId check; the note is deleted only when its text is non-null and it has a key.
			if (NoteText != null && _webNoteRec.NoteId != 0)
			{
				_webNoteRec.Delete(con);
			}

			return base.Delete(con);
		}

		/// <summary>
		/// Notes share the FullNotes table, and the ConstantColumnParameter fixes the NoteType
		/// column for this mapping; NoteId and NoteDate together form the key.
		/// </summary>
		[Rallato.Persist.TableMapping("FullNotes"), Rallato.Persist.ConstantColumnParameter("NoteType", (Byte)46)]
		public class WebupdateNoteRecord : Rallato.Persist.Persistent
		{
			public WebupdateNoteRecord() { }

			/// <summary>
			/// Loads the note whose two key columns match the given id and date.
			/// </summary>
			public WebupdateNoteRecord(int noteId, DateTime submittedDate)
			{
				this.Load<WebupdateNoteRecord>(noteId, submittedDate);
			}

			private int _noteId;
			[Rallato.Persist.ColumnMapping("NoteId"), Rallato.Persist.KeyColumn()]
			public int NoteId
			{
				get { return _noteId; }
				set
				{
					if (_noteId != value)
					{
						// Both key parts flag KeyValueChanged as well as Dirty, which is how the
						// outer record's key copies in Insert and Update register as a key change.
						KeyValueChanged = true;
						Dirty = true;
						_noteId = value;
					}
				}
			}

			private DateTime _noteDate;
			[Rallato.Persist.ColumnMapping("NoteDate"), Rallato.Persist.KeyColumn()]
			public DateTime NoteDate
			{
				get { return _noteDate; }
				set
				{
					if (_noteDate != value)
					{
						KeyValueChanged = true;
						Dirty = true;
						_noteDate = value;
					}
				}
			}

			private string _text;
			[Rallato.Persist.ColumnMapping("NoteText")]
			public string Text
			{
				get { return _text; }
				set
				{
					// As with the outer record, only a real text change marks the note dirty;
					// setting it to null or empty makes the outer Update delete it.
					if (_text != value)
					{
						Dirty = true;
						_text = value;
					}
				}
			}

		}


    }

}
