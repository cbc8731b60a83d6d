/*
 * Maps three database row shapes, each identified by a claim number, onto Persistent objects whose
 * properties carry ColumnMapping names for the persistence layer. Every property setter compares
 * the incoming value with its backing field and raises the inherited Dirty flag only when they
 * differ, so assigning an equal value leaves the object clean. Each class has a static lookup by
 * claim number that builds an empty instance, calls the inherited generic Load with that number
 * and returns the instance. Two classes also have a lookup by claim_guid that runs through a
 * supplied Connection, appends a filter to the generated select text and returns the first row or
 * null. All three classes carry IgnoreAutoTimestampAttribute.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

using Rallato.PORep;

namespace Rallato.PORep.ViewBasedClasses
{
	/// <summary>
	/// Summary description for v_ClaimBillingRenderInfo.
	/// </summary>

	[TableMapping("v_claimbillingrenderinfo")]
// v_claimbillingrenderinfo use rowid for access, so if remove Claim_id field in table constructor
// it should not be ignoring timestamp
	[IgnoreAutoTimestampAttribute]
	public class v_ClaimBillingRenderInfo: Persistent
	{
		// Constructors	
		public v_ClaimBillingRenderInfo()
		{}
		
		// Properties
		private int _claim_id;
		/// <summary>
		/// Claim_id is the only KeyColumn in this class, and the claim number passed to the lookup
		/// by ID goes straight to Load. Its setter raises Dirty on a change but, unlike
		/// Claim_claimid in DORVEFEN_ClaimInsCarrier, never sets KeyValueChanged.
		/// </summary>
		[ColumnMapping("Claim_id")]
		[KeyColumn()]
		public int Claim_id
		{
			// Setters take any value the type allows, with no range, length or null check, so a
			// null or empty string is stored exactly as given.
			set
			{
				// Dirty is only ever set to true in these setters and nothing here clears it, so a
				// value changed and then changed back still leaves the object dirty: 5 to 7 to 5
				// ends with Dirty true.
				if (_claim_id != value)
				{	Dirty = true;
					_claim_id = value;
				}
			}
			// Getters return the backing field directly and trigger no loading, so a value is
			// whatever the last lookup or setter left there.
			get
			{
				return _claim_id;
			}
		}
	
		/// <summary>
		/// Claim_guid is an ordinary column, not a key; the guid lookup below reaches rows through
		/// a WHERE clause on claim_guid rather than through Load.
		/// </summary>
		private string _claim_guid;
		[ColumnMapping("Claim_guid")]
		public string Claim_guid
		{
			set
			{
				// For strings, != compares the text, not the reference, so writing "ABC" over an
				// equal "ABC" leaves Dirty untouched, while going from null to an empty string
				// counts as a change and sets it.
				if (_claim_guid != value)
				{	Dirty = true;
					_claim_guid = value;
				}
			}
			get
			{
				return _claim_guid;
			}
		}

		/// <summary>
		/// The Billing_provider_* properties, ending with Billing_addtl_provider_id, are all
		/// strings, so identifiers, phone numbers and zip codes keep their stored text, including
		/// any leading zeros or punctuation.
		/// </summary>
		private string _billing_provider_id;
		[ColumnMapping("Billing_provider_id")]
		public string Billing_provider_id
		{
			set
			{
				if (_billing_provider_id != value)
				{	Dirty = true;
					_billing_provider_id = value;
				}
			}
			get
			{
				return _billing_provider_id;
			}
		}

		private string _billing_provider_lastname;
		[ColumnMapping("Billing_provider_lastname")]
		public string Billing_provider_lastname
		{
			set
			{
				if (_billing_provider_lastname != value)
				{	Dirty = true;
					_billing_provider_lastname = value;
				}
			}
			get
			{
				return _billing_provider_lastname;
			}
		}

		private string _billing_provider_firstname;
		[ColumnMapping("Billing_provider_firstname")]
		public string Billing_provider_firstname
		{
			set
			{
				if (_billing_provider_firstname != value)
				{	Dirty = true;
					_billing_provider_firstname = value;
				}
			}
			get
			{
				return _billing_provider_firstname;
			}
		}

		private string _billing_provider_mi;
		[ColumnMapping("Billing_provider_mi")]
		public string Billing_provider_mi
		{
			set
			{
				if (_billing_provider_mi != value)
				{	Dirty = true;
					_billing_provider_mi = value;
				}
			}
			get
			{
				return _billing_provider_mi;
			}
		}

		private string _billing_provider_street1;
		[ColumnMapping("Billing_provider_street1")]
		public string Billing_provider_street1
		{
			set
			{
				if (_billing_provider_street1 != value)
				{	Dirty = true;
					_billing_provider_street1 = value;
				}
			}
			get
			{
				return _billing_provider_street1;
			}
		}

		private string _billing_provider_street2;
		[ColumnMapping("Billing_provider_street2")]
		public string Billing_provider_street2
		{
			set
			{
				if (_billing_provider_street2 != value)
				{	Dirty = true;
					_billing_provider_street2 = value;
				}
			}
			get
			{
				return _billing_provider_street2;
			}
		}

		private string _billing_provider_city;
		[ColumnMapping("Billing_provider_city")]
		public string Billing_provider_city
		{
			set
			{
				if (_billing_provider_city != value)
				{	Dirty = true;
					_billing_provider_city = value;
				}
			}
			get
			{
				return _billing_provider_city;
			}
		}

		private string _billing_provider_state;
		[ColumnMapping("Billing_provider_state")]
		public string Billing_provider_state
		{
			set
			{
				if (_billing_provider_state != value)
				{	Dirty = true;
					_billing_provider_state = value;
				}
			}
			get
			{
				return _billing_provider_state;
			}
		}

		private string _billing_provider_zipcode;
		[ColumnMapping("Billing_provider_zipcode")]
		public string Billing_provider_zipcode
		{
			set
			{
				if (_billing_provider_zipcode != value)
				{	Dirty = true;
					_billing_provider_zipcode = value;
				}
			}
			get
			{
				return _billing_provider_zipcode;
			}
		}

		private string _billing_provider_phone;
		[ColumnMapping("Billing_provider_phone")]
		public string Billing_provider_phone
		{
			set
			{
				if (_billing_provider_phone != value)
				{	Dirty = true;
					_billing_provider_phone = value;
				}
			}
			get
			{
				return _billing_provider_phone;
			}
		}

		private string _billing_provider_npi;
		[ColumnMapping("Billing_provider_npi")]
		public string Billing_provider_npi
		{
			set
			{
				if (_billing_provider_npi != value)
				{	Dirty = true;
					_billing_provider_npi = value;
				}
			}
			get
			{
				return _billing_provider_npi;
			}
		}

		private string _billing_provider_license;
		[ColumnMapping("Billing_provider_license")]
		public string Billing_provider_license
		{
			set
			{
				if (_billing_provider_license != value)
				{	Dirty = true;
					_billing_provider_license = value;
				}
			}
			get
			{
				return _billing_provider_license;
			}
		}

		private string _billing_provider_tin;
		[ColumnMapping("Billing_provider_tin")]
		public string Billing_provider_tin
		{
			set
			{
				if (_billing_provider_tin != value)
				{	Dirty = true;
					_billing_provider_tin = value;
				}
			}
			get
			{
				return _billing_provider_tin;
			}
		}

		private string _billing_addtl_provider_id;
		[ColumnMapping("Billing_addtl_provider_id")]
		public string Billing_addtl_provider_id
		{
			set
			{
				if (_billing_addtl_provider_id != value)
				{	Dirty = true;
					_billing_addtl_provider_id = value;
				}
			}
			get
			{
				return _billing_addtl_provider_id;
			}
		}

		/// <summary>
		/// The Rendering_provider_* set repeats the billing columns from id through license, then
		/// has Rendering_specialty_code where the billing set has a tin, and ends with its own
		/// additional provider id.
		/// </summary>
		private string _rendering_provider_id;
		[ColumnMapping("Rendering_provider_id")]
		public string Rendering_provider_id
		{
			set
			{
				if (_rendering_provider_id != value)
				{	Dirty = true;
					_rendering_provider_id = value;
				}
			}
			get
			{
				return _rendering_provider_id;
			}
		}

		private string _rendering_provider_lastname;
		[ColumnMapping("Rendering_provider_lastname")]
		public string Rendering_provider_lastname
		{
			set
			{
				if (_rendering_provider_lastname != value)
				{	Dirty = true;
					_rendering_provider_lastname = value;
				}
			}
			get
			{
				return _rendering_provider_lastname;
			}
		}

		private string _rendering_provider_firstname;
		[ColumnMapping("Rendering_provider_firstname")]
		public string Rendering_provider_firstname
		{
			set
			{
				if (_rendering_provider_firstname != value)
				{	Dirty = true;
					_rendering_provider_firstname = value;
				}
			}
			get
			{
				return _rendering_provider_firstname;
			}
		}

		private string _rendering_provider_mi;
		[ColumnMapping("Rendering_provider_mi")]
		public string Rendering_provider_mi
		{
			set
			{
				if (_rendering_provider_mi != value)
				{	Dirty = true;
					_rendering_provider_mi = value;
				}
			}
			get
			{
				return _rendering_provider_mi;
			}
		}

		private string _rendering_provider_street1;
		[ColumnMapping("Rendering_provider_street1")]
		public string Rendering_provider_street1
		{
			set
			{
				if (_rendering_provider_street1 != value)
				{	Dirty = true;
					_rendering_provider_street1 = value;
				}
			}
			get
			{
				return _rendering_provider_street1;
			}
		}

		private string _rendering_provider_street2;
		[ColumnMapping("Rendering_provider_street2")]
		public string Rendering_provider_street2
		{
			set
			{
				if (_rendering_provider_street2 != value)
				{	Dirty = true;
					_rendering_provider_street2 = value;
				}
			}
			get
			{
				return _rendering_provider_street2;
			}
		}

		private string _rendering_provider_city;
		[ColumnMapping("Rendering_provider_city")]
		public string Rendering_provider_city
		{
			set
			{
				if (_rendering_provider_city != value)
				{	Dirty = true;
					_rendering_provider_city = value;
				}
			}
			get
			{
				return _rendering_provider_city;
			}
		}

		private string _rendering_provider_state;
		[ColumnMapping("Rendering_provider_state")]
		public string Rendering_provider_state
		{
			set
			{
				if (_rendering_provider_state != value)
				{	Dirty = true;
					_rendering_provider_state = value;
				}
			}
			get
			{
				return _rendering_provider_state;
			}
		}

		private string _rendering_provider_zipcode;
		[ColumnMapping("Rendering_provider_zipcode")]
		public string Rendering_provider_zipcode
		{
			set
			{
				if (_rendering_provider_zipcode != value)
				{	Dirty = true;
					_rendering_provider_zipcode = value;
				}
			}
			get
			{
				return _rendering_provider_zipcode;
			}
		}

		private string _rendering_provider_phone;
		[ColumnMapping("Rendering_provider_phone")]
		public string Rendering_provider_phone
		{
			set
			{
				if (_rendering_provider_phone != value)
				{	Dirty = true;
					_rendering_provider_phone = value;
				}
			}
			get
			{
				return _rendering_provider_phone;
			}
		}

		private string _rendering_provider_npi;
		[ColumnMapping("Rendering_provider_npi")]
		public string Rendering_provider_npi
		{
			set
			{
				if (_rendering_provider_npi != value)
				{	Dirty = true;
					_rendering_provider_npi = value;
				}
			}
			get
			{
				return _rendering_provider_npi;
			}
		}

		private string _rendering_provider_license;
		[ColumnMapping("Rendering_provider_license")]
		public string Rendering_provider_license
		{
			set
			{
				if (_rendering_provider_license != value)
				{	Dirty = true;
					_rendering_provider_license = value;
				}
			}
			get
			{
				return _rendering_provider_license;
			}
		}

		/// <summary>
		/// A byte holds 0 to 255, and an object whose setter was never called and that received no
		/// value reports 0 here.
		/// </summary>
		private byte _rendering_specialty_code;
		[ColumnMapping("Rendering_specialty_code")]
		public byte Rendering_specialty_code
		{
			set
			{
				if (_rendering_specialty_code != value)
				{	Dirty = true;
					_rendering_specialty_code = value;
				}
			}
			get
			{
				return _rendering_specialty_code;
			}
		}

		private string _rendering_addtl_provider_id;
		[ColumnMapping("Rendering_addtl_provider_id")]
		public string Rendering_addtl_provider_id
		{
			set
			{
				if (_rendering_addtl_provider_id != value)
				{	Dirty = true;
					_rendering_addtl_provider_id = value;
				}
			}
			get
			{
				return _rendering_addtl_provider_id;
			}
		}
		
		/// <summary>
		/// Takes no Connection, unlike the guid lookup, so the choice of connection is left to
		/// Load. The method itself has no null path: it always hands back the instance it created,
		/// so a caller cannot test the result for null to detect a missing claim as it can with the
		/// guid lookup.
		/// </summary>
		public static v_ClaimBillingRenderInfo DORVEFEN_GetClaimBillingRenderInfoByID( int claim_id )
		{
			// A fresh instance starts with every int and byte at 0, the string fields null, and
			// Dirty as the base class sets it.
			v_ClaimBillingRenderInfo retObj = new v_ClaimBillingRenderInfo();
			retObj.Load<v_ClaimBillingRenderInfo>( claim_id );
			return retObj;
		}

		/// <summary>
		/// Builds one query, binds the guid as its single parameter and returns the first element
		/// of the result list, or null when the list is empty.
		/// </summary>
		public static v_ClaimBillingRenderInfo DORVEFEN_GetClaimBillingRenderInfoByGuid( string claim_guid, Connection con )
		{
			// The guid is bound through an SPParamTuple rather than joined into the string, so its
			// text never becomes part of the SQL itself.
			string sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_ClaimBillingRenderInfo>() + " WHERE claim_guid = ?";
			// The check below reads Count with no null test, so this code expects a list back even
			// when nothing matched.
			List<v_ClaimBillingRenderInfo> reports = con.ExecuteSQLQuerySelect<v_ClaimBillingRenderInfo>( sql,
					new SPParamTuple("@claim_guid", claim_guid) );

			// When several rows share a guid, the first list element is returned and the rest are
			// dropped without notice.
			if( reports.Count > 0 )
				return reports[0];
			else
				return null;
		}
	}

	/// <summary>
	/// Combines insurance carrier, insured, claim and employer columns in one object. It has no
	/// Claim_guid property and no guid lookup, so the only way in through this class is the static
	/// lookup by claim number below.
	/// </summary>
	[TableMapping("v_claiminscarrierinfo")]
// for v_ClaimInsCarrier there shouldn't a problem using timestamp because it has 2 key columns claim_id & InsCarrier_insid
// BUT c# cannot access ROW_ID (collision for both classes v_ClaimBillingRenderInfo & DORVEFEN_ClaimInsCarrier)
// We need a separate row_id for V_ClaimInsCarrier to get same claim_id with a different inscarrier_id. 
	[IgnoreAutoTimestampAttribute]
	public class DORVEFEN_ClaimInsCarrier: Persistent
	{
		// Constructors	
		public DORVEFEN_ClaimInsCarrier()
		{}
		
		// Properties
		private int _inscarrier_insid;
		/// <summary>
		/// Not marked KeyColumn; the carrier id is read as an ordinary int and takes no part in the
		/// lookup, which passes only the claim number.
		/// </summary>
		[ColumnMapping("Inscarrier_insid")]
		public int Inscarrier_insid
		{
			set
			{
				if (_inscarrier_insid != value)
				{	Dirty = true;
					_inscarrier_insid = value;
				}
			}
			get
			{
				return _inscarrier_insid;
			}
		}
	
		private string _inscarrier_insconame;
		[ColumnMapping("Inscarrier_insconame")]
		public string Inscarrier_insconame
		{
			set
			{
				if (_inscarrier_insconame != value)
				{	Dirty = true;
					_inscarrier_insconame = value;
				}
			}
			get
			{
				return _inscarrier_insconame;
			}
		}

		private string _inscarrier_groupname;
		[ColumnMapping("Inscarrier_groupname")]
		public string Inscarrier_groupname
		{
			set
			{
				if (_inscarrier_groupname != value)
				{	Dirty = true;
					_inscarrier_groupname = value;
				}
			}
			get
			{
				return _inscarrier_groupname;
			}
		}

		private string _inscarrier_street1;
		[ColumnMapping("Inscarrier_street1")]
		public string Inscarrier_street1
		{
			set
			{
				if (_inscarrier_street1 != value)
				{	Dirty = true;
					_inscarrier_street1 = value;
				}
			}
			get
			{
				return _inscarrier_street1;
			}
		}

		private string _inscarrier_street2;
		[ColumnMapping("Inscarrier_street2")]
		public string Inscarrier_street2
		{
			set
			{
				if (_inscarrier_street2 != value)
				{	Dirty = true;
					_inscarrier_street2 = value;
				}
			}
			get
			{
				return _inscarrier_street2;
			}
		}

		private string _inscarrier_city;
		[ColumnMapping("Inscarrier_city")]
		public string Inscarrier_city
		{
			set
			{
				if (_inscarrier_city != value)
				{	Dirty = true;
					_inscarrier_city = value;
				}
			}
			get
			{
				return _inscarrier_city;
			}
		}

		private string _inscarrier_state;
		[ColumnMapping("Inscarrier_state")]
		public string Inscarrier_state
		{
			set
			{
				if (_inscarrier_state != value)
				{	Dirty = true;
					_inscarrier_state = value;
				}
			}
			get
			{
				return _inscarrier_state;
			}
		}

		private string _inscarrier_zipcode;
		[ColumnMapping("Inscarrier_zipcode")]
		public string Inscarrier_zipcode
		{
			set
			{
				if (_inscarrier_zipcode != value)
				{	Dirty = true;
					_inscarrier_zipcode = value;
				}
			}
			get
			{
				return _inscarrier_zipcode;
			}
		}

		private string _inscarrier_phone;
		[ColumnMapping("Inscarrier_phone")]
		public string Inscarrier_phone
		{
			set
			{
				if (_inscarrier_phone != value)
				{	Dirty = true;
					_inscarrier_phone = value;
				}
			}
			get
			{
				return _inscarrier_phone;
			}
		}

		private string _inscarrier_phoneext;
		[ColumnMapping("Inscarrier_phoneext")]
		public string Inscarrier_phoneext
		{
			set
			{
				if (_inscarrier_phoneext != value)
				{	Dirty = true;
					_inscarrier_phoneext = value;
				}
			}
			get
			{
				return _inscarrier_phoneext;
			}
		}

		private string _inscarrier_groupnum;
		[ColumnMapping("Inscarrier_groupnum")]
		public string Inscarrier_groupnum
		{
			set
			{
				if (_inscarrier_groupnum != value)
				{	Dirty = true;
					_inscarrier_groupnum = value;
				}
			}
			get
			{
				return _inscarrier_groupnum;
			}
		}

		private string _inscarrier_payerid;
		[ColumnMapping("Inscarrier_payerid")]
		public string Inscarrier_payerid
		{
			set
			{
				if (_inscarrier_payerid != value)
				{	Dirty = true;
					_inscarrier_payerid = value;
				}
			}
			get
			{
				return _inscarrier_payerid;
			}
		}

		private int _claim_insuredid;
		[ColumnMapping("Claim_insuredid")]
		public int Claim_insuredid
		{
			set
			{
				if (_claim_insuredid != value)
				{	Dirty = true;
					_claim_insuredid = value;
				}
			}
			get
			{
				return _claim_insuredid;
			}
		}

		/// <summary>
		/// Kept as a byte rather than a bool, so callers test the number itself; a fresh object
		/// reports 0.
		/// </summary>
		private byte _claim_sigonfile;
		[ColumnMapping("Claim_sigonfile")]
		public byte Claim_sigonfile
		{
			set
			{
				if (_claim_sigonfile != value)
				{	Dirty = true;
					_claim_sigonfile = value;
				}
			}
			get
			{
				return _claim_sigonfile;
			}
		}

		private string _claim_idnum;
		[ColumnMapping("Claim_idnum")]
		public string Claim_idnum
		{
			set
			{
				if (_claim_idnum != value)
				{	Dirty = true;
					_claim_idnum = value;
				}
			}
			get
			{
				return _claim_idnum;
			}
		}

		/// <summary>
		/// Employer_empid and Claim_empid further down map to separate columns; setting one never
		/// changes the other, so they can hold different numbers.
		/// </summary>
		private int _employer_empid;
		[ColumnMapping("Employer_empid")]
		public int Employer_empid
		{
			set
			{
				if (_employer_empid != value)
				{	Dirty = true;
					_employer_empid = value;
				}
			}
			get
			{
				return _employer_empid;
			}
		}

		private string _employer_name;
		[ColumnMapping("Employer_name")]
		public string Employer_name
		{
			set
			{
				if (_employer_name != value)
				{	Dirty = true;
					_employer_name = value;
				}
			}
			get
			{
				return _employer_name;
			}
		}

		private string _employer_street1;
		[ColumnMapping("Employer_street1")]
		public string Employer_street1
		{
			set
			{
				if (_employer_street1 != value)
				{	Dirty = true;
					_employer_street1 = value;
				}
			}
			get
			{
				return _employer_street1;
			}
		}

		private string _employer_street2;
		[ColumnMapping("Employer_street2")]
		public string Employer_street2
		{
			set
			{
				if (_employer_street2 != value)
				{	Dirty = true;
					_employer_street2 = value;
				}
			}
			get
			{
				return _employer_street2;
			}
		}

		private string _employer_city;
		[ColumnMapping("Employer_city")]
		public string Employer_city
		{
			set
			{
				if (_employer_city != value)
				{	Dirty = true;
					_employer_city = value;
				}
			}
			get
			{
				return _employer_city;
			}
		}

		private string _employer_state;
		[ColumnMapping("Employer_state")]
		public string Employer_state
		{
			set
			{
				if (_employer_state != value)
				{	Dirty = true;
					_employer_state = value;
				}
			}
			get
			{
				return _employer_state;
			}
		}

		private string _employer_zipcode;
		[ColumnMapping("Employer_zipcode")]
		public string Employer_zipcode
		{
			set
			{
				if (_employer_zipcode != value)
				{	Dirty = true;
					_employer_zipcode = value;
				}
			}
			get
			{
				return _employer_zipcode;
			}
		}

	 	private string _employer_phone;
		[ColumnMapping("Employer_phone")]
		public string Employer_phone
		{
			set
			{
				if (_employer_phone != value)
				{	Dirty = true;
					_employer_phone = value;
				}
			}
			get
			{
				return _employer_phone;
			}
		}

		/// <summary>
		/// Claim_insid, Claim_inspartyid and Claim_empid are int columns that start at 0 in a fresh
		/// object, so 0 is what a caller sees for any of them that received no value.
		/// </summary>
		private int _claim_insid;
		[ColumnMapping("Claim_insid")]
		public int Claim_insid
		{
			set
			{
				if (_claim_insid != value)
				{	Dirty = true;
					_claim_insid = value;
				}
			}
			get
			{
				return _claim_insid;
			}
		}

		private int _claim_inspartyid;
		[ColumnMapping("Claim_inspartyid")]
		public int Claim_inspartyid
		{
			set
			{
				if (_claim_inspartyid != value)
				{	Dirty = true;
					_claim_inspartyid = value;
				}
			}
			get
			{
				return _claim_inspartyid;
			}
		}

		private int _claim_empid;
		[ColumnMapping("Claim_empid")]
		public int Claim_empid
		{
			set
			{
				if (_claim_empid != value)
				{	Dirty = true;
					_claim_empid = value;
				}
			}
			get
			{
				return _claim_empid;
			}
		}
		
		private int _claim_claimid;
		[ColumnMapping("Claim_claimid")]
		[KeyColumn()]
		public int Claim_claimid 
		{
			set
			{
				// This is the only setter in the file that also sets KeyValueChanged, and it does
				// so before Dirty, so assigning a different claim number marks the key itself as
				// changed; assigning the same number sets neither flag.
				if (_claim_claimid != value)
				{	KeyValueChanged = true;
					Dirty = true;
					_claim_claimid = value;
				}
			}
			get
			{
				return _claim_claimid;
			}
		}

		/// <summary>
		/// DORVEFEN_ClaimInsCarrier has a single KeyColumn, Claim_claimid, so Load is given the claim
		/// number. The object is returned even when no row matched, so an unmatched number gives an
		/// object with default values.
		/// </summary>
		public static DORVEFEN_ClaimInsCarrier DORVEFEN_GetClaimInsCarrierByID( int claim_id )
		{
			DORVEFEN_ClaimInsCarrier retObj = new DORVEFEN_ClaimInsCarrier();
			retObj.Load<DORVEFEN_ClaimInsCarrier>( claim_id );
			return retObj;
		}


	}
	/// <summary>
	/// Summary description for v_ClaimOtherCoverageInfo.
	/// </summary>
	[TableMapping("v_claimothercoverageinfo")]
// v_claimothercoverageinfo use rowid for access, so if removing Claim_id field in table constructor
// it should not be ignoring timestamp
	[IgnoreAutoTimestampAttribute]
	public class v_ClaimOtherCoverageInfo: Persistent
	{
		// Constructors	
		public v_ClaimOtherCoverageInfo()
		{}
		
		// Properties
		private int _claim_id;
		/// <summary>
		/// Holds other-subscriber and other-insurer columns for a claim, with the same key, guid
		/// column and pair of lookups as v_ClaimBillingRenderInfo; Claim_id is again the sole
		/// KeyColumn and its setter raises only Dirty.
		/// </summary>
		[ColumnMapping("Claim_id")]
		[KeyColumn()]
		public int Claim_id
		{
			set
			{
				if (_claim_id != value)
				{	Dirty = true;
					_claim_id = value;
				}
			}
			get
			{
				return _claim_id;
			}
		}
	
		/// <summary>
		/// As in v_ClaimBillingRenderInfo, the guid is a plain string column and the filter target
		/// of the guid lookup at the end of this class.
		/// </summary>
		private string _claim_guid;
		[ColumnMapping("Claim_guid")]
		public string Claim_guid
		{
			set
			{
				if (_claim_guid != value)
				{	Dirty = true;
					_claim_guid = value;
				}
			}
			get
			{
				return _claim_guid;
			}
		}

		private string _other_subscriber_lastname;
		[ColumnMapping("Other_subscriber_lastname")]
		public string Other_subscriber_lastname
		{
			set
			{
				if (_other_subscriber_lastname != value)
				{	Dirty = true;
					_other_subscriber_lastname = value;
				}
			}
			get
			{
				return _other_subscriber_lastname;
			}
		}

		private string _other_subscriber_firstname;
		[ColumnMapping("Other_subscriber_firstname")]
		public string Other_subscriber_firstname
		{
			set
			{
				if (_other_subscriber_firstname != value)
				{	Dirty = true;
					_other_subscriber_firstname = value;
				}
			}
			get
			{
				return _other_subscriber_firstname;
			}
		}

		private string _other_subscriber_mi;
		[ColumnMapping("Other_subscriber_mi")]
		public string Other_subscriber_mi
		{
			set
			{
				if (_other_subscriber_mi != value)
				{	Dirty = true;
					_other_subscriber_mi = value;
				}
			}
			get
			{
				return _other_subscriber_mi;
			}
		}

		/// <summary>
		/// DateTime is a value type, so a fresh object reports DateTime.MinValue rather than null.
		/// Its != compares ticks only, so two values for the same instant that differ only in Kind
		/// compare equal and do not raise Dirty.
		/// </summary>
		private DateTime _other_subscriber_birthdate;
		[ColumnMapping("Other_subscriber_birthdate")]
		public DateTime Other_subscriber_birthdate
		{
			set
			{
				if (_other_subscriber_birthdate != value)
				{	Dirty = true;
					_other_subscriber_birthdate = value;
				}
			}
			get
			{
				return _other_subscriber_birthdate;
			}
		}

		/// <summary>
		/// A byte like the other code columns in this file; a fresh object reports 0.
		/// </summary>
		private byte _other_subscriber_gender;
		[ColumnMapping("Other_subscriber_gender")]
		public byte Other_subscriber_gender
		{
			set
			{
				if (_other_subscriber_gender != value)
				{	Dirty = true;
					_other_subscriber_gender = value;
				}
			}
			get
			{
				return _other_subscriber_gender;
			}
		}

		/// <summary>
		/// The Other_ins_* address has street, city, state and zip, with no phone column, unlike
		/// the provider and carrier sets above.
		/// </summary>
		private string _other_ins_street1;
		[ColumnMapping("Other_ins_street1")]
		public string Other_ins_street1
		{
			set
			{
				if (_other_ins_street1 != value)
				{	Dirty = true;
					_other_ins_street1 = value;
				}
			}
			get
			{
				return _other_ins_street1;
			}
		}

		private string _other_ins_street2;
		[ColumnMapping("Other_ins_street2")]
		public string Other_ins_street2
		{
			set
			{
				if (_other_ins_street2 != value)
				{	Dirty = true;
					_other_ins_street2 = value;
				}
			}
			get
			{
				return _other_ins_street2;
			}
		}

		private string _other_ins_city;
		[ColumnMapping("Other_ins_city")]
		public string Other_ins_city
		{
			set
			{
				if (_other_ins_city != value)
				{	Dirty = true;
					_other_ins_city = value;
				}
			}
			get
			{
				return _other_ins_city;
			}
		}

		private string _other_ins_state;
		[ColumnMapping("Other_ins_state")]
		public string Other_ins_state
		{
			set
			{
				if (_other_ins_state != value)
				{	Dirty = true;
					_other_ins_state = value;
				}
			}
			get
			{
				return _other_ins_state;
			}
		}

		private string _other_ins_zipcode;
		[ColumnMapping("Other_ins_zipcode")]
		public string Other_ins_zipcode
		{
			set
			{
				if (_other_ins_zipcode != value)
				{	Dirty = true;
					_other_ins_zipcode = value;
				}
			}
			get
			{
				return _other_ins_zipcode;
			}
		}

		private string _other_ins_groupnum;
		[ColumnMapping("Other_ins_groupnum")]
		public string Other_ins_groupnum
		{
			set
			{
				if (_other_ins_groupnum != value)
				{	Dirty = true;
					_other_ins_groupnum = value;
				}
			}
			get
			{
				return _other_ins_groupnum;
			}
		}
		
		/// <summary>
		/// Same steps as the billing lookup by ID: a new instance, Load with the claim number, and
		/// that instance returned, so the method has no path that yields null.
		/// </summary>
		public static v_ClaimOtherCoverageInfo DORVEFEN_GetClaimOtherCoverageInfoByID( int claim_id )
		{
			v_ClaimOtherCoverageInfo retObj = new v_ClaimOtherCoverageInfo();
			retObj.Load<v_ClaimOtherCoverageInfo>( claim_id );
			return retObj;
		}

		/// <summary>
		/// Differs from the billing guid lookup only in the row type; both append the same
		/// claim_guid filter and both return null for an unknown guid, so a change to one filter
		/// has to be mirrored in the other to keep them consistent.
		/// </summary>
		public static v_ClaimOtherCoverageInfo DORVEFEN_GetClaimOtherCoverageInfoByGuid( string claim_guid, Connection con )
		{
			// The base select text comes from the connection for this type, so the columns
			// selected follow the ColumnMapping attributes above; only the WHERE clause is written
			// here.
			string sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_ClaimOtherCoverageInfo>() + " WHERE claim_guid = ?";
			List<v_ClaimOtherCoverageInfo> reports = con.ExecuteSQLQuerySelect<v_ClaimOtherCoverageInfo>( sql,
					new SPParamTuple("@claim_guid", claim_guid) );

			// An empty list gives the caller null, so code using this result must check it before
			// reading any column, unlike the lookup by ID.
			if( reports.Count > 0 )
				return reports[0];
			else
				return null;
		}
	}
}
