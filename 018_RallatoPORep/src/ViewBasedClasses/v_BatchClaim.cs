/*
 * Reads rows of the v_batchclaims view, where patient, address and claim columns from one query
 * sit side by side in a single flat record. Every property follows one pattern: its setter
 * compares the new value with the backing field and, only on a change, stores it and sets the
 * inherited Dirty flag. No setter here sets KeyValueChanged, even on the key column. Two static
 * lookups return records: one fills a new instance through Load by Claim_claimid, the other builds
 * an ad hoc select with a GUID filter on a connection the caller supplies and returns the first
 * match or null.
 */
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System;
using System.Collections.Generic;
namespace Rallato.PORep.ViewBasedClasses
{
	/// <summary>
	/// The data access class for the table v_batchclaims
	/// </summary>
	[TableMapping("v_batchclaims")]
	[IgnoreAutoTimestamp]
	public class v_BatchClaim : Persistent
	{

		/// <summary>
		/// Constructs a new instance of v_BatchClaim
		/// </summary>
		public v_BatchClaim() : base()
		{
		}

		#region Base Properties
		/// <summary>
		/// Patient_patid and Claim_patid are separate columns with separate fields; no code here
		/// keeps them equal, so a caller who changes one must set the other too if they should
		/// match.
		/// </summary>
		private Int32 _patient_patid;

		/// <summary>
		/// Patient_patid
		/// </summary>
		[ColumnMapping("Patient_patid")]
		public Int32 Patient_patid
		{
			get { return _patient_patid; }
			set
			{
				// The equality guard means an assignment of the value already held is ignored: if
				// Patient_patid is 42 and 42 is assigned again, Dirty is left as it was.
				if (_patient_patid != value)
				{
					// Only Dirty is raised here; KeyValueChanged stays untouched, which holds for
					// every setter in this class.
					this.Dirty = true;
					_patient_patid = value;
				}
			}
		}
		private String _patient_lastname;

		/// <summary>
		/// Patient_lastname
		/// </summary>
		[ColumnMapping("Patient_lastname")]
		public String Patient_lastname
		{
			get { return _patient_lastname; }
			set
			{
				// String != compares values ordinally, so "Smith" to "smith" counts as a change
				// and marks the record dirty, and so does null to "" because the two are not
				// equal.
				if (_patient_lastname != value)
				{
					this.Dirty = true;
					_patient_lastname = value;
				}
			}
		}
		private String _patient_firstname;

		/// <summary>
		/// Patient_firstname
		/// </summary>
		[ColumnMapping("Patient_firstname")]
		public String Patient_firstname
		{
			get { return _patient_firstname; }
			set
			{
				if (_patient_firstname != value)
				{
					this.Dirty = true;
					_patient_firstname = value;
				}
			}
		}
		private String _patient_mi;

		/// <summary>
		/// Patient_mi
		/// </summary>
		[ColumnMapping("Patient_mi")]
		public String Patient_mi
		{
			get { return _patient_mi; }
			set
			{
				if (_patient_mi != value)
				{
					this.Dirty = true;
					_patient_mi = value;
				}
			}
		}
		private String _patient_ssn;

		/// <summary>
		/// Patient_ssn
		/// </summary>
		[ColumnMapping("Patient_ssn")]
		public String Patient_ssn
		{
			get { return _patient_ssn; }
			set
			{
				if (_patient_ssn != value)
				{
					this.Dirty = true;
					_patient_ssn = value;
				}
			}
		}
		/// <summary>
		/// Gender is kept as a raw byte (0 to 255) with no enum or range check here, so any byte
		/// the view returns is stored unchanged.
		/// </summary>
		private Byte _patient_gender;

		/// <summary>
		/// Patient_gender
		/// </summary>
		[ColumnMapping("Patient_gender")]
		public Byte Patient_gender
		{
			get { return _patient_gender; }
			set
			{
				if (_patient_gender != value)
				{
					this.Dirty = true;
					_patient_gender = value;
				}
			}
		}
		private Byte _patient_status;

		/// <summary>
		/// Patient_status
		/// </summary>
		[ColumnMapping("Patient_status")]
		public Byte Patient_status
		{
			get { return _patient_status; }
			set
			{
				if (_patient_status != value)
				{
					this.Dirty = true;
					_patient_status = value;
				}
			}
		}
		private Byte _patient_fampos;

