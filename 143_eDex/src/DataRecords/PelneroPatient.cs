/*
 * Adapts a patient record into a contact-list entry and adds patient lookups for notes, next
 * appointment, family members, primary and secondary insurance, employer and picture.
 * PopulatePatient copies the record's fields and keeps the record in _patient; GetNotes, ApptID,
 * GetApptDate and AppendPatientNote read that record, so they need a populated instance. The
 * appointment calls depend on order. ApptID fills NextAppointmentID from the record, and until
 * that value is non-zero GetApptDate returns an empty date with 0 and ConfirmAppt writes nothing.
 * The insurance and employer getters use ids copied during population to load separate carrier or
 * employer entries.
 */
using ValtaNix.Common.Interfaces;
using Rallato.Common.eDexEntities;
using Rallato.Common.Patient;
using Rallato.POAssist.eDexEntities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using eDex.Common;

namespace eDex.DataRecords
{
    public class PelneroPatient : IRoloListDisplayable
    {
        public string Name
        {
            get;
            set;
        }



        public List<IPhoneDisplayable> PhoneNumbers
        {
            get;
            set;
        }



        public IAddressDisplayable Address
        {
            get;
            set;
        }



        public IContactCategoryDisplayable CType
        {
            get;
            set;
        }



        public object DBID
        {
            get;
            set;

        }



        public int PatID
        {
            get;
            set;

        }



        public int GuarID
        {
            get;
            set;

        }



        public EPatientStatus Status
        {
            get;
            set;
        }
        #region Search Members
        public string SearchNameString
        {
            get;
            set;
        }
        #endregion



        public int NextAppointmentID
        {
            get;
            set;



        }



        public string Email
        {
            get;
            set;
        }



        /// <summary>
        /// These are insured ids, not carrier ids. PrimInsurance and SecInsurance first look up the
        /// plan id for them in admin.Insured, then load that carrier.
        /// </summary>
        private int PrimInsuredID
        {
            get;
            set;
        }



        private int SecInsuredID
        {
            get;
            set;
        }



        public int FamilyID
        {
            get;
            set;
        }



        public int EmpID
        {
            get;
            set;
        }

        public string SSN
        {
            // Null or empty input gives an empty string. Otherwise the stored value goes through
            // MaskSSN with MaskCompletely, so callers read the masked form while the raw value
            // stays in _ssn.
            get { return (_ssn == null || _ssn == string.Empty) ? string.Empty : PatientEnumExtensionHelper.MaskSSN(EShowSSN.MaskCompletely, _ssn); }
            set { _ssn = value; }
        }

        public string BirthDate
        {
            get;
            set;
        }

        public string DriversLicense
        {
            get;
            set;
        }

        public bool HasValidEmployer
        {
            get { return (EmpID != 0); }
        }

        public bool HasPrimaryDentalIns
        {
            get { return (PrimInsuredID != 0); }
        }



        public bool HasSecondaryDentalIns
        {
            get { return (SecInsuredID != 0); }
        }



        /// <summary>
        /// Both notes read as empty strings until GetNotes fills them.
        /// </summary>
        private string _GuarNote = string.Empty;
        public string GuarNote
        {
            get { return _GuarNote; }
            set { _GuarNote = value; }
        }



        private string _PatNote = string.Empty;
        public string PatNote
        {
            get { return _PatNote; }
            set { _PatNote = value; }
        }


        private string _ssn = null;
        private IRallatoPatient _patient = null;


        public PelneroPatient()
        {
        }

        public PelneroPatient(IRallatoPatient pat)
        {
            PopulatePatient(pat);
        }

