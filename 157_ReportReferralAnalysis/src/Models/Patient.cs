/*
 * A referred patient with the single transaction the report counts for it. Built from a
 * patient-referral row, it gets an empty Transaction with id and amount 0. Built from an analysis
 * row, its transaction takes the linked or the charge fields, as the flag says.
 */
using Report.Common.ReportBase.Formatters;
using Report.ReferralAnalysis.Data;

namespace Report.ReferralAnalysis.Models
{
    public class Patient
    {
        public Patient()
        {
            Transaction = new Transaction();
        }

        public Patient(PatientReferralsPersistent persistent)
        {
            Id = persistent.PatientId;
            Transaction = new Transaction();
        }

        public Patient(ReferralAnalysisPersistent persistent, bool isLinkedTransaction)
        {
            Id = persistent.PatientId;
            Transaction = new Transaction(persistent, isLinkedTransaction);
        }

        public int Id { get; set; }
        public Transaction Transaction { get; set; }
    }
}