		/// <summary>
		/// Patient_fampos
		/// </summary>
		[ColumnMapping("Patient_fampos")]
		public Byte Patient_fampos
		{
			get { return _patient_fampos; }
			set
			{
				if (_patient_fampos != value)
				{
					this.Dirty = true;
					_patient_fampos = value;
				}
			}
		}
		/// <summary>
		/// Patient_addrid and Address_addrid are two independent fields; nothing in this class ties
		/// them together, so changing one leaves the other as it was.
		/// </summary>
		private Int32 _patient_addrid;

		/// <summary>
		/// Patient_addrid
		/// </summary>
		[ColumnMapping("Patient_addrid")]
		public Int32 Patient_addrid
		{
			get { return _patient_addrid; }
			set
			{
				if (_patient_addrid != value)
				{
					this.Dirty = true;
					_patient_addrid = value;
				}
			}
		}
		private DateTime _patient_birthdate;

		/// <summary>
		/// Patient_birthdate
		/// </summary>
		[ColumnMapping("Patient_birthdate")]
		public DateTime Patient_birthdate
		{
			get { return _patient_birthdate; }
			set
			{
				// DateTime inequality compares ticks only and ignores Kind, so assigning the same
				// instant with a different Kind is not seen as a change and Dirty stays as it was.
				if (_patient_birthdate != value)
				{
					this.Dirty = true;
					_patient_birthdate = value;
				}
			}
		}
		private Byte _patient_priminsrel;

		/// <summary>
		/// Patient_priminsrel
		/// </summary>
		[ColumnMapping("Patient_priminsrel")]
		public Byte Patient_priminsrel
		{
			get { return _patient_priminsrel; }
			set
			{
				if (_patient_priminsrel != value)
				{
					this.Dirty = true;
					_patient_priminsrel = value;
				}
			}
		}
		private Byte _patient_secinsrel;

		/// <summary>
		/// Patient_secinsrel
		/// </summary>
		[ColumnMapping("Patient_secinsrel")]
		public Byte Patient_secinsrel
		{
			get { return _patient_secinsrel; }
			set
			{
				if (_patient_secinsrel != value)
				{
					this.Dirty = true;
					_patient_secinsrel = value;
				}
			}
		}
		/// <summary>
		/// Like the other Int32 ids, this is 0 on an instance made with the parameterless
		/// constructor until a value is assigned or loaded.
		/// </summary>
		private Int32 _patient_priminsuredid;

		/// <summary>
		/// Patient_priminsuredid
		/// </summary>
		[ColumnMapping("Patient_priminsuredid")]
		public Int32 Patient_priminsuredid
		{
			get { return _patient_priminsuredid; }
			set
			{
				if (_patient_priminsuredid != value)
				{
					this.Dirty = true;
					_patient_priminsuredid = value;
				}
			}
		}
		private Int32 _address_addrid;

		/// <summary>
		/// Address_addrid
		/// </summary>
		[ColumnMapping("Address_addrid")]
		public Int32 Address_addrid
		{
			get { return _address_addrid; }
			set
			{
				if (_address_addrid != value)
				{
					this.Dirty = true;
					_address_addrid = value;
				}
			}
		}
		private String _address_street1;

		/// <summary>
		/// Address_street1
		/// </summary>
		[ColumnMapping("Address_street1")]
		public String Address_street1
		{
			get { return _address_street1; }
			set
			{
				if (_address_street1 != value)
				{
					this.Dirty = true;
					_address_street1 = value;
				}
			}
		}
		private String _address_street2;

		/// <summary>
		/// Address_street2
		/// </summary>
		[ColumnMapping("Address_street2")]
		public String Address_street2
		{
			get { return _address_street2; }
			set
			{
				if (_address_street2 != value)
				{
					this.Dirty = true;
					_address_street2 = value;
				}
			}
		}
		private String _address_city;

		/// <summary>
		/// Address_city
		/// </summary>
		[ColumnMapping("Address_city")]
		public String Address_city
		{
			get { return _address_city; }
			set
			{
				if (_address_city != value)
				{
					this.Dirty = true;
					_address_city = value;
				}
			}
		}
		private String _address_state;

