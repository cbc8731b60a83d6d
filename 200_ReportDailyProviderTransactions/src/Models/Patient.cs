/*
 * Builds the main patient part of a transaction from a TransactionPersistent row: the patient id,
 * first visit date, status, privacy flags and names. The phone is wrapped in a new Address. The
 * name is rendered through NameStringFormatter with the same "L, F M" pattern that LinkedPatient
 * and AppointmentPatient use.
 */
using System;
using Rallato.Common.Patient;
using Report.Common.ReportBase.Formatters;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class Patient
    {
        public Patient(TransactionPersistent record)
        {
            if (record == null)
                throw new ArgumentNullException(nameof(record));

            Id = record.PatientId;
            Status = record.PatientStatus;
            PrivacyFlags = record.PatientPrivacy;
            FirstName = record.PatientFirstName;
            LastName = record.PatientLastName;
            MiddleName = record.PatientMiddleName;

            Address = new Address
            {
                Phone = record.PatientPhone
            };

            FirstVisitDate = record.FirstVisitDate;
        }

        /// <summary>
        /// Creates an empty Address so that a default Patient, such as the one Transaction's
        /// parameterless constructor makes, still has an Address to read.
        /// </summary>
        public Patient()
        {
            Address = new Address();
        }


        public int Id { get; set; }
        public DateTime FirstVisitDate { get; set; }
        public EPrivacyFlag PrivacyFlags { get; set; }
        public Address Address { get; set; }
        public EPatientStatus Status { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }

        public override string ToString()
        {
            var formatter = new NameStringFormatter("L, F M");
            return formatter.Format(FirstName, LastName, MiddleName);
        }
    }
}
