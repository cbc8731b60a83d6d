/*
 * Builds an appointment view from one AppointmentPersistent row. It copies the row's scalar
 * columns and hands the same row to AppointmentPatient and Recall, which fill the nested patient
 * and recall parts. Five flags record whether any payment, claim or procedure exists for the date,
 * with payments and procedures split by procedure date and entry date. The parameterless
 * constructor creates empty nested objects, so Patient and Recall can be read without a null
 * check.
 */
using System;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class Appointment
    {
        public Appointment()
        {
            Patient = new AppointmentPatient();
            Recall = new Recall();
        }

        public Appointment(AppointmentPersistent record)
        {
            if (record == null)
                throw new ArgumentNullException(nameof(record));

            Id = record.Id;
            ProviderId = record.ProvId;
            AppointmentPatientName = record.AppointmentPatientName;
            TimeHour = record.TimeHour;
            TimeMinute = record.TimeMinute;
            AppointmentDate = record.AppointmentDate;
            Patient = new AppointmentPatient(record);
            Recall = new Recall(record);
            NextAppointment = record.NextAppointmentDate;
            IsAnyProcedureDatePayment = record.IsProcedureDatePayment;
            IsAnyEntryDatePayment = record.IsEntryDatePayment;
            IsAnyClaimForDate = record.IsClaim;
            IsAnyProcedureDateProcedure = record.IsProcedureDateProcedure;
            IsAnyEntryDateProcedure = record.IsEntryDateProcedure;
        }

        public int Id { get; set; }
        public DateTime AppointmentDate { get; set; }
        public string ProviderId { get; set; }
        public string AppointmentPatientName { get; set; }
        public byte TimeHour { get; set; }
        public DateTime NextAppointment { get; set; }

        public bool IsAnyProcedureDatePayment { get; set; }
        public bool IsAnyEntryDatePayment { get; set; }
        public bool IsAnyClaimForDate { get; set; }
        public bool IsAnyProcedureDateProcedure { get; set; }
        public bool IsAnyEntryDateProcedure { get; set; }

        public byte TimeMinute { get; set; }
        public AppointmentPatient Patient { get; set; }
        public Recall Recall { get; set; }
        /// <summary>
        /// A patient counts as new either when the row flags it or when its id is 0. An appointment
        /// made with the parameterless constructor also has id 0, so it reports true.
        /// </summary>
        public bool IsNewPatient => Patient.IsNewPatient || (Patient.Id == 0);
    }
}