		/// <summary>
		/// Address_state
		/// </summary>
		[ColumnMapping("Address_state")]
		public String Address_state
		{
			get { return _address_state; }
			set
			{
				if (_address_state != value)
				{
					this.Dirty = true;
					_address_state = value;
				}
			}
		}
		private String _address_zipcode;

		/// <summary>
		/// Address_zipcode
		/// </summary>
		[ColumnMapping("Address_zipcode")]
		public String Address_zipcode
		{
			get { return _address_zipcode; }
			set
			{
				if (_address_zipcode != value)
				{
					this.Dirty = true;
					_address_zipcode = value;
				}
			}
		}
		private String _address_phone;

		/// <summary>
		/// Address_phone
		/// </summary>
		[ColumnMapping("Address_phone")]
		public String Address_phone
		{
			get { return _address_phone; }
			set
			{
				if (_address_phone != value)
				{
					this.Dirty = true;
					_address_phone = value;
				}
			}
		}
		private Int32 _claim_claimid;

		/// <summary>
		/// Claim_claimid
		/// </summary>
		[ColumnMapping("Claim_claimid")]
		[KeyColumn]
		public Int32 Claim_claimid
		{
			// Claim_claimid is the key column used by DORVEFEN_GetBatchClaimsByID.
			get { return _claim_claimid; }
			set
			{
				// Although Claim_claimid carries KeyColumn, its setter raises only Dirty, unlike
				// Address_addrid in v_Address, which sets KeyValueChanged as well.
				if (_claim_claimid != value)
				{
					this.Dirty = true;
					_claim_claimid = value;
				}
			}
		}
		private Int32 _claim_insid;

		/// <summary>
		/// Claim_insid
		/// </summary>
		[ColumnMapping("Claim_insid")]
		public Int32 Claim_insid
		{
			get { return _claim_insid; }
			set
			{
				if (_claim_insid != value)
				{
					this.Dirty = true;
					_claim_insid = value;
				}
			}
		}
		private Int32 _claim_patid;

		/// <summary>
		/// Claim_patid
		/// </summary>
		[ColumnMapping("Claim_patid")]
		public Int32 Claim_patid
		{
			get { return _claim_patid; }
			set
			{
				if (_claim_patid != value)
				{
					this.Dirty = true;
					_claim_patid = value;
				}
			}
		}
		private Int32 _claim_inspartyid;

		/// <summary>
		/// Claim_inspartyid
		/// </summary>
		[ColumnMapping("Claim_inspartyid")]
		public Int32 Claim_inspartyid
		{
			get { return _claim_inspartyid; }
			set
			{
				if (_claim_inspartyid != value)
				{
					this.Dirty = true;
					_claim_inspartyid = value;
				}
			}
		}
		private Int32 _claim_empid;

		/// <summary>
		/// Claim_empid
		/// </summary>
		[ColumnMapping("Claim_empid")]
		public Int32 Claim_empid
		{
			get { return _claim_empid; }
			set
			{
				if (_claim_empid != value)
				{
					this.Dirty = true;
					_claim_empid = value;
				}
			}
		}
		private Int32 _claim_claiminfid;

		/// <summary>
		/// Claim_claiminfid
		/// </summary>
		[ColumnMapping("Claim_claiminfid")]
		public Int32 Claim_claiminfid
		{
			get { return _claim_claiminfid; }
			set
			{
				if (_claim_claiminfid != value)
				{
					this.Dirty = true;
					_claim_claiminfid = value;
				}
			}
		}
		/// <summary>
		/// Claim_provid is a string while most other id columns here are Int32, so change detection
		/// is textual: "007" and "7" are different values and switching between them marks the
		/// record dirty.
		/// </summary>
		private String _claim_provid;

		/// <summary>
		/// Claim_provid
		/// </summary>
		[ColumnMapping("Claim_provid")]
		public String Claim_provid
		{
			get { return _claim_provid; }
			set
			{
				if (_claim_provid != value)
				{
					this.Dirty = true;
					_claim_provid = value;
				}
			}
		}
		private DateTime _claim_dateofclaim;