        internal void PopulatePatient(IRallatoPatient pat)
        {
            this._patient = pat;
            // Name uses the record's own formatting. DBID holds the GUID, while PatID and GuarID
            // keep the numeric ids used for the picture, notes and family queries.
            Name = pat.FormatName_LFMP;
            Address = new AddressData(pat.Address_Line1, pat.Address_Line2, pat.City, pat.State, pat.Zipcode);
            DBID = pat.GUID;
            PatID = pat.PatID;
            Email = pat.Email;
            GuarID = pat.GuarID;
            // The value is narrowed to a byte before the enum cast, so only its low 8 bits
            // survive, e.g. 258 becomes 2.
            Status = (EPatientStatus)(byte)pat.Status;
            // A birth date equal to DateTime.MinValue counts as missing and leaves BirthDate null
            // instead of showing that date.
            if (pat.BirthDate != DateTime.MinValue)
                BirthDate = pat.BirthDate.ToShortDateString();
            DriversLicense = pat.DriversLicense;
            SSN = pat.SSN;
            EmpID = pat.EmployerID;
            PrimInsuredID = pat.PriDentalInsuredID;
            SecInsuredID = pat.SecDentalInsuredID;

            PhoneNumbers = new List<IPhoneDisplayable>();
            if (string.IsNullOrWhiteSpace(pat.HomePhone) == false)
                PhoneNumbers.Add(new PhoneData(PhoneType.Home, pat.HomePhone));
            if (string.IsNullOrWhiteSpace(pat.WorkPhone) == false)
            {
                // Only the work phone carries an extension, which is appended as " x" plus the
                // extension.
                PhoneData PhNumber = new PhoneData(PhoneType.Work, pat.WorkPhone);
                if (string.IsNullOrWhiteSpace(pat.WorkExt) == false)
                    PhNumber.Number += " x" + pat.WorkExt;
                PhoneNumbers.Add(PhNumber);
            }
            if (string.IsNullOrWhiteSpace(pat.MobilePhone) == false)
                PhoneNumbers.Add(new PhoneData(PhoneType.Mobile, pat.MobilePhone));

            //other is a fax number, so it will never be a misc phone nbr
            if (string.IsNullOrWhiteSpace(pat.OtherPhone) == false)
                PhoneNumbers.Add(new PhoneData(PhoneType.Fax, pat.OtherPhone));
            // Each phone's digits come first, each followed by a space. Then come the first name,
            // the display name, the address search string and the email, and the whole string is
            // upper-cased.
            SearchNameString = string.Empty;
            foreach (IPhoneDisplayable pd in PhoneNumbers)
            {
                SearchNameString = SearchNameString + pd.digits() + " ";
            }
            SearchNameString = string.Format("{0} {1} {2} {3} {4}", SearchNameString, pat.FirstName, Name, Address.MakeSearchString(), pat.Email);
            SearchNameString = SearchNameString.ToUpper();
        }

        /// <summary>
        /// Requires a populated _patient. The guarantor's account note comes from a separate query
        /// keyed by GuarID.
        /// </summary>
        public void GetNotes()
        {
            PatNote = _patient.Note;
            GuarNote = GetAccountNotes();
        }

        /// <summary>
        /// The dictionary is pre-keyed with notetext and passed by ref to ExecuteSingleResultQuery.
        /// On true its value is returned as text; otherwise the method returns an empty string. The
        /// note type in the query is a fixed constant, and only GuarID varies.
        /// </summary>
        public string GetAccountNotes()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["notetext"] = null;
            string sqlquery = "select * from admin.fullnotes where notetype = 16 and noteid = " + GuarID.ToString();
            if (PelneroConnection.ExecuteSingleResultQuery(sqlquery, ref dict))
                return dict["notetext"].ToString();
            else
                return string.Empty;
        }

