/*
 * Wraps one v_Patient view record as an IRallatoPatient. Most properties forward a column. The
 * related-record properties fetch rows through a Connection that ValidateConnectionAvailable
 * creates on first need and keeps for the instance. The record must come from the v_Patient
 * constructor, LoadByID or LoadByGuid before any property is read. Most lookups store their result
 * in a field for reuse. The write and create methods call admin stored procedures through a raw
 * IDbCommand with positional parameters. Each opens the connection only if it was closed, and
 * closes it again only in that case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValtaNix.Common.Interfaces;
using Rallato.Persist;
using Rallato.PORep.ViewBasedClasses;
using Rallato.Persist.Core;
using Rallato.Persist.Common;



namespace ValtaNix.Common.Classes
{
    class Patient : PersistData, IRallatoPatient
    {
        /// <summary>
        /// This is the source of every forwarded property; until it is assigned, any property read
        /// throws a NullReferenceException.
        /// </summary>
        private v_Patient _patient;
        /// <summary>
        /// Shared by every lookup and stored-procedure call on this instance; it stays null until
        /// ValidateConnectionAvailable creates it.
        /// </summary>
        Connection _connection;
        /// <summary>
        /// Zero means no upcoming appointment has been found; NextApptID fills this and
        /// _nextApptDateTime together from GetNextApptData.
        /// </summary>
        private int _nextApptID = 0;
        private DateTime _nextApptDateTime;
        private bool _nextApptChecked = false;
        private IRallatoAppointment _nextappt;

        /// <summary>
        /// Cached providers for PrimaryProvider and SecondaryProvider; they stay null until a
        /// lookup returns a row.
        /// </summary>
        private Provider _prov1 = null;
        private Provider _prov2 = null;
        private IRallatoPatient _guarantor;

        /// <summary>
        /// Insured records loaded by the insurance getters; each getter stores its record here just
        /// before it uses the record's Ins_plan_id to fetch the plan.
        /// </summary>
        private v_InsuredRec _pri_dental_insured_rec;
        private v_InsuredRec _sec_dental_insured_rec;
        private v_InsuredRec _pri_medical_insured_rec;
        private v_InsuredRec _sec_medical_insured_rec;

        /// <summary>
        /// Cached plan wrappers; while one is null and its insured id is nonzero, the matching
        /// getter queries again.
        /// </summary>
        IRallatoInsurance _pri_dental_ins;
        IRallatoInsurance _sec_dental_ins;
        IRallatoInsurance _pri_medical_ins;
        IRallatoInsurance _sec_medical_ins;

        IRallatoEmployer _employer;
        

        /// <summary>
        /// Leaves _patient unset, so LoadByID or LoadByGuid must run before any property is read.
        /// </summary>
        public Patient()
        {
            
        }

        /// <summary>
        /// Builds the connection from a new Manager only when the field is null; later calls reuse
        /// it, so all queries on this instance share one Connection.
        /// </summary>
        void ValidateConnectionAvailable()
        {
            if (_connection == null)
            {
                Manager mgr = new Manager();
                _connection = mgr.CreateConnection();
            }
        }

        /// <summary>
        /// The procedures use positional ? placeholders, so the order of AddParameter calls must
        /// match the procedure's argument order. A null value is sent as an empty string rather
        /// than a database null.
        /// </summary>
        void AddParameter(System.Data.IDbCommand cmd, object value)
        {
            System.Data.IDataParameter param = cmd.CreateParameter();
            param.Value = value ?? string.Empty;
            cmd.Parameters.Add(param);
        }

        #region PROPERTIES

        public int PatID { get { return _patient.Patient_id; } }
        public string GUID { get { return _patient.Patient_guid; } }
        public string LastName { get { return _patient.Last_name; } }
        public string FirstName { get { return _patient.First_name; } }
        public string MI { get { return _patient.Mi; } }
        public string PreferredName { get { return _patient.Preferred_name; } }
        public string Salutation { get { return _patient.Salutation; } }
        public string Title { get { return _patient.Title; } }
        public int GuarID { get { return _patient.Guar_id; } }
        public string GuarGUID { get { return _patient.Guar_guid; } }
        public string Address_Line1 { get { return _patient.Address_line1; } }
        public string Address_Line2 { get { return _patient.Address_line2; } }
        public string City { get { return _patient.City; } }
        public string State { get { return _patient.State; } }
        public string Zipcode { get { return _patient.Zipcode; } }
        public string HomePhone { get { return _patient.Home_phone; } }
        public string WorkPhone { get { return _patient.Work_phone; } }
        public string WorkExt { get { return _patient.Work_ext; } }
        public string OtherPhone { get { return _patient.Other_phone; } }
        public string MobilePhone { get { return _patient.Mobile_phone; } }
        public string ChartNum { get { return _patient.Chart_num; } }
        public string SSN { get { return _patient.Social_sec_num; } }
        public string PriProviderID { get { return _patient.Pri_provider_id; } }
        public string PriProviderLastName { get { return _patient.Pri_provider_last_name; } }
        public string PriProviderFirstName { get { return _patient.Pri_provider_first_name; } }
        public string SecProviderID { get { return _patient.Sec_provider_id; } }
        public string SecProviderLastName { get { return _patient.Sec_provider_last_name; } }
        public string SecProviderFirstName { get { return _patient.Sec_provider_first_name; } }
        /// <summary>
        /// The integer form casts the enum; GenderEnum and StatusEnum return the same fields
        /// uncast.
        /// </summary>
        public int Gender { get { return (int)_patient.Gender; } }
        public Rallato.Common.Patient.ESex GenderEnum { get { return _patient.Gender; } }
        public int Status { get { return (int)_patient.Status; } }
        public Rallato.Common.Patient.EPatientStatus StatusEnum { get { return _patient.Status; } }
        public DateTime BirthDate { get { return _patient.Birth_date; } }
        public DateTime FirstVisitDate { get { return _patient.First_visit_date; } }
        public DateTime LastVisitDate { get { return _patient.Last_visit_date; } }
        public DateTime LastMissedAppt { get { return _patient.Last_missed_appointment; } }
        public int NumberOfMissedAppts { get { return _patient.Num_of_missed_appointments; } }
        public string Email { get { return _patient.Email; } }
        public string Fax { get { return _patient.Fax; } }
        public string Note { get { return _patient.Note; } }
        public string GuarNote { get { return _patient.GuarantorNote; } }
        public byte PrivacyFlags { get { return (byte)_patient.Privacy_flags; } }
        public int EmployerID { get { return _patient.Employer_id; } }
        public int PriDentalInsuredID { get { return _patient.Primdentalinsuredid; } }
        public int PriMedicalInsuredID { get { return _patient.Primmedicalinsuredid; } }
        public int SecDentalInsuredID { get { return _patient.Secdentalinsuredid; } }
        public int SecMedicalInsuredID { get { return _patient.Secmedicalinsuredid; } }
        public string DriversLicense { get { return _patient.Driverslicense; } }


        /// <summary>
        /// Queries the stored procedure only while _nextApptID is still 0. A nonzero id is kept
        /// with its start time, so later reads return it without a query. When no row comes back, 0
        /// is returned.
        /// </summary>
        public int NextApptID 
        {
            get 
            {
                if (_nextApptID == 0 && _nextApptChecked == false)
                {
                    DateTime firstApptDateTime = DateTime.MinValue;
                    int apptID = 0;
                    GetNextApptData(ref firstApptDateTime, ref apptID);

                    if (apptID != 0)
                    {
                        _nextApptID = apptID;
                        _nextApptDateTime = firstApptDateTime;
                    }
                }

                return _nextApptID;

            }

        }
        /// <summary>
        /// Reading NextApptID first triggers the lookup if needed; with no appointment the result
        /// is DateTime.MinValue rather than the unset field.
        /// </summary>
        public DateTime NextApptDate 
        { 
            get 
            {
                if (NextApptID != 0)
                    return _nextApptDateTime;
                else
                    return DateTime.MinValue;
            } 
        }
        /// <summary>
        /// Loads the full appointment by the next appointment id and wraps it in Appointment. A
        /// missing row leaves _nextappt null, so the next read tries again.
        /// </summary>
        public IRallatoAppointment NextAppt 
        { 
            get 
            {
                if (NextApptID != 0 && _nextappt == null)
                {
                    ValidateConnectionAvailable();
                    v_Appointment appt = _connection.GetEntity<v_Appointment>(NextApptID);

                    if (appt != null)
                    {
                        _nextappt = new Appointment(appt);
                    }
                }

                return _nextappt; 
            }
            
        }

        /// <summary>
        /// Queries only when the primary provider id is nonblank; a null, empty or whitespace id
        /// returns null without touching the database.
        /// </summary>
        public IRallatoProvider PrimaryProvider
        {
            get
            {
                if (_prov1 == null && !string.IsNullOrWhiteSpace(PriProviderID))
                {
                    ValidateConnectionAvailable();
                    v_Provider prov = _connection.GetEntity<v_Provider>(PriProviderID);

                    if (prov != null)
                    {
                        _prov1 = new Provider(prov);
                    }
                }

                return _prov1;
            }
        }

        /// <summary>
        /// Same pattern as PrimaryProvider, keyed by SecProviderID and cached in _prov2.
        /// </summary>
        public IRallatoProvider SecondaryProvider
        {
            get
            {
                if (_prov2 == null && !string.IsNullOrWhiteSpace(SecProviderID))
                {
                    ValidateConnectionAvailable();

                    v_Provider prov = _connection.GetEntity<v_Provider>(SecProviderID);

                    if (prov != null)
                    {
                        _prov2 = new Provider(prov);
                    }
                }

                return _prov2;
            }
        }

        /// <summary>
        /// Returns this patient when GuarID equals PatID or no guarantor row is found. Otherwise it
        /// loads the guarantor record and returns a new Patient around it. For example, GuarID 12
        /// with PatID 40 yields the wrapper for record 12. That Patient creates its own connection
        /// when it first needs one.
        /// </summary>
        public IRallatoPatient Guarantor
        {
            get
            {
                if (_guarantor == null && GuarID != PatID)
                {
                    ValidateConnectionAvailable();
                    v_Patient patient = _connection.GetEntity<v_Patient>(GuarID);

                    if (patient != null)
                    {
                        return new Patient(patient);
                    }
                    else { return this; }
                    
                }

                return this;
            }
        }

        /// <summary>
        /// Calls admin.sp_getpatientnextapptdatetime with the patient GUID and writes the
        /// appointment id and start into the ref arguments. The start is next_appointment_date plus
        /// time_hour hours and time_minute minutes; for example, 9 and 45 add 9:45 to that value.
        /// With several rows the last one wins; with none, both arguments keep the caller's values.
        /// </summary>
        void GetNextApptData(ref DateTime date, ref int apptid)
        {
            string comm = "call admin.sp_getpatientnextapptdatetime(?)";
            
            ValidateConnectionAvailable();
            System.Data.IDbCommand cmd = _connection.CreateCommand();

            // Records whether the connection started closed, so cleanup closes it only in that
            // case and leaves a caller's open connection open.
            System.Data.ConnectionState initialState = cmd.Connection.State;
            if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                cmd.Connection.Open();

            cmd.CommandText = comm;
            AddParameter(cmd, _patient.Patient_guid);

            System.Data.IDataReader reader = null;

            try
            {
                reader = cmd.ExecuteReader();

                using (reader)
                {
                    while (reader.Read())
                    {
                        // Columns are read as text and parsed, so a null or non-numeric apptid,
                        // time_hour or time_minute throws; the finally block still closes the
                        // reader and disposes the command.
                        apptid = Int32.Parse(reader["apptid"].ToString());
                        date = (DateTime)reader["next_appointment_date"];
                        date = date.AddHours(Int32.Parse(reader["time_hour"].ToString()));
                        date = date.AddMinutes(Int32.Parse(reader["time_minute"].ToString()));
                    }
                    
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (initialState == System.Data.ConnectionState.Closed)
                {
                    cmd.Connection.Close();
                }

                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs a fresh query on every read, without caching, for this patient's appointments whose
        /// appointment_date is at or after the current date and time. The two tuples are listed in
        /// the same order as the two ? placeholders.
        /// </summary>
        public List<IRallatoAppointment> FutureAppointments 
        { 
            
            get
            {
                List<IRallatoAppointment> list = new List<IRallatoAppointment>();
                ValidateConnectionAvailable();
                string sql = _connection.GenerateBaseSelectStatementStringForAdhocQuery<v_Appointment>();
                sql += " where appointment_date >= ? and patient_id = ?";

                SPParamTuple[] parms = new SPParamTuple[] {     new SPParamTuple("@appointment_date", System.DateTime.Now), 
                                                                new SPParamTuple("@patient_id", PatID)};

                foreach (v_Appointment appt in _connection.ExecuteSQLQuerySelect<v_Appointment>(sql, parms))
                {
                    list.Add(new Appointment(appt));
                }

                return list;
            }
        }

        /// <summary>
        /// Loads in two steps: the insured record by PriDentalInsuredID, then the plan named by its
        /// Ins_plan_id, wrapped as InsuranceCarrier. An id of 0 returns null without a query. A
        /// missing insured record leaves the field null, so the next read retries.
        /// </summary>
        public IRallatoInsurance PrimaryDentalInsurance 
        { 
            get
            {
                if (PriDentalInsuredID != 0 && _pri_dental_ins == null)
                {
                    ValidateConnectionAvailable();

                    _pri_dental_insured_rec = _connection.GetEntity<v_InsuredRec>(PriDentalInsuredID);

                    if (_pri_dental_insured_rec != null)
                    {
                        v_InsurancePlan carrier = _connection.GetEntity<v_InsurancePlan>(_pri_dental_insured_rec.Ins_plan_id);

                        _pri_dental_ins = new InsuranceCarrier(carrier);
                    }
                }

                return _pri_dental_ins;
            }
        }

        /// <summary>
        /// Same two-step load as PrimaryDentalInsurance, keyed by SecDentalInsuredID.
        /// </summary>
        public IRallatoInsurance SecondaryDentalInsurance 
        { 
            get
            {
                if (SecDentalInsuredID != 0 && _sec_dental_ins == null)
                {
                    ValidateConnectionAvailable();

                    _sec_dental_insured_rec = _connection.GetEntity<v_InsuredRec>(SecDentalInsuredID);

                    if (_sec_dental_insured_rec != null)
                    {
                        v_InsurancePlan carrier = _connection.GetEntity<v_InsurancePlan>(_sec_dental_insured_rec.Ins_plan_id);

                        _sec_dental_ins = new InsuranceCarrier(carrier);
                    }
                }

                return _sec_dental_ins;
            }
        }

        /// <summary>
        /// Same two-step load as PrimaryDentalInsurance, keyed by PriMedicalInsuredID.
        /// </summary>
        public IRallatoInsurance PrimaryMedicalInsurance 
        { 
            get
            {
                if (PriMedicalInsuredID != 0 && _pri_medical_ins == null)
                {
                    ValidateConnectionAvailable();

                    _pri_medical_insured_rec = _connection.GetEntity<v_InsuredRec>(PriMedicalInsuredID);

                    if (_pri_medical_insured_rec != null)
                    {
                        v_InsurancePlan carrier = _connection.GetEntity<v_InsurancePlan>(_pri_medical_insured_rec.Ins_plan_id);

                        _pri_medical_ins = new InsuranceCarrier(carrier);
                    }
                }

                return _pri_medical_ins;
            }
        }

        /// <summary>
        /// Same two-step load as PrimaryDentalInsurance, keyed by SecMedicalInsuredID.
        /// </summary>
        public IRallatoInsurance SecondaryMedicalInsurance 
        { 
            get
            {
                if (SecMedicalInsuredID != 0 && _sec_medical_ins == null)
                {
                    ValidateConnectionAvailable();

                    _sec_medical_insured_rec = _connection.GetEntity<v_InsuredRec>(SecMedicalInsuredID);

                    if (_sec_medical_insured_rec != null)
                    {
                        v_InsurancePlan carrier = _connection.GetEntity<v_InsurancePlan>(_sec_medical_insured_rec.Ins_plan_id);

                        _sec_medical_ins = new InsuranceCarrier(carrier);
                    }
                }

                return _sec_medical_ins;
            }   
        }
        /// <summary>
        /// Loads and caches the employer when EmployerID is nonzero; an id of 0 or a missing row
        /// returns null.
        /// </summary>
        public IRallatoEmployer EmployedBy
        {
            get
            {
                if (EmployerID != 0 && _employer == null)
                {
                    ValidateConnectionAvailable();

                    v_Employer emp = _connection.GetEntity<v_Employer>(EmployerID);

                    if (emp != null)
                    {
                        _employer = new Employer(emp);
                    }
                }

                return _employer;
            }
        }

        #endregion

        /// <summary>
        /// Related-record properties keep whatever they cached from an earlier record, so load
        /// before reading them.
        /// </summary>
        public void LoadByID(int ID)
        {
            _patient = new v_Patient(ID);
        }

        public void LoadByGuid(string GUID)
        {
            _patient = new v_Patient(GUID);
        }

        /// <summary>
        /// Wraps an already loaded record; a null here makes later property reads throw.
        /// </summary>
        public Patient(v_Patient rec)
        {
            _patient = rec;
        }

        /// <summary>
        /// Builds last name, comma, first name, then adds the middle initial after a space when MI
        /// is not null; for example, Last, First and M give "Last, First M".
        /// </summary>
        public string FormatName_LFM
        {
            get
            {
                string formattedName = string.Format("{0}, {1}", LastName, FirstName);

                if (MI != null) { formattedName = string.Format("{0} {1}", formattedName, MI); }

                return formattedName;
            }
        }

        /// <summary>
        /// Puts the preferred name in parentheses after the LFM form, for example "Last, First M
        /// (Pref)".
        /// </summary>
        public string FormatName_LFMP
        {
            get
            {
                // A null or empty PreferredName returns the plain formatted name.
                if (!string.IsNullOrEmpty(PreferredName))
                {
                    return string.Format("{0} ({1})", FormatName_LFM, PreferredName);
                }
                else
                {
                    return FormatName_LFM;
                }
            }
        }

        /// <summary>
        /// Appends text to the patient note through admin.sp_appendpatientnote, first cutting it to
        /// 3999 characters, so a 5000-character text loses its last 1001. If the append throws, the
        /// error goes to the console and the first command is cleaned up. Then
        /// admin.sp_addpatientnote runs on a fresh command. Returns true on success; a failure of
        /// that second call propagates. text must not be null.
        /// </summary>
        public bool AppendPatientNote(string text)
        {
            bool worked = false;

            if (text.Length > 3999)
            {
                text = text.Substring(0, 3999);
            }


            string comm = "call admin.sp_appendpatientnote(?, ?)";

            ValidateConnectionAvailable();
            System.Data.IDbCommand cmd = _connection.CreateCommand();
            

            System.Data.ConnectionState initialState = cmd.Connection.State;
            if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                cmd.Connection.Open();

            cmd.CommandText = comm;
            AddParameter(cmd, GUID);
            AddParameter(cmd, text);

            System.Data.IDataReader reader = null;
            try
            {
                using (reader = cmd.ExecuteReader())
                {
                    worked = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[W]Caught exception in AppendPatientNote :" + ex.Message);
                // failed append fall back to a create

                if (reader != null)
                {
                    reader.Close();
                }

                // The first command's connection is closed here if this method opened it, before a
                // new command is built.
                if (initialState == System.Data.ConnectionState.Closed)
                {
                    cmd.Connection.Close();
                }

                cmd.Dispose();

                cmd = _connection.CreateCommand();
                // initialState is taken again from the new command, so the finally block closes
                // based on this command's starting state.
                initialState = cmd.Connection.State;
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();

                try
                {
                    comm = "call admin.sp_addpatientnote(?, ?)";
                    cmd.CommandText = comm;
                    AddParameter(cmd, GUID);
                    // Only this path strips leading and trailing carriage returns and line feeds;
                    // the append path sends the text unchanged apart from truncation.
                    AddParameter(cmd, text.Trim(new char[] { '\r', '\n' }));
                    using (reader = cmd.ExecuteReader())
                    {
                        worked = true;
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (initialState == System.Data.ConnectionState.Closed)
                {
                    cmd.Connection.Close();
                }
            }
            
            return worked;

        }

        /// <summary>
        /// Calls admin.sp_addpatientofficejournal with seven positional arguments: GUID, type as
        /// its integer, provider id, contact date, contact time, description and note text. Null
        /// strings go out as empty strings. Returns true once the procedure executes; exceptions
        /// propagate after cleanup.
        /// </summary>
        public bool AddOfficeJournalEntry(Rallato.Common.Contacts.EOfficeJournalTypes type, string providerId, System.DateTime contactDate, string contactDescription, string noteText)
        {
            int intType = (int)type;
            bool worked = false;
           
            ValidateConnectionAvailable();

            System.Data.IDbCommand cmd = _connection.CreateCommand();
            System.Data.ConnectionState initialState = cmd.Connection.State;
            
            if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                cmd.Connection.Open();

            cmd.CommandText = "call admin.sp_addpatientofficejournal(?, ?, ?, ?, ?, ?, ?)";
            AddParameter(cmd, GUID);
            AddParameter(cmd, intType);
            AddParameter(cmd, providerId);
            // Date and time go as separate strings: the short date follows the current culture,
            // and the time is 24-hour HH:mm:ss, so 2:05:09 PM becomes 14:05:09.
            AddParameter(cmd, contactDate.ToShortDateString());
            AddParameter(cmd, contactDate.ToString("HH:mm:ss"));
            AddParameter(cmd, contactDescription);
            AddParameter(cmd, noteText);

            System.Data.IDataReader reader = null;
            try
            {
                using (reader = cmd.ExecuteReader())
                {
                    worked = true;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (initialState == System.Data.ConnectionState.Closed)
                {
                    cmd.Connection.Close();
                }

                cmd.Dispose();
            }

            return worked;
        }

        /// <summary>
        /// Calls admin.sp_createpatient with first name, last name, provider and linktoid in that
        /// order. It then loads the new patient by the first column of the first result row.
        /// Returns null when no row comes back. Errors are logged to the console and rethrown.
        /// </summary>
        public IRallatoPatient CreateNewPatient(string fname, string lname, string provider, int linktoid)
        {
            Patient newPatient = null;

            ValidateConnectionAvailable();
            System.Data.IDbCommand cmd = _connection.CreateCommand();

            System.Data.ConnectionState initialState = cmd.Connection.State;
            if (initialState == System.Data.ConnectionState.Closed)
                cmd.Connection.Open();

            cmd.CommandText = "Call admin.sp_createpatient(?, ?, ?, ?)";

            // These values are set directly instead of through AddParameter, so null names or
            // provider are not replaced with empty strings.
            System.Data.IDataParameter param1 = cmd.CreateParameter();
            System.Data.IDataParameter param2 = cmd.CreateParameter();
            System.Data.IDataParameter param3 = cmd.CreateParameter();
            System.Data.IDataParameter param4 = cmd.CreateParameter();

            param1.Value = fname;
            param2.Value = lname;
            param3.Value = provider;
            param4.Value = linktoid;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            System.Data.IDataReader reader = null;

            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // Get the new Patient
                    newPatient = _connection.GetEntity<Patient>(reader[0]);
                }
                
            }
            catch (Exception e)
            {
                Console.WriteLine("Error creating patient: " + e.Message);
                throw e;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
            
            if (initialState == System.Data.ConnectionState.Closed)
            {
                cmd.Connection.Close();
            }

            cmd.Dispose();

            return newPatient;
       }

        /// <summary>
        /// Same flow as CreateNewPatient, but admin.sp_createpatientfromappt builds the patient
        /// from the appointment id and linktoid.
        /// </summary>
        public IRallatoPatient CreateNewPatientFromAppt(int apptid, int linktoid)
        {
            Patient newPatient = null;

            ValidateConnectionAvailable();
            System.Data.IDbCommand cmd = _connection.CreateCommand();

            System.Data.ConnectionState initialState = cmd.Connection.State;
            if (initialState == System.Data.ConnectionState.Closed)
                cmd.Connection.Open();

            cmd.CommandText = "Call admin.sp_createpatientfromappt(?, ?)";

            System.Data.IDataParameter param1 = cmd.CreateParameter();
            System.Data.IDataParameter param2 = cmd.CreateParameter();
            

            param1.Value = apptid;
            param2.Value = linktoid;
           
            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);

            System.Data.IDataReader reader = null;

            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // Get the new Patient
                    newPatient = _connection.GetEntity<Patient>(reader[0]);
                }

            }
            catch (Exception e)
            {
                Console.WriteLine("Error creating patient from appt: " + e.Message);
                throw e;
            }
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
            }

            if (initialState == System.Data.ConnectionState.Closed)
            {
                cmd.Connection.Close();
            }

            cmd.Dispose();

            return newPatient;
        }

    }
}