		/// <summary>
		/// Claim_dateofclaim
		/// </summary>
		[ColumnMapping("Claim_dateofclaim")]
		public DateTime Claim_dateofclaim
		{
			get { return _claim_dateofclaim; }
			set
			{
				if (_claim_dateofclaim != value)
				{
					this.Dirty = true;
					_claim_dateofclaim = value;
				}
			}
		}
		private String _claim_idnum;

		/// <summary>
		/// Claim_idnum
		/// </summary>
		[ColumnMapping("Claim_idnum")]
		public String Claim_idnum
		{
			get { return _claim_idnum; }
			set
			{
				if (_claim_idnum != value)
				{
					this.Dirty = true;
					_claim_idnum = value;
				}
			}
		}
		private Int32 _claim_secinspartyid;

		/// <summary>
		/// Claim_secinspartyid
		/// </summary>
		[ColumnMapping("Claim_secinspartyid")]
		public Int32 Claim_secinspartyid
		{
			get { return _claim_secinspartyid; }
			set
			{
				if (_claim_secinspartyid != value)
				{
					this.Dirty = true;
					_claim_secinspartyid = value;
				}
			}
		}
		private Int32 _claim_secinsid;

		/// <summary>
		/// Claim_secinsid
		/// </summary>
		[ColumnMapping("Claim_secinsid")]
		public Int32 Claim_secinsid
		{
			get { return _claim_secinsid; }
			set
			{
				if (_claim_secinsid != value)
				{
					this.Dirty = true;
					_claim_secinsid = value;
				}
			}
		}
		private Int32 _claim_secinsuredid;

		/// <summary>
		/// Claim_secinsuredid
		/// </summary>
		[ColumnMapping("Claim_secinsuredid")]
		public Int32 Claim_secinsuredid
		{
			get { return _claim_secinsuredid; }
			set
			{
				if (_claim_secinsuredid != value)
				{
					this.Dirty = true;
					_claim_secinsuredid = value;
				}
			}
		}
		private Int32 _claim_secempid;

		/// <summary>
		/// Claim_secempid
		/// </summary>
		[ColumnMapping("Claim_secempid")]
		public Int32 Claim_secempid
		{
			get { return _claim_secempid; }
			set
			{
				if (_claim_secempid != value)
				{
					this.Dirty = true;
					_claim_secempid = value;
				}
			}
		}
		/// <summary>
		/// The flag is held as a byte, not a bool, so values other than 0 and 1 pass through the
		/// setter unchanged.
		/// </summary>
		private Byte _claim_secsignonfileflg;

		/// <summary>
		/// Claim_secsignonfileflg
		/// </summary>
		[ColumnMapping("Claim_secsignonfileflg")]
		public Byte Claim_secsignonfileflg
		{
			get { return _claim_secsignonfileflg; }
			set
			{
				if (_claim_secsignonfileflg != value)
				{
					this.Dirty = true;
					_claim_secsignonfileflg = value;
				}
			}
		}
		private String _claim_secidnum;

		/// <summary>
		/// Claim_secidnum
		/// </summary>
		[ColumnMapping("Claim_secidnum")]
		public String Claim_secidnum
		{
			get { return _claim_secidnum; }
			set
			{
				if (_claim_secidnum != value)
				{
					this.Dirty = true;
					_claim_secidnum = value;
				}
			}
		}
		private String _claim_renderprovid;

		/// <summary>
		/// Claim_renderprovid
		/// </summary>
		[ColumnMapping("Claim_renderprovid")]
		public String Claim_renderprovid
		{
			get { return _claim_renderprovid; }
			set
			{
				if (_claim_renderprovid != value)
				{
					this.Dirty = true;
					_claim_renderprovid = value;
				}
			}
		}
		private String _claim_payrscid;

		/// <summary>
		/// Claim_payrscid
		/// </summary>
		[ColumnMapping("Claim_payrscid")]
		public String Claim_payrscid
		{
			get { return _claim_payrscid; }
			set
			{
				if (_claim_payrscid != value)
				{
					this.Dirty = true;
					_claim_payrscid = value;
				}
			}
		}
		private Byte _patient_student_status;

