using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Rallato.Common.Patient;
using Rallato.Common.Referral;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Referral;
using Rallato.PORep.ViewBasedClasses;

namespace Rallato.POAssist
{
    /// <summary>
    /// The rest of a patient's record as the Quick Labels merge fields read it: the details of
    /// admin.v_patient (preferred name, chart number, visits, providers, insured links, employer),
    /// the family position, other id and fee schedule of admin.patient, and the patient's referrals
    /// (admin.refacts with their admin.referral rows). Each part is read once, on first use after
    /// the patient was selected.
    /// </summary>
    public partial class Patient
    {
        private v_Patient _details;
        private bool _moreLoaded;
        private string _otherId = string.Empty;
        private short _feeSchedule;
        private short _familyPosition;
        private int _claimInfId;
        private List<ReferralActsRecord> _referrals;

        /// <summary>Makes this patient the one with the given id (an id that no row holds gives an invalid patient).</summary>
        public void Select(int patientId)
        {
            Patient selected = new Patient(patientId);
            PatientId = selected.PatientId;
            PatientIdentifier = selected.PatientIdentifier;
            FirstName = selected.FirstName;
            LastName = selected.LastName;
            MiddleName = selected.MiddleName;
            ActualSSN = selected.ActualSSN;
            PrimaryProviderId = selected.PrimaryProviderId;
            Address = selected.Address;
            BirthDate = selected.BirthDate;
            Email_Address = selected.Email_Address;
            HomePhone = selected.HomePhone;
            MobilePhone = selected.MobilePhone;
            WorkPhone = selected.WorkPhone;
            OtherPhone = selected.OtherPhone;
            _familyLoaded = false;
            _details = null;
            _moreLoaded = false;
            _referrals = null;
            _progress.PatientId = PatientId;
            OnInfoChanged(EInfoChangedReason.changePatient);
        }

        private v_Patient Details
        {
            get { return _details ?? (_details = PatientId == 0 ? new v_Patient() : new v_Patient(PatientId)); }
        }

        /// <summary>"Last, First M. (Preferred)", followed by "(Privacy)" when the patient asked for privacy.</summary>
        public string Name_LFMP_PRIVACY
        {
            get
            {
                string name = Name_LFM.TrimEnd();
                if (!string.IsNullOrEmpty(PreferredName))
                    name += " (" + PreferredName + ")";
                if (Details.Privacy_flags != EPrivacyFlag.NoPrivacyRequest)
                    name += " (Privacy)";
                return name;
            }
        }

        public string PreferredName { get => Text(Details.Preferred_name); set => Details.Preferred_name = value; }

        public string Salutation => Text(Details.Salutation);

        public string Title { get => Text(Details.Title); set => Details.Title = value; }

        public string ChartNum => Text(Details.Chart_num);

        public string SSN => Text(Details.Social_sec_num);

        public string WorkExt { get => Text(Details.Work_ext); set => Details.Work_ext = value; }

        public string Fax { get => Text(Details.Fax); set => Details.Fax = value; }

        public string DriversLicense => Text(Details.Driverslicense);

        public ESex Gender => Details.Gender;

        public string PatientStatusString => Details.Status.StringValue();

        /// <summary>DateTime.MinValue when the patient has no visit yet.</summary>
        public DateTime FirstVisit => Details.First_visit_date;

        public DateTime LastVisit => Details.Last_visit_date;

        public Provider PrimaryProvider => new Provider(Details.Pri_provider_id);

        public Provider SecondaryProvider => new Provider(Details.Sec_provider_id);

        public bool HasPrimaryDentalIns => Details.Primdentalinsuredid != 0;

        public bool HasSecondaryDentalIns => Details.Secdentalinsuredid != 0;

        public InsurancePlan PrimaryDentalInsurance => new InsurancePlan(Details.Primdentalinsuredid);

        public InsurancePlan SecondaryDentalInsurance => new InsurancePlan(Details.Secdentalinsuredid);

        public InsurancePlan PrimaryMedicalInsurance => new InsurancePlan(Details.Primmedicalinsuredid);

