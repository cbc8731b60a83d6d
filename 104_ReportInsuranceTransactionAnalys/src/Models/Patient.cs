/*
 * Builds a patient from a transaction row. Either the row's own patient columns or its Linked*
 * columns are read, so one record can yield two different patients. ToString renders the name
 * through a NameStringFormatter.
 */
using System;
using Rallato.Common.Patient;
using Report.Common.ReportBase.Formatters;
using Report.InsuranceTransactionAnalysis.Data;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class Patient
    {
        #region Public Constructor

        public Patient()
        {
        }

        public Patient(TransactionPersistent record) : this(record, false)
        {
        }

        public Patient(TransactionPersistent record, bool isLinked)
        {
            // False, the default used by the one-argument constructor, reads the primary patient
            // columns; true reads the matching Linked* columns.
            if (!isLinked)
            {
                Status = record.PatientStatus;
                FirstName = record.PatientFirstName;
                LastName = record.PatientLastName;
                MiddleName = record.PatientMiddleName;
                BirthDate = record.PatientBirthDate;
            }
            else
            {
                Status = record.LinkedPatientStatus;
                FirstName = record.LinkedPatientFirstName;
                LastName = record.LinkedPatientLastName;
                MiddleName = record.LinkedPatientMiddleName;
                BirthDate = record.LinkedPatientBirthDate;
            }
        }

        #endregion

        #region

        public DateTime BirthDate { get; set; }

        public EPatientStatus Status { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MiddleName { get; set; }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            // A new formatter is made on each call with pattern "L, F M". Arguments go in first,
            // last, middle order no matter how the pattern lays them out.
            return new NameStringFormatter("L, F M").Format(this.FirstName, this.LastName, this.MiddleName);
        }

        #endregion
    }
}
