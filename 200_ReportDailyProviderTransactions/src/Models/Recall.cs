/*
 * Holds the continuing-care due date from an appointment row; a default instance keeps
 * DateTime.MinValue.
 */
using System;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class Recall
    {
        public Recall()
        { }

        public Recall(AppointmentPersistent record)
        {
            DueDate = record.NextContinuingCare;
        }

        public DateTime DueDate { get; set; }
    }
}
