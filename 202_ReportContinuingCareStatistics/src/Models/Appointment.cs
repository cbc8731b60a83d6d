/*
 * Holds an appointment date, either empty or copied from a patient recall row.
 */
using System;
using Report.ContinuingCareStatistics.Data;

namespace Report.ContinuingCareStatistics.Models
{
    public class Appointment
    {
        public Appointment() {}

        public Appointment(PatientRecallPersistent record)
        {
            Date = record.AppointmentDate;
        }

        #region Properties
        public DateTime Date { get; set; }
        #endregion
    }
}
