using System;
using Rallato.Persist;

namespace Rallato.POAssist.Appointments
{
    /// <summary>
    /// One appointment row of the fill-appointment (text blast) lists, as 265's queries select it: a patient's
    /// appointment (admin.appt joined to admin.patient and its note), or an appointment of a new patient who has
    /// no patient record yet (admin.v_apptlist, patientid 0, the name and phone kept on the appointment).
    /// </summary>
    [IgnoreAutoTimestamp]
    public class FillAppointmentListApptRecordBase : Persistent
    {
        private DateTime _date;
        private short _timeHr;
        private short _timeMin;

        [ColumnMapping("patid")]
        public int PatientId { get; set; }

        /// <summary>The new-patient queries name the patient id patientid.</summary>
        [ColumnMapping("patientid")]
        public int NewPatientQueryPatientId { get { return PatientId; } set { PatientId = value; } }

        [ColumnMapping("hasphoneprivacy")]
        public bool HasPhonePrivacy { get; set; }

        [ColumnMapping("apptid")]
        public int AppointmentId { get; set; }

        [ColumnMapping("notetext")]
        public string AppointmentNote { get; set; }

        /// <summary>The new-patient queries name the note apptNote.</summary>
        [ColumnMapping("apptNote")]
        public string NewPatientQueryNote { get { return AppointmentNote; } set { AppointmentNote = value; } }

        [ColumnMapping("apptdate")]
        public DateTime ScheduledDate { get { return _date; } set { _date = value; } }

        [ColumnMapping("TimeHr")]
        public short TimeHr { get { return _timeHr; } set { _timeHr = value; } }

        [ColumnMapping("TimeMin")]
        public short TimeMin { get { return _timeMin; } set { _timeMin = value; } }

        /// <summary>The appointment's day at its time; a row with no date stays at DateTime.MinValue.</summary>
        public DateTime ApptDate
        {
            get { return _date == DateTime.MinValue ? _date : _date.Date.AddHours(_timeHr).AddMinutes(_timeMin); }
        }

        [ColumnMapping("apptreason")]
        public string AppointReason { get; set; }

        [ColumnMapping("apptlen")]
        public short ApptLen { get; set; }

        [ColumnMapping("appttype")]
        public short ApptType { get; set; }

        [ColumnMapping("provid")]
        public string ProviderId { get; set; }

        [ColumnMapping("patguid")]
        public string GuidId { get; set; }

        [ColumnMapping("mobilephone")]
        public string MobilePhone { get; set; }

        /// <summary>The mobile phone, blank for a patient who asked for phone privacy.</summary>
        public string MobilePhonePrivacy
        {
            get { return HasPhonePrivacy ? string.Empty : MobilePhone; }
        }

        [ColumnMapping("lastname")]
        public string LastName { get; set; }

        [ColumnMapping("firstname")]
        public string FirstName { get; set; }

        [ColumnMapping("mi")]
        public string MiddleInitial { get; set; }

        [ColumnMapping("prefname")]
        public string PreferredName { get; set; }

        /// <summary>"Last, First M" (no middle part without an initial).</summary>
        public string PatName
        {
            get { return ((LastName ?? string.Empty) + ", " + (FirstName ?? string.Empty) + " " + (MiddleInitial ?? string.Empty)).Trim(); }
        }

        [ColumnMapping("IsNewPatient")]
        public bool IsNewPatient { get; set; }

        /// <summary>The name kept on a new patient's appointment.</summary>
        [ColumnMapping("newpatname")]
        public string NewPatName { get; set; }

        /// <summary>The phone kept on a new patient's appointment.</summary>
        [ColumnMapping("phone")]
        public string HomePhone { get; set; }

        [ColumnMapping("email")]
        public string Email { get; set; }

        /// <summary>
        /// A new patient has no patient record, so no mobile phone of its own: the phone kept on the
        /// appointment is the number a text goes to.
        /// </summary>
        public string GetMobilePhoneForNewPat()
        {
            return HomePhone ?? string.Empty;
        }
    }
}