        public bool Load(string GUID)
        {
            try
            {
                PelneroConnection.LoadPelneroDataObj(this, GUID);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred loading patient with GUID: " + GUID + "\r\n" + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the id from the record only while NextAppointmentID is 0, so the first non-zero
        /// value is cached. A failure is logged, and the current value, possibly "0", is still
        /// returned as text.
        /// </summary>
        public string ApptID()
        {
            try
            {
                if (NextAppointmentID == 0)
                    NextAppointmentID = _patient.NextApptID;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error encountered getting patient(" + Name + ") next appt: " + ex.Message);
            }

            return NextAppointmentID.ToString();
        }

        /// <summary>
        /// With no appointment id the result is an empty date and status 0. Otherwise the date and
        /// time come from the record, and the status code comes from a separate connection query.
        /// </summary>
        public Tuple<string, int> GetApptDate()
        {
            string appointmentDate = string.Empty;
            int appointmentStatusCode = 0; // for unconfirmed appointments.
            if (NextAppointmentID != 0)
            {
                appointmentDate = string.Join(" ", _patient.NextApptDate.ToShortDateString(), _patient.NextApptDate.ToShortTimeString());
                appointmentStatusCode = PelneroConnection.GetAppointmentStatusCode(NextAppointmentID);
            }
            return new Tuple<string, int>(appointmentDate, appointmentStatusCode);
        }

        /// <summary>
        /// Returns true without writing anything when there is no appointment id. Only an exception
        /// from the write makes it return false.
        /// </summary>
        public bool ConfirmAppt(int statusCode = 2)
        {
            bool Success = true;
            try
            {
                if (NextAppointmentID != 0)
                {
                    PelneroConnection.ConfirmAppointment(NextAppointmentID, statusCode);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to write appointment status : " + ex.Message);
                Success = false;
            }
            return Success;
        }
        public bool AppendPatientNote(string addNote)
        {
            // Notes longer than 3999 characters are cut to their first 3999, e.g. a 4500-character
            // note loses its last 501 characters.
            if (addNote.Length > 3999)
                addNote = addNote.Substring(0, 3999);
            bool Success = true;
            try
            {
                // After a successful append, the object is reloaded by the record's GUID and the
                // notes are read again. Exceptions from that reload also land in the catch below
                // and turn the result false.
                if (_patient.AppendPatientNote(addNote) == true)
                {
                    PelneroConnection.LoadPelneroDataObj(this, _patient.GUID);
                    GetNotes();
                }
                else
                {
                    Console.WriteLine("An error occured writing patient note: No Exception");
                    Success = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occured writing patient note: " + ex.Message);
                Success = false;
            }
            return Success;
        }

        public List<IRoloListDisplayable> FamilyMembers()
        {
            // The connection query receives GuarID and PatID. This patient is then inserted at
            // index 0, so it always heads the returned list.
            List<IRoloListDisplayable> list = PelneroConnection.GetFamilyMembersOfGuar(GuarID, PatID);
            list.Insert(0, this);
            return list;
        }

        /// <summary>
        /// Works in two steps: the insured id gives a plan id from admin.Insured, and a positive
        /// plan id is loaded as a carrier. Null is returned when there is no primary insured, when
        /// the query reports false, or when the plan id is 0 or less. The plan id column must hold
        /// a boxed int for the cast to succeed.
        /// </summary>
        public PelneroInsCarrier PrimInsurance()
        {
            if (HasPrimaryDentalIns)
            {
                int InsCarrierId = 0;

                PelneroInsCarrier ins = new PelneroInsCarrier();
                string strQuery = GenerateSelectInsuredString(1);
                string column = "InsPlanId";
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict[column] = null;
                if (PelneroConnection.ExecuteSingleResultQuery(strQuery, ref dict) == true)
                    InsCarrierId = (int)dict[column];
                if (InsCarrierId > 0)
                {
                    ins.Load(InsCarrierId);
                    return ins;
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup as PrimInsurance, but with selector 2, so the secondary insured id is used.
        /// </summary>
        public PelneroInsCarrier SecInsurance()
        {
            if (HasSecondaryDentalIns)
            {
                int InsCarrierId = 0;

                PelneroInsCarrier ins = new PelneroInsCarrier();
                string strQuery = GenerateSelectInsuredString(2);
                string column = "InsPlanId";
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict[column] = null;
                if (PelneroConnection.ExecuteSingleResultQuery(strQuery, ref dict) == true)
                    InsCarrierId = (int)dict[column];
                if (InsCarrierId > 0)
                {
                    ins.Load(InsCarrierId);
                    return ins;
                }
            }
            return null;
        }

        /// <summary>
        /// Selector 1 appends PrimInsuredID and selector 2 appends SecInsuredID. Any other value
        /// leaves the statement ending at "= " with no id.
        /// </summary>
        private string GenerateSelectInsuredString(int type)
        {
            string strSelect = "select InsPlanID from admin.Insured where InsuredId = ";
            switch (type)
            {
                case 1:
                    strSelect += PrimInsuredID.ToString();
                    break;
                case 2:
                    strSelect += SecInsuredID.ToString();
                    break;
            }
            return strSelect;
        }

        /// <summary>
        /// Unlike the carrier's Employer, this returns null when EmpID is 0. A negative id still
        /// passes HasValidEmployer and is loaded, and a failed Load still returns the instance.
        /// </summary>
        public PelneroEmployer Employer()
        {
            if (HasValidEmployer)
            {
                PelneroEmployer dtEmp = new PelneroEmployer();
                dtEmp.Load(EmpID);
                return dtEmp;
            }

            return null;
        }

        /// <summary>
        /// Passes the numeric PatID, not the GUID held in DBID, along with the requested size.
        /// </summary>
        public Image GetPatientPicture(int width, int height)
        {
            return HelperFunction.GetPatientImage(PatID, width, height);
        }
    }
}
