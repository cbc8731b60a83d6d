using System;
using Rallato.Common.Claims;

namespace AccountAPI.Data
{
    /// <summary>
    /// One claim (or one EOB claim) as the claim lists show it: who, when, what was billed and
    /// estimated, and how far its insurance payment has got (AccountManager fills it).
    /// </summary>
    public class ClaimData
    {
        public int ClaimID { get; set; }
        public int EOBClaimID { get; set; }
        public string ClaimGuid { get; set; }
        public DateTime Date { get; set; }
        public string SubscriberName { get; set; }
        public string SubscriberID { get; set; }
        public int PatientID { get; set; }
        public string PatientName { get; set; }
        public DateTime PatientBirthday { get; set; }
        public EClaimInsType InsType { get; set; }
        public string InsCarrierName { get; set; }
        public bool HasSecondaryInsurance { get; set; }
        public ClaimStatus ClaimStatus { get; set; }
        public EStatus eStatus { get; set; }
        public PaidStatus PaidStatus { get; set; }
        public PaymentTypes PaymentType { get; set; }
        public decimal Billed { get; set; }
        public decimal Estimate { get; set; }
        public decimal Submitted { get; set; }
        public decimal Paid { get; set; }
        public decimal Adjustment { get; set; }
    }
}
