/*
 * Builds the linked-patient part of a transaction from the Linked* columns of the same
 * TransactionPersistent row that also feeds Patient. It copies status, privacy flags and names,
 * and wraps the phone in a new Address. Unlike Patient, it keeps no id or first-visit date.
 */
using System;
using Rallato.Common.Patient;
using Report.Common.ReportBase.Formatters;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class LinkedPatient
    {
        public LinkedPatient(TransactionPersistent record)
        {
            if (record == null)
                throw new ArgumentNullException(nameof(record));

            Status = record.LinkedPatientStatus;
            PrivacyFlags = record.LinkedPatientPrivacy;

            FirstName = record.LinkedPatientFirstName;
            LastName = record.LinkedPatientLastName;
            MiddleName = record.LinkedPatientMiddleName;
            Address = new Address
            {
                Phone = record.LinkedPatientPhone
            };
        }

        /// <summary>
        /// Creates an empty Address so that Address.Phone can be read on a default instance.
        /// </summary>
        public LinkedPatient()
        {
            Address = new Address();
        }

        public EPrivacyFlag PrivacyFlags { get; set; }
        public Address Address { get; set; }
        public EPatientStatus Status { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }

        /// <summary>
        /// Uses the same "L, F M" pattern as Patient, so linked and main patient names render
        /// alike.
        /// </summary>
        public override string ToString()
        {
            var formatter = new NameStringFormatter("L, F M");
            return formatter.Format(FirstName, LastName, MiddleName);
        }
    }
}
