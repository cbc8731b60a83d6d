/*
 * Holds the patient fields of an appointment row and renders the patient's name for display, with
 * an optional new-patient tag.
 */
using System;
using Rallato.Common.Patient;
using Report.Common.ReportBase.Formatters;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class AppointmentPatient
    {
        public AppointmentPatient()
        { }

        /// <summary>
        /// The record is not checked for null here; Appointment's constructor checks it before
        /// passing it in.
        /// </summary>
        public AppointmentPatient(AppointmentPersistent record)
        {
            FirstName = record.FirstName;
            LastName = record.LastName;
            FirstVisitDate = record.FirstVisitDate;

            MiddleName = record.MiddleName;
            Id = record.PatientId;
            Status = record.PatientStatus;
            PrimaryInsuranceId = record.PrimaryInsuranceId;
            PrimaryMedicalInsuranceId = record.PrimaryMedicalInsuranceId;
            IsNewPatient = record.IsNewPatient;
        }

        public int Id { get; set; }
        public DateTime FirstVisitDate { get; set; }
        public int PrimaryInsuranceId { get; set; }
        public int PrimaryMedicalInsuranceId { get; set; }
        public EPatientStatus Status { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }

        public bool IsNewPatient { get; set; }

        /// <summary>
        /// Passes first, last and middle name to NameStringFormatter with the "L, F M" pattern, the
        /// same pattern that Patient and LinkedPatient use.
        /// </summary>
        public override string ToString()
        {
            var formatter = new NameStringFormatter("L, F M");
            return formatter.Format(FirstName, LastName, MiddleName);
        }

        public string ToString(DateTime appointmentDate)
        {
            // Appends " - NP" only when the appointment date equals FirstVisitDate exactly, time
            // of day included. For example, a FirstVisitDate at midnight matches an appointment
            // date at midnight of that day, but not one at 09:30.
            return ToString() + (appointmentDate == FirstVisitDate ? " - NP" : string.Empty);
        }
    }
}