		/// <summary>
		/// Patient_student_status
		/// </summary>
		[ColumnMapping("Patient_student_status")]
		public Byte Patient_student_status
		{
			get { return _patient_student_status; }
			set
			{
				if (_patient_student_status != value)
				{
					this.Dirty = true;
					_patient_student_status = value;
				}
			}
		}
		/// <summary>
		/// Sent_status_flag is Int16, so it holds values from -32768 to 32767; no further range is
		/// enforced here.
		/// </summary>
		private Int16 _sent_status_flag;

		/// <summary>
		/// Sent_status_flag
		/// </summary>
		[ColumnMapping("Sent_status_flag")]
		public Int16 Sent_status_flag
		{
			get { return _sent_status_flag; }
			set
			{
				if (_sent_status_flag != value)
				{
					this.Dirty = true;
					_sent_status_flag = value;
				}
			}
		}
		private Byte _claim_type;

		/// <summary>
		/// Claim_type
		/// </summary>
		[ColumnMapping("Claim_type")]
		public Byte Claim_type
		{
			get { return _claim_type; }
			set
			{
				if (_claim_type != value)
				{
					this.Dirty = true;
					_claim_type = value;
				}
			}
		}
		/// <summary>
		/// Claim_type and Ins_type are raw byte codes with no mapping in this class; their meaning
		/// lies with whatever code reads them.
		/// </summary>
		private Byte _ins_type;

		/// <summary>
		/// Ins_type
		/// </summary>
		[ColumnMapping("Ins_type")]
		public Byte Ins_type
		{
			get { return _ins_type; }
			set
			{
				if (_ins_type != value)
				{
					this.Dirty = true;
					_ins_type = value;
				}
			}
		}
		/// <summary>
		/// The GUID is held as a string, so matching in DORVEFEN_GetBatchClaimsByGuid compares text, not
		/// parsed GUID values.
		/// </summary>
		private String _claim_guid;

		/// <summary>
		/// Claim_guid
		/// </summary>
		[ColumnMapping("Claim_guid")]
		public String Claim_guid
		{
			get { return _claim_guid; }
			set
			{
				if (_claim_guid != value)
				{
					this.Dirty = true;
					_claim_guid = value;
				}
			}
		}
		#endregion

		/// <summary>
		/// Gets a specific batch claim by its ID
		/// </summary>
		/// <param name="claim_id">The claim ID to retrieve</param>
		/// <returns>The batch claim represented by the provided ID</returns>
		public static v_BatchClaim DORVEFEN_GetBatchClaimsByID(int claim_id)
		{
			// A fresh instance is made first so Load can fill it; this lookup takes no connection
			// argument, unlike the GUID lookup below.
			v_BatchClaim claim = new v_BatchClaim();
			claim.Load<v_BatchClaim>(claim_id);
			// The instance Load filled is returned as is; this method adds no check of its own on
			// whether a row matched claim_id.
			return claim;
		}

		/// <summary>
		/// Gets a specific batch claim by its GUID
		/// </summary>
		/// <param name="claim_guid">The claim GUID to retrieve</param>
		/// <param name="con">A connection in which to process the retrieval</param>
		/// <returns>The batch claim represented by the provided GUID</returns>
		public static v_BatchClaim DORVEFEN_GetBatchClaimsByGuid(string claim_guid, Connection con)
		{
			// The connection builds the base select for this type's mapped view; the filter is
			// then appended as plain text, so the base string must end where a WHERE clause can
			// follow.
			string sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_BatchClaim>();
			// The GUID goes in through a positional placeholder rather than being joined into the
			// SQL text, so quotes or other characters in claim_guid do not change the statement.
			sql += " WHERE claim_guid = ?";
			// The parameter named @claim_guid fills the single ? placeholder; the query runs on
			// the caller's connection, so any transaction or lifetime of that connection is the
			// caller's to manage.
			List<v_BatchClaim> claims = con.ExecuteSQLQuerySelect<v_BatchClaim>(sql, new SPParamTuple("@claim_guid", claim_guid));
			// If several rows share a GUID, only the first is kept; the select has no ORDER BY, so
			// which row comes first is not fixed by this code.
			if (claims.Count > 0)
			{
				return claims[0];
			}
			else
			{
				// With no matching row, for example a GUID that matches nothing and yields
				// claims.Count of 0, the method returns null, so callers must check the result
				// before use.
				return null;
			}
		}
	}
}
