/*
 * Maps each row of the v_patient view to a persistent patient entity. Its mapped setters mark the
 * object dirty only when a value really changes. The patient is loaded by numeric id through the
 * base Load, or by guid through a direct query that finds the id first. Static helpers return
 * patient lists in two ways: through the named filters declared on the class, or by adding a WHERE
 * clause to the framework's generated base select for the view. GuarantorNote is resolved lazily
 * from this patient's own note or from the guarantor's row, and is cached in a field that is not
 * column-mapped.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.ViewBasedClasses
{
	/// <summary>
	/// Each DefineFilter pairs a filter name with a WHERE fragment. Its ? placeholders are filled
	/// in order from the parameter-name list, so the object array handed to LoadByFilter must match
	/// that order and count. For example, the provider filter needs provID twice and then the
	/// status.
	/// </summary>
	[TableMapping("v_patient")]
	[IgnoreAutoTimestamp]       // Make sure we do not automatically add timestamps to an ad-hoc insert
	[DefineFilter(GET_PATIENT_BY_STATUS, "Status = ?", new string[]{"@Status"})]
	[DefineFilter(GET_PATIENT_BY_EMP_ID, "Employer_id = ? AND Status <= ?", new string[]{"@Employer_id", "@Status"})]
	[DefineFilter(GET_PATIENT_BY_PROV_ID, "(pri_provider_id = ? OR sec_provider_id = ?) AND Status <= ?", new string[]{"@pri_provider_id", "@sec_provider_id", "@Status"})]
	[DefineFilter(GET_PATIENT_BY_GUAR_ID_EXCLUDE, "Guar_id = ? AND Patient_ID != ?", new string[] { "@Guar_id", "@Patient_ID" })]
	public class v_Patient : Persistent
	{
		// These keys link the DefineFilter attributes above to the LoadByFilter calls below. Both
		// sides use the constant, so changing a value keeps them in step.
		internal const string GET_PATIENT_BY_STATUS = "GetPatByStatus";
		internal const string GET_PATIENT_BY_EMP_ID = "GetPatByEmployerID";
		internal const string GET_PATIENT_BY_PROV_ID = "GetPatByProviderID";
		internal const string GET_PATIENT_BY_GUAR_ID_EXCLUDE = "GetPatByGuarID";

		private int _patient_id;
		private string _patient_guid;
		private string _last_name;
		private string _first_name;
		private string _mi;
		private string _preferred_name;
		private string _salutation;
		private string _title;
		private int _guar_id;
		private string _guar_guid;
		private string _address_line1;
		private string _address_line2;
		private string _city;
		private string _state;
		private string _zipcode;
		private string _home_phone;
		private string _work_phone;
		private string _work_ext;
		private string _other_phone;
		private string _mobile_phone;
		private string _chart_num;
		private string _social_sec_num;
		private string _pri_provider_id;
		private string _pri_provider_last_name;
		private string _pri_provider_first_name;
		private string _sec_provider_id;
		private string _sec_provider_last_name;
		private string _sec_provider_first_name;
		private ESex _gender;
		private EPatientStatus _status;
		private DateTime _birth_date;
		private DateTime _first_visit_date;
		private DateTime _last_visit_date;
		private DateTime _last_missed_appointment;
		private short _num_of_missed_appointments;
		private string _email;
		private string _fax;
		private string _note;
		private EPrivacyFlag _privacy_flags;
		private int _employer_id;
		private int _primdentalinsuredid;
		private int _primmedicalinsuredid;
		private int _secdentalinsuredid;
		private int _secmedicalinsuredid;
		private string _driverslicense;
		// Not column-mapped. Null means the guarantor note has not been resolved yet, and it is
		// filled only through GuarantorNote.
		private string _guarnote;

		public v_Patient() : base() {}

		public v_Patient(int patient_id) : base()
		{
			// Note: It is important to use the following syntax as the
			// patient may not be cached and an extra load is incured.
			base.Load<v_Patient>(patient_id); 
		}

		// Resolves the guid to a patient_id on a new connection, which is closed again before the
		// base Load runs. If no row matches, Load is skipped and every field keeps its default
		// value.
		public v_Patient(string patient_guid) : base()
		{
			int id = 0;
			using (Connection con = Manager.GetNewConnection())
			{
				con.Open(false);

				IDbCommand cmd = con.CreateCommand();

				cmd.CommandText = "select patient_id from admin.v_patient where patient_guid = ?";

				IDbDataParameter guidParam = cmd.CreateParameter();
				guidParam.ParameterName = "@patient_guid";
				// A null guid is bound as an empty string rather than as a null parameter.
				guidParam.Value = (object)patient_guid ?? string.Empty;
				cmd.Parameters.Add(guidParam);

				using (IDataReader rdr = cmd.ExecuteReader())
				{
					// Only the first returned row is used, so if several rows share a guid the
					// database's row order decides which patient loads. The cast expects the
					// column to come back as an Int32.
					if (rdr.Read())
						id = (int) rdr[0];

					rdr.Close();
				}

				con.Close();
			}

			// Zero doubles as "not found", so a row whose patient_id is 0 can never be loaded
			// through this constructor.
			if(id != 0)
				base.Load<v_Patient>(id); 
		}

		// This is the auto-numbered key. Its setter is the only one in the class that also sets
		// KeyValueChanged, which tells the base class that the identity changed and not just the
		// data.
		[AutoNumber]
		[ColumnMapping("Patient_id")]
		public int Patient_id
		{
			get 
			{ 
				return _patient_id;
			}
			set 
			{ 
				// The comparison keeps the flags untouched when the same value is assigned again.
				// Every mapped setter in the class follows this pattern.
				if(_patient_id != value)
				{
					base.KeyValueChanged = true;
					base.Dirty = true;
					_patient_id = value;
				}
			}
		}

		[ColumnMapping("Patient_guid")]
		public string Patient_guid
		{
			get 
			{ 
				return _patient_guid;
			}
			set 
			{ 
				if(_patient_guid != value)
				{
					base.Dirty = true;
					_patient_guid = value;
				}
			}
		}

		[ColumnMapping("Last_name")]
		public string Last_name
		{
			get 
			{ 
				return _last_name;
			}
			set 
			{ 
				if(_last_name != value)
				{
					base.Dirty = true;
					_last_name = value;
				}
			}
		}

		[ColumnMapping("First_name")]
		public string First_name
		{
			get 
			{ 
				return _first_name;
			}
			set 
			{ 
				if(_first_name != value)
				{
					base.Dirty = true;
					_first_name = value;
				}
			}
		}

		[ColumnMapping("Mi")]
		public string Mi
		{
			get 
			{ 
				return _mi;
			}
			set 
			{ 
				if(_mi != value)
				{
					base.Dirty = true;
					_mi = value;
				}
			}
		}

		[ColumnMapping("Preferred_name")]
		public string Preferred_name
		{
			get 
			{ 
				return _preferred_name;
			}
			set 
			{ 
				if(_preferred_name != value)
				{
					base.Dirty = true;
					_preferred_name = value;
				}
			}
		}

		[ColumnMapping("Salutation")]
		public string Salutation
		{
			get 
			{ 
				return _salutation;
			}
			set 
			{ 
				if(_salutation != value)
				{
					base.Dirty = true;
					_salutation = value;
				}
			}
		}

		[ColumnMapping("Title")]
		public string Title
		{
			get 
			{ 
				return _title;
			}
			set 
			{ 
				if(_title != value)
				{
					base.Dirty = true;
					_title = value;
				}
			}
		}

		[ColumnMapping("Guar_id")]
		public int Guar_id
		{
			get 
			{ 
				return _guar_id;
			}
			set 
			{ 
				if(_guar_id != value)
				{
					base.Dirty = true;
					_guar_id = value;
				}
			}
		}

		[ColumnMapping("Guar_guid")]
		public string Guar_guid
		{
			get 
			{ 
				return _guar_guid;
			}
			set 
			{ 
				if(_guar_guid != value)
				{
					base.Dirty = true;
					_guar_guid = value;
				}
			}
		}

		[ColumnMapping("Address_line1")]
		public string Address_line1
		{
			get 
			{ 
				return _address_line1;
			}
			set 
			{ 
				if(_address_line1 != value)
				{
					base.Dirty = true;
					_address_line1 = value;
				}
			}
		}

		[ColumnMapping("Address_line2")]
		public string Address_line2
		{
			get 
			{ 
				return _address_line2;
			}
			set 
			{ 
				if(_address_line2 != value)
				{
					base.Dirty = true;
					_address_line2 = value;
				}
			}
		}

		[ColumnMapping("City")]
		public string City
		{
			get 
			{ 
				return _city;
			}
			set 
			{ 
				if(_city != value)
				{
					base.Dirty = true;
					_city = value;
				}
			}
		}

		[ColumnMapping("State")]
		public string State
		{
			get 
			{ 
				return _state;
			}
			set 
			{ 
				if(_state != value)
				{
					base.Dirty = true;
					_state = value;
				}
			}
		}

		[ColumnMapping("Zipcode")]
		public string Zipcode
		{
			get 
			{ 
				return _zipcode;
			}
			set 
			{ 
				if(_zipcode != value)
				{
					base.Dirty = true;
					_zipcode = value;
				}
			}
		}

		[ColumnMapping("Home_phone")]
		public string Home_phone
		{
			get 
			{ 
				return _home_phone;
			}
			set 
			{ 
				if(_home_phone != value)
				{
					base.Dirty = true;
					_home_phone = value;
				}
			}
		}

		[ColumnMapping("Work_phone")]
		public string Work_phone
		{
			get 
			{ 
				return _work_phone;
			}
			set 
			{ 
				if(_work_phone != value)
				{
					base.Dirty = true;
					_work_phone = value;
				}
			}
		}

		[ColumnMapping("Work_ext")]
		public string Work_ext
		{
			get 
			{ 
				return _work_ext;
			}
			set 
			{ 
				if(_work_ext != value)
				{
					base.Dirty = true;
					_work_ext = value;
				}
			}
		}

		[ColumnMapping("Other_phone")]
		public string Other_phone
		{
			get 
			{ 
				return _other_phone;
			}
			set 
			{ 
				if(_other_phone != value)
				{
					base.Dirty = true;
					_other_phone = value;
				}
			}
		}

		[ColumnMapping("Mobile_phone")]
		public string Mobile_phone
		{
			get 
			{ 
				return _mobile_phone;
			}
			set 
			{ 
				if(_mobile_phone != value)
				{
					base.Dirty = true;
					_mobile_phone = value;
				}
			}
		}

		[ColumnMapping("Chart_num")]
		public string Chart_num
		{
			get 
			{ 
				return _chart_num;
			}
			set 
			{ 
				if(_chart_num != value)
				{
					base.Dirty = true;
					_chart_num = value;
				}
			}
		}

		[ColumnMapping("Social_sec_num")]
		public string Social_sec_num
		{
			get 
			{ 
				return _social_sec_num;
			}
			set 
			{ 
				if(_social_sec_num != value)
				{
					base.Dirty = true;
					_social_sec_num = value;
				}
			}
		}

		[ColumnMapping("Pri_provider_id")]
		public string Pri_provider_id
		{
			get 
			{ 
				return _pri_provider_id;
			}
			set 
			{ 
				if(_pri_provider_id != value)
				{
					base.Dirty = true;
					_pri_provider_id = value;
				}
			}
		}

		[ColumnMapping("Pri_provider_last_name")]
		public string Pri_provider_last_name
		{
			get 
			{ 
				return _pri_provider_last_name;
			}
			set 
			{ 
				if(_pri_provider_last_name != value)
				{
					base.Dirty = true;
					_pri_provider_last_name = value;
				}
			}
		}

		[ColumnMapping("Pri_provider_first_name")]
		public string Pri_provider_first_name
		{
			get 
			{ 
				return _pri_provider_first_name;
			}
			set 
			{ 
				if(_pri_provider_first_name != value)
				{
					base.Dirty = true;
					_pri_provider_first_name = value;
				}
			}
		}

		[ColumnMapping("Sec_provider_id")]
		public string Sec_provider_id
		{
			get 
			{ 
				return _sec_provider_id;
			}
			set 
			{ 
				if(_sec_provider_id != value)
				{
					base.Dirty = true;
					_sec_provider_id = value;
				}
			}
		}

		[ColumnMapping("Sec_provider_last_name")]
		public string Sec_provider_last_name
		{
			get 
			{ 
				return _sec_provider_last_name;
			}
			set 
			{ 
				if(_sec_provider_last_name != value)
				{
					base.Dirty = true;
					_sec_provider_last_name = value;
				}
			}
		}

		[ColumnMapping("Sec_provider_first_name")]
		public string Sec_provider_first_name
		{
			get 
			{ 
				return _sec_provider_first_name;
			}
			set 
			{ 
				if(_sec_provider_first_name != value)
				{
					base.Dirty = true;
					_sec_provider_first_name = value;
				}
			}
		}

		[ColumnMapping("Gender")]
		public ESex Gender
		{
			get 
			{ 
				return _gender;
			}
			set 
			{ 
				if(_gender != value)
				{
					base.Dirty = true;
					_gender = value;
				}
			}
		}

		// The employer and provider filters compare this column with "<=", so the numeric order of
		// the EPatientStatus members decides which statuses those lists include.
		[ColumnMapping("Status")]
		public EPatientStatus Status
		{
			get 
			{ 
				return _status;
			}
			set 
			{ 
				if(_status != value)
				{
					base.Dirty = true;
					_status = value;
				}
			}
		}

		// DateTime is not nullable here. Before a load, each date field holds DateTime.MinValue.
		[ColumnMapping("Birth_date")]
		public DateTime Birth_date
		{
			get 
			{ 
				return _birth_date;
			}
			set 
			{ 
				if(_birth_date != value)
				{
					base.Dirty = true;
					_birth_date = value;
				}
			}
		}

		[ColumnMapping("First_visit_date")]
		public DateTime First_visit_date
		{
			get 
			{ 
				return _first_visit_date;
			}
			set 
			{ 
				if(_first_visit_date != value)
				{
					base.Dirty = true;
					_first_visit_date = value;
				}
			}
		}

		[ColumnMapping("Last_visit_date")]
		public DateTime Last_visit_date
		{
			get 
			{ 
				return _last_visit_date;
			}
			set 
			{ 
				if(_last_visit_date != value)
				{
					base.Dirty = true;
					_last_visit_date = value;
				}
			}
		}

		[ColumnMapping("Last_missed_appointment")]
		public DateTime Last_missed_appointment
		{
			get 
			{ 
				return _last_missed_appointment;
			}
			set 
			{ 
				if(_last_missed_appointment != value)
				{
					base.Dirty = true;
					_last_missed_appointment = value;
				}
			}
		}

		[ColumnMapping("Num_of_missed_appointments")]
		public short Num_of_missed_appointments
		{
			get 
			{ 
				return _num_of_missed_appointments;
			}
			set 
			{ 
				if(_num_of_missed_appointments != value)
				{
					base.Dirty = true;
					_num_of_missed_appointments = value;
				}
			}
		}

		[ColumnMapping("Email")]
		public string Email
		{
			get 
			{ 
				return _email;
			}
			set 
			{ 
				if(_email != value)
				{
					base.Dirty = true;
					_email = value;
				}
			}
		}

		[ColumnMapping("Fax")]
		public string Fax
		{
			get 
			{ 
				return _fax;
			}
			set 
			{ 
				if(_fax != value)
				{
					base.Dirty = true;
					_fax = value;
				}
			}
		}

		[ColumnMapping("Note")]
		public string Note
		{
			get 
			{ 
				return _note;
			}
			set 
			{ 
				if(_note != value)
				{
					base.Dirty = true;
					_note = value;
				}
			}
		}

		[ColumnMapping("Privacy_flags")]
		public EPrivacyFlag Privacy_flags
		{
			get 
			{ 
				return _privacy_flags;
			}
			set 
			{ 
				if(_privacy_flags != value)
				{
					base.Dirty = true;
					_privacy_flags = value;
				}
			}
		}

		[ColumnMapping("Employer_id")]
		public int Employer_id
		{
			get 
			{ 
				return _employer_id;
			}
			set 
			{ 
				if(_employer_id != value)
				{
					base.Dirty = true;
					_employer_id = value;
				}
			}
		}

		// Of the four insured ids, GetPatListByInsuranceID matches only the primary and secondary
		// dental ones.
		[ColumnMapping("Primdentalinsuredid")]
		public int Primdentalinsuredid
		{
			get 
			{ 
				return _primdentalinsuredid;
			}
			set 
			{ 
				if(_primdentalinsuredid != value)
				{
					base.Dirty = true;
					_primdentalinsuredid = value;
				}
			}
		}

		[ColumnMapping("Primmedicalinsuredid")]
		public int Primmedicalinsuredid
		{
			get 
			{ 
				return _primmedicalinsuredid;
			}
			set 
			{ 
				if(_primmedicalinsuredid != value)
				{
					base.Dirty = true;
					_primmedicalinsuredid = value;
				}
			}
		}

		[ColumnMapping("Secdentalinsuredid")]
		public int Secdentalinsuredid
		{
			get 
			{ 
				return _secdentalinsuredid;
			}
			set 
			{ 
				if(_secdentalinsuredid != value)
				{
					base.Dirty = true;
					_secdentalinsuredid = value;
				}
			}
		}

		[ColumnMapping("Secmedicalinsuredid")]
		public int Secmedicalinsuredid
		{
			get 
			{ 
				return _secmedicalinsuredid;
			}
			set 
			{ 
				if(_secmedicalinsuredid != value)
				{
					base.Dirty = true;
					_secmedicalinsuredid = value;
				}
			}
		}

		[ColumnMapping("Driverslicense")]
		public string Driverslicense
		{
			get 
			{ 
				return _driverslicense;
			}
			set 
			{ 
				if(_driverslicense != value)
				{
					base.Dirty = true;
					_driverslicense = value;
				}
			}
		}

		// The status must match exactly. The employer and provider lists use "Status <= ?" with
		// Patient instead: the active patients and those of no status.
		public static EntityCollection<v_Patient> GetPatListByStatus(EPatientStatus status, Connection con)
		{
			return EntityCollection<v_Patient>.LoadByFilter(con, GET_PATIENT_BY_STATUS, new object[]{status} );
		}

		// Builds one ad-hoc statement: the framework's base select for the view, restricted to
		// patients listed in v_referral_acts with act_type 0 for this referral. For referralID 42
		// the tail reads "WHERE admin.v_patient.patient_id IN (select distinct ... act_type = 0
		// and ... ref_id = 42)". The rows are then wrapped in an EntityCollection.
		public static EntityCollection<v_Patient> GetPatListByReferredByID(int referralID, Connection con)
		{
			//Turn referral statement into full sql statement and pass over
			string sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_Patient>();
			// The int is concatenated straight into the text, so no parameter object is needed.
			string referralStatement = "select distinct admin.v_referral_acts.ref_patient_id from admin.v_referral_acts where admin.v_referral_acts.act_type = 0 and admin.v_referral_acts.ref_id = " + referralID;
			
			sql += string.Format(" WHERE admin.v_patient.patient_id IN ({0})", referralStatement);

			IEnumerable<v_Patient> e = con.ExecuteSQLQuerySelect<v_Patient>(sql);

			return EntityCollection<v_Patient>.PopulatedCollection(e);
		}

		// Same as GetPatListByReferredByID, except that it uses act_type 1.
		public static EntityCollection<v_Patient> GetPatListByReferredToID(int referralID, Connection con)
		{
			string sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_Patient>();
			string referralStatement = "select distinct admin.v_referral_acts.ref_patient_id from admin.v_referral_acts where admin.v_referral_acts.act_type = 1 and admin.v_referral_acts.ref_id = " + referralID;

			// Unlike the act_type 0 query, the outer column here is unqualified.
			sql += string.Format(" WHERE patient_id IN ({0})", referralStatement);

			IEnumerable<v_Patient> e = con.ExecuteSQLQuerySelect<v_Patient>(sql);

			return EntityCollection<v_Patient>.PopulatedCollection(e);
		}
		
		public static EntityCollection<v_Patient> GetPatListByEmployer(int empid, Connection con)
		{
			return EntityCollection<v_Patient>.LoadByFilter(con, GET_PATIENT_BY_EMP_ID, new object[]{empid, EPatientStatus.Patient} );
		}

		public static EntityCollection<v_Patient> GetPatListByProvider(string provID, Connection con)
		{
			// provID is passed twice because the filter checks the primary and the secondary
			// provider columns separately.
			return EntityCollection<v_Patient>.LoadByFilter(con, GET_PATIENT_BY_PROV_ID, new object[]{provID, provID, EPatientStatus.Patient} );
		}

		// Returns rows whose Guar_id equals id, except the row whose Patient_ID equals excludeid.
		// Passing a patient's id as excludeid lists the other patients who share that guarantor.
		// This overload does not take a caller connection.
		public static EntityCollection<v_Patient> GetPatListByGuarID(int id, int excludeid)
		{
			return EntityCollection<v_Patient>.LoadByFilter(GET_PATIENT_BY_GUAR_ID_EXCLUDE, new object[] { id, excludeid });
		}
		
		public static EntityCollection<v_Patient> GetPatListByGuarID(int id, int excludeid, Connection con)
		{
			return EntityCollection<v_Patient>.LoadByFilter(con, GET_PATIENT_BY_GUAR_ID_EXCLUDE, new object[] { id, excludeid });
		}
		
        // Works in two queries. The first gathers every insured_id under the plan into a comma
        // list. The second selects patients whose primary or secondary dental insured id is in
        // that list. It returns null, not an empty list, when the plan has no insured rows.
        public static List<v_Patient> GetPatListByInsuranceID(int id, Connection con)
        {
            string insuredIds = string.Empty;
            
            // Grab a command and check state
            IDbCommand cmd = con.CreateCommand();

            // The starting state is recorded so that the finally block closes the connection only
            // if this method opened it. A connection the caller left open stays open.
            ConnectionState state = cmd.Connection.State;

            if (cmd.Connection.State == ConnectionState.Closed)
            {
                cmd.Connection.Open();
            }

            cmd.CommandText = "select insured_id from admin.v_insured where ins_plan_id = " + id.ToString();

            IDataReader rdr = null;

            try
            {
                using (rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Joining onto the running string and trimming commas builds the list. For
                        // ids 5 and 7, the first pass gives ",5", which trims to "5", and the
                        // second gives "5,7".
                        insuredIds = string.Join(",", new string[] {insuredIds, rdr[0].ToString()}).Trim(',');
                    }

                    // Close the reader.
                    rdr.Close();
                }
            }
            finally
            {
                // Close the connection.
                if (state == ConnectionState.Closed)
                {
                    // The command is disposed only on this branch, together with the connection
                    // this method opened.
                    cmd.Connection.Close();

                    //It's now apparently the duty of thecalling statement to dispose
                    //and reestablish its own connection
                    cmd.Dispose();
                } 
            }

            // Returning early also avoids running "IN ()" with an empty list. Callers must check
            // for null.
            if (insuredIds == string.Empty)
                return null;
            
			string sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_Patient>();

            // Both placeholders take the same list.
            sql += string.Format(" WHERE PrimDentalInsuredId IN ({0}) OR SecDentalInsuredId IN ({0})", insuredIds);

            return con.ExecuteSQLQuerySelect<v_Patient>(sql);
        }

		// Read-only and lazy. While the cached value is null, each read resolves the note again,
		// so a guarantor with no matching row is queried on every access.
		public string GuarantorNote
		{
			get
			{
				if (_guarnote == null)
				{
					PopulateGuarNote();
				}
				return _guarnote;
			}
		}

		private void PopulateGuarNote()
		{
			// A patient who is their own guarantor reuses the note already loaded for this row, so
			// no query is made.
			if (Guar_id != Patient_id)
			{
				ReadPatientNoteOfGuarantorFromDatabase();
			}
			else
			{
				// use note in this case
				_guarnote = _note;
			}
		}

		private void ReadPatientNoteOfGuarantorFromDatabase()
		{
			// Uses a separately created connection rather than one from the caller. The connection
			// is opened only if it starts closed.
			Manager m = new Manager();
			IDbCommand cmd = m.CreateConnection().CreateCommand();
			
			// Check the state and open if necessary
			ConnectionState state = cmd.Connection.State;
			if (state == ConnectionState.Closed)
				cmd.Connection.Open();

			// The guarantor's note lives in the same view, in the row whose patient_id equals
			// Guar_id.
			cmd.CommandText = string.Format("select note from admin.v_patient where patient_id = {0}", Guar_id.ToString());

			IDataReader rdr = null;

			try
			{
				rdr = ProcessRead(cmd);
			}
			finally
			{
				CloseReaderAndConnection(cmd, state, rdr);
			}
		}

		// Shared cleanup. It closes the reader only when one was obtained, so if ExecuteReader
		// throws, only the connection is closed. It closes the connection only if it was closed
		// when the caller started.
		private static void CloseReaderAndConnection(IDbCommand cmd, ConnectionState initialState, IDataReader rdr)
		{
			// Close the reader
			if (rdr != null)
				rdr.Close();

			// Close the connection
			if (initialState == ConnectionState.Closed)
				cmd.Connection.Close();
		}

		private IDataReader ProcessRead(IDbCommand cmd)
		{
			IDataReader rdr;
			
			using (rdr = cmd.ExecuteReader())
			{
				while (rdr.Read())
				{
					// When several rows come back, the last one wins. A database null turns into
					// an empty string through DBNull's ToString, which fills the cache and stops
					// later re-queries.
					_guarnote = rdr[0].ToString();
				}
			}
			// The using block has already disposed this reader, and the caller only passes it on
			// to CloseReaderAndConnection.
			return rdr;
		}
	}
}
