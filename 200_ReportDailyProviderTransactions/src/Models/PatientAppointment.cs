/*
 * One appointment row of the report, already reduced to display strings and flags; CompareTo
 * orders these rows by time.
 */
using System;
using System.Xml.Serialization;

namespace Report.DailyProviderTransactions.Models
{
    public class PatientAppointment : IComparable<PatientAppointment>
    {
        public bool IsActive { get; set; }
        public string PatientFullName { get; set; }
        public string DisplayTime { get; set; }
        public bool IsPayment { get; set; }
        public bool AnyInsurance { get; set; }
        public bool IsClaim { get; set; }
        public bool IsProcedure { get; set; }
        public string NextContinuingCare { get; set; }
        public string NextAppointment { get; set; }
        public DateTime AppointmentTime { get; set; }
        public bool IsAppointmentPatient { get; set; }

        /// <summary>
        /// Orders by AppointmentTime, then by PatientFullName using case-insensitive ordinal
        /// comparison; any instance sorts after null. For example, two 09:00 rows for "smith" and
        /// "Adams" put "Adams" first.
        /// </summary>
        public int CompareTo(PatientAppointment other)
        {
            if (ReferenceEquals(this, other))
                return 0;

            if (other == null)
                return 1;

            var result = DateTime.Compare(AppointmentTime, other.AppointmentTime);
            return result == 0 ? string.Compare(PatientFullName, other.PatientFullName, StringComparison.OrdinalIgnoreCase) : result;
        }
    }
}
