/*
 * Holds one patient's web-submitted details and writes them out as a single WebupdateRecord. The
 * caller passes DataRows to the FillName, FillAddress, FillEmployer, FillPhone, FillInsurance and
 * FillMisc methods, and each one rebuilds its own struct field. Save then copies every struct into
 * the record, calls Insert and logs the save. Each method catches its own exceptions, stores the
 * message in m_ErrorString and returns false, so callers check the bool and read ErrorString.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Rallato.Persist;


namespace Rallato.BridaTo.BraroTix.WebDataClasses
{
	public class ImportedPatient
	{
        #region Declarations

        public struct Name
        {
            public string LastName;
            public string FirstName;
            public string MI;
            public string PrefName;
            public string Title;
        };

        public struct Address
        {
            public string Street;
            public string Street2;
            public string City;
            public string State;
            public string Zip;
        };

        public struct Employer
        {
            public string EmpName;
            public string EmpPhone;
        };

        public struct Insurance
        {
            public string PInsSub;
            public string PInsPlan;
            public string SInsSub;
            public string SInsPlan;
            public string PMedInsSub;
            public string PMedInsPlan;
            public string SMedInsSub;
            public string SMedInsPlan;
        };

        public struct Phone
        {
            public string Home;
            public string WkPhone;
            public string WkExt;
            public string Fax;
            public string Pager;
            public string OtherPhone;
        };

        public struct Misc
        {
            public string Email;
            public int PatId;
            public string Note;
            public DateTime SubmitDate;
        };

        /// <summary>
        /// Until its Fill method runs, each struct holds default values: null strings, PatId 0 and
        /// SubmitDate DateTime.MinValue. Save reads these fields without checking which Fill calls
        /// succeeded, so an unfilled or partly filled struct is written as it stands.
        /// </summary>
        private Name m_Name;
        private Address m_Address;
        private Employer m_Employer;
        private Insurance m_Insurance;
        private Phone m_Phone;
        private Misc m_Misc;

        /// <summary>
        /// This is only assigned inside catch blocks and is never reset on success, so it keeps the
        /// message of the most recent failure from any method.
        /// </summary>
        private string m_ErrorString = string.Empty;

        #region Properties

        public string ErrorString
        {
            get { return m_ErrorString; }
        }

        /// <summary>
        /// Because these are structs, each property returns a copy, and changing a field on the
        /// returned value does not change this object.
        /// </summary>
        public Name ImportedPatientName
        {
            get { return m_Name; }
        }

        public Address ImportedPatientAddress
        {
            get { return m_Address; }
        }

        public Employer ImportedPatientEmployer
        {
            get { return m_Employer; }
        }

        public Insurance ImportedPatientInsurance
        {
            get { return m_Insurance; }
        }

        public Phone ImportedPatientPhone
        {
            get { return m_Phone; }
        }

        public Misc ImportedPatientMisc
        {
            get { return m_Misc; }
        }

        #endregion
        #endregion	// Declarations
        #region Populate Data

        /// <summary>
        /// Each direct (string) cast throws InvalidCastException when the cell is DBNull, and the
        /// indexer throws ArgumentException when a column is missing. Either one ends the method
        /// with false. Any fields assigned before the failure stay in the new struct.
        /// </summary>
        public bool FillName(DataRow a_NameTable)
        {
            try
            {
                m_Name = new Name();
                m_Name.FirstName = (string)a_NameTable["first"];
                m_Name.LastName = (string)a_NameTable["last"];
                m_Name.MI = (string)a_NameTable["middle_initial"];
                m_Name.PrefName = (string)a_NameTable["preferred"];
                m_Name.Title = (string)a_NameTable["title"];
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        public bool FillAddress(DataRow a_AddressTable)
        {
            try
            {
                m_Address = new Address();
                m_Address.Street = (string)a_AddressTable["street1"];
                // With "as string", a DBNull street2 becomes null instead of throwing. A
                // non-string value also becomes null, so this is the only optional column here.
                m_Address.Street2 = a_AddressTable["street2"] as string;
                m_Address.City = (string)a_AddressTable["city"];
                m_Address.State = (string)a_AddressTable["state_code"];
                m_Address.Zip = (string)a_AddressTable["zip"];
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both employer columns must hold non-null strings, or the method returns false.
        /// </summary>
        public bool FillEmployer(DataRow a_EmployerTable)
        {
            try
            {
                m_Employer = new Employer();
                m_Employer.EmpName = (string)a_EmployerTable["employer_name"];
                m_Employer.EmpPhone = (string)a_EmployerTable["employer_phone"];
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        public bool FillPhone(DataRow a_PhoneTable)
        {
            try
            {
                m_Phone = new Phone();
                m_Phone.Home = (string)a_PhoneTable["home"];
                m_Phone.WkPhone = (string)a_PhoneTable["work"];
                // The extension, fax, pager and other numbers are optional in the same way as
                // street2. Home and work use hard casts and must be present.
                m_Phone.WkExt = a_PhoneTable["work_ext"] as string;
                m_Phone.Fax = a_PhoneTable["fax"] as string;
                m_Phone.Pager = a_PhoneTable["pager"] as string;
                m_Phone.OtherPhone = a_PhoneTable["other"] as string;
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// All eight plan and subscriber columns are cast directly. A row where, for example, the
        /// secondary medical plan is DBNull makes the method return false.
        /// </summary>
        public bool FillInsurance(DataRow a_InsuranceTable)
        {
            try
            {
                m_Insurance = new Insurance();
                m_Insurance.PInsPlan = (string)a_InsuranceTable["primary_dental_name"];
                m_Insurance.PInsSub = (string)a_InsuranceTable["primary_dental_subscriber"];
                m_Insurance.SInsPlan = (string)a_InsuranceTable["secondary_dental_name"];
                m_Insurance.SInsSub = (string)a_InsuranceTable["secondary_dental_subscriber"];
                m_Insurance.PMedInsPlan = (string)a_InsuranceTable["primary_medical_name"];
                m_Insurance.PMedInsSub = (string)a_InsuranceTable["primary_medical_subscriber"];
                m_Insurance.SMedInsPlan = (string)a_InsuranceTable["secondary_medical_name"];
                m_Insurance.SMedInsSub = (string)a_InsuranceTable["secondary_medical_subscriber"];
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }
            return true;
        }

        public bool FillMisc(DataRow a_MiscTable)
        {
            try
            {
                m_Misc = new Misc();
                m_Misc.Email = (string)a_MiscTable["email"];
                // Calling ToString first lets this accept a numeric or a text column. For example,
                // int 42 becomes "42" and then 42. DBNull becomes an empty string, which
                // Convert.ToInt32 rejects with FormatException.
                m_Misc.PatId = Convert.ToInt32(a_MiscTable["patient_id"].ToString());
                m_Misc.Note = (string)a_MiscTable["note"];
                // The date text is parsed using the current culture's formats. An empty or
                // unrecognised value throws, and the method returns false.
                m_Misc.SubmitDate = Convert.ToDateTime(a_MiscTable["submit_date"].ToString());
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Persists whatever the six structs currently hold. It returns false, with the message
        /// kept, if building the record, Insert or logging throws.
        /// </summary>
        public bool Save()
        {
            try
            {

                WebupdateRecord record = new WebupdateRecord();
                record.PatientId = m_Misc.PatId;
                record.Submitted = m_Misc.SubmitDate;
                record.LastName = m_Name.LastName;
                record.FirstName = m_Name.FirstName;
                record.MiddleName = m_Name.MI;
                record.PreferredName = m_Name.PrefName;
                record.Title = m_Name.Title;
                record.Street1 = m_Address.Street;
                record.Street2 = m_Address.Street2;
                record.City = m_Address.City;
                record.State = m_Address.State;
                record.Zipcode = m_Address.Zip;
                record.EmailAddress = m_Misc.Email;
                // The home number fills the record's main Phone field.
                record.Phone = m_Phone.Home;
                record.WorkPhone = m_Phone.WkPhone;
                record.WorkExt = m_Phone.WkExt;
                record.Fax = m_Phone.Fax;
                record.Pager = m_Phone.Pager;
                record.OtherPhone = m_Phone.OtherPhone;
                record.EmployerName = m_Employer.EmpName;
                record.EmployerPhone = m_Employer.EmpPhone;
                // In this struct, "Sub" fields hold subscribers and "Plan" fields hold the carrier
                // names read from the *_name columns.
                record.PrimInssubscriber = m_Insurance.PInsSub;
                record.PrimInscarrier = m_Insurance.PInsPlan;
                record.SecInssubscriber = m_Insurance.SInsSub;
                record.SecInscarrier = m_Insurance.SInsPlan;
                record.PrimMedinssubscriber = m_Insurance.PMedInsSub;
                record.PrimMedinscarrier = m_Insurance.PMedInsPlan;
                record.SecMedinssubscriber = m_Insurance.SMedInsSub;
                record.SecMedinscarrier = m_Insurance.SMedInsPlan;
                record.NoteText = m_Misc.Note;

                // The log entry is written only after Insert returns, so a failed insert is not
                // logged as a save.
                record.Insert();
                WebSyncLogging.LogWebSync("Saving imported patient data", false);
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        #endregion	// Populate Data
    }	// end of class ImportedPatient
}
