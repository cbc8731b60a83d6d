/*
 * Copies a recall's due date, name, description and id from a persistent row. It also builds the
 * nested Appointment and Provider from that same row.
 */
using System;
using Report.ContinuingCareStatistics.Data;

namespace Report.ContinuingCareStatistics.Models
{
    public class Recall
    {
        /// <summary>
        /// Fills in empty nested objects so callers can read Appointment and Provider without null
        /// checks. DueDate stays at DateTime.MinValue.
        /// </summary>
        public Recall()
        {
            Appointment = new Appointment();
            Provider = new Provider();
        }

        public Recall(PatientRecallPersistent record)
        {
            DueDate = record.DueDate;
            Description = record.RecallDescription;
            Name = record.RecallName;
            Id = record.RecallId;
            Appointment = new Appointment(record);
            Provider = new Provider(record);
        }

        public DateTime DueDate { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public short Id { get; set; }
        public Appointment Appointment { get; set; }
        public Provider Provider { get; set; }
    }
}