        public InsurancePlan SecondaryMedicalInsurance => new InsurancePlan(Details.Secmedicalinsuredid);

        /// <summary>The patient's employer (not valid when none is linked).</summary>
        public Employer PatientEmployer { get => _pendingEmployer ?? new Employer(Details.Employer_id); set => _pendingEmployer = value; }

        public string OtherID
        {
            get { LoadMore(); return _otherId; }
        }

        /// <summary>The patient's own fee schedule; 0 when the provider's applies.</summary>
        public short FeeSchedule
        {
            get { LoadMore(); return _feeSchedule; }
        }

        /// <summary>The patient's claim information (admin.claiminfo) that a new claim of the patient takes; 0 for none.</summary>
        public int ClaimInfId
        {
            get { LoadMore(); return _claimInfId; }
        }

        /// <summary>The family position: 1 single, 2 married, 3 child, 4 other.</summary>
        public string FamilyPositionString
        {
            get
            {
                LoadMore();
                switch (_familyPosition)
                {
                    case 1: return "Single";
                    case 2: return "Married";
                    case 3: return "Child";
                    case 4: return "Other";
                    default: return string.Empty;
                }
            }
        }

        public List<ReferralActsRecord> ByPatientReferrals => Referrals.Where(r => r.Type == EProviderReferralType.By && r.ByType == EReferralType.ByPatient).ToList();

        public List<ReferralActsRecord> ByOtherReferrals => Referrals.Where(r => r.Type == EProviderReferralType.By && r.ByType == EReferralType.ByOther).ToList();

        public List<ReferralActsRecord> ToDoctorReferrals => Referrals.Where(r => r.Type == EProviderReferralType.To).ToList();

        /// <summary>The latest referral to the practice, of either kind; null when there is none.</summary>
        public ReferralEntity ByReferralMostRecent => MostRecent(Referrals.Where(r => r.Type == EProviderReferralType.By), id => new ReferralEntity(id));

        public ReferralEntity ByReferralPatientMostRecent => MostRecent(ByPatientReferrals, id => new ReferralEntity(id));

        public ReferredByOtherEntity ByReferralDrOtherMostRecent => MostRecent(ByOtherReferrals, id => new ReferredByOtherEntity(id));

        public ReferredToEntity ToReferralMostRecent => MostRecent(ToDoctorReferrals, id => new ReferredToEntity(id));

        private List<ReferralActsRecord> Referrals
        {
            get
            {
                if (_referrals == null)
                {
                    using (Connection connection = Manager.GetNewConnection())
                    {
                        _referrals = PatientId == 0 ? new List<ReferralActsRecord>() : ReferralActsRecord.LoadAllReferralForPatient(connection, PatientId).ToList();
                    }
                }
                return _referrals;
            }
        }

        private static T MostRecent<T>(IEnumerable<ReferralActsRecord> acts, Func<int, T> entity) where T : class
        {
            ReferralActsRecord latest = acts.OrderByDescending(r => r.Date).FirstOrDefault();
            return latest == null ? null : entity(latest.ReferralId);
        }

        private static string Text(string value)
        {
            return value == null ? string.Empty : value.Trim();
        }

        private void LoadMore()
        {
            if (_moreLoaded || PatientId == 0)
                return;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT otherid, feesched, fampos, claiminfid FROM admin.patient WHERE patid = ?";
                    IDbDataParameter id = command.CreateParameter();
                    id.ParameterName = "@patid";
                    id.Value = PatientId;
                    command.Parameters.Add(id);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            _otherId = reader.IsDBNull(0) ? string.Empty : Convert.ToString(reader.GetValue(0)).Trim();
                            _feeSchedule = reader.IsDBNull(1) ? (short)0 : Convert.ToInt16(reader.GetValue(1));
                            _familyPosition = reader.IsDBNull(2) ? (short)0 : Convert.ToInt16(reader.GetValue(2));
                            _claimInfId = reader.IsDBNull(3) ? 0 : Convert.ToInt32(reader.GetValue(3));
                        }
                    }
                }
            }
            _moreLoaded = true;
        }
    }
}
