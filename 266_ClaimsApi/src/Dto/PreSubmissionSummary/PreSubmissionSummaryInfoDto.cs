/*
 * Summarizes a claim before submission: patient and subscriber names with birthdates, the payor,
 * the service date, the procedure count and a decimal claim amount.
 */
using System;

namespace ClaimsApi.Dto.PreSubmissionSummary
{
    public class PreSubmissionSummaryInfoDto
    {
        public string PatientName { get; set; }
        public DateTime PatientBirthdate { get; set; }
        public string SubscriberName { get; set; }
        public DateTime SubscriberBirthdate { get; set; }
        public string Payor { get; set; }
        public DateTime ServiceDate { get; set; }
        public int NumOfProcedures { get; set; }
        public decimal ClaimAmount { get; set; }
    }
}
