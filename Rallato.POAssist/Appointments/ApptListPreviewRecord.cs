using System;
using System.Drawing;
using System.Reflection;
using Rallato.Common.Appointment;
using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.ViewBasedClasses;

namespace Rallato.POAssist.Appointments
{
    /// <summary>
    /// One appointment-list row (admin.v_apptlist) as the Appointment List (161) lists it and the
    /// hover window (100) previews it: the view record's columns, plus the colour of the
    /// appointment's provider, which the caller sets, and the preview's values.
    /// </summary>
    public class ApptListPreviewRecord : ApptListViewRecord, IApptListViewRecord
    {
        private string _apptNote;

        /// <summary>Copies every mapped column of the loaded view record.</summary>
        public ApptListPreviewRecord(ApptListViewRecord record)
        {
            foreach (PropertyInfo property in typeof(ApptListViewRecord).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (property.CanWrite && property.IsDefined(typeof(ColumnMappingAttribute), true))
                {
                    property.SetValue(this, property.GetValue(record, null), null);
                }
            }
        }

        public Color ApptColor { get; set; }

        public string GetPatName => DisplayName;
        public string GetPrefName => PatName_Pref ?? string.Empty;
        /// <summary>The list keeps no patient pictures: the preview shows none.</summary>
        public Image GetPatPic => null;
        public int GetAge => Age;
        public string GetDisplayAge => DisplayAge;
        public DateTime GetBirthdate => Birthdate;
        public string GetDisplayBirthdate => DisplayBirthdate;
        public string GetGender => Gender;
        public string GetDisplayGender => DisplayGender;
        public string GetApptDescription => ApptReason;
        public DateTime GetApptDate => ApptDate;
        public DateTime GetApptSchDate => ApptSchDate;
        /// <summary>A broken appointment names the date it was broken on.</summary>
        public string GetOriginalApptDetails => IsBroken && BrokenDate != DateTime.MinValue ? BrokenDate.ToShortDateString() : string.Empty;
        public string GetApptTimeRange => DisplayTime + " - " + DateTime.Today.Add(Time).AddMinutes(ApptLength).ToShortTimeString();
        public string GetFullProvider => ProviderId;
        public string GetFullAddlProvider => AddlProv;
        public string GetFullStaff => StaffId;
        public string GetOperatory => OperatoryId;
        public decimal GetAmount => Amount;
        public string GetApptType => DisplayType;
        public string GetApptSchedule => Schedule.ToString().ToUpper();
        public string GetApptStatus => DisplayStatus;
        public string GetApptStatusAbbreviation => DisplayStatus;
        public string GetHomePhone => DisplayHomePhone;
        public string GetWorkPhone => DisplayWorkPhone;
        public string GetMobilePhone => DisplayMobilePhone;
        public string GetEmail => DisplayEmail;
        public string GetChartNum => ChartNumber;
        public string GetEligibilityStatus => ((EligibilityEnums.EligibilityStatus)Eligibility).ToString();
        public DateTime GetEligibilityDate => EligExpDate;
        public string GetInsurance => CarrierNameAndGroup;
        public string GetReferredBy => RefName_LF;
        public int GetApptId => AppointId;
        public int GetPatId => PatientId;
        public int GetGuarId => GuarId;
        public bool GetHasHealthHistory => Hashealthhistory;
        public bool GetHasLabCase => HasLabCase;
        public bool GetHasRecall => Hasrecall;
        public bool GetEligibility => Eligibility == (short)EligibilityEnums.EligibilityStatus.Yes;
        public string GetSSN => DisplayMaskedSSN;
        public string GetTime => DisplayTime;
        public DateTime GetCreateDate => CreateDate;
        public string GetCreateUser => CreatedByUserId;
        public bool IsApptComplete => StatusId == (int)EAppointmentStatus.Completed;

        /// <summary>The appointment's note (admin.fullnotes, type 2), read once.</summary>
        public string ApptNote
        {
            get { return _apptNote ?? (_apptNote = FullNotesRecord.GetNoteForAppt(AppointId) ?? string.Empty); }
            set { _apptNote = value; }
        }

        /// <summary>
        /// The guarantor's balance (admin.sp_getpatientbalance); none for a name-only appointment or
        /// a guarantor the practice does not know.
        /// </summary>
        public decimal GetAccountBalance
        {
            get
            {
                string guarantorGuid = HasPatientRecord ? new v_Patient(GuarId != 0 ? GuarId : PatientId).Patient_guid : null;
                if (string.IsNullOrEmpty(guarantorGuid))
                    return 0;
                var balance = PatientBalanceRecord.GetBalance(guarantorGuid);
                return balance == null ? 0 : balance.TotalBalance;
            }
        }

        public bool IsPatientArchived => HasPatientRecord && new v_Patient(PatientId).Status == EPatientStatus.Archived;
    }
}
