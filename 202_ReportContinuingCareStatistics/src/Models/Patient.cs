/*
 * Pairs a patient id with the recall that is built from the same persistent recall row.
 */
using Report.ContinuingCareStatistics.Data;

namespace Report.ContinuingCareStatistics.Models
{
    public class Patient
    {
        /// <summary>
        /// Creates an empty Recall so the Recall property is not null.
        /// </summary>
        public Patient()
        {
            Recall = new Recall();
        }

        public Patient(PatientRecallPersistent record)
        {
            Id = record.PatientId;
            Recall = new Recall(record);
        }

        public int Id { get; set; }
        public Recall Recall { get; set; }
    }
}
