/*
 * Holds one bank amount of an initial-balance record as its own aging transaction, copying
 * provider, family and offsetting flag from the source record. The date is moved back by the
 * target bucket's From offset, and a positive offset is clamped to zero.
 */
using Rallato.Common.Helpers;

namespace Report.Common.Services
{
    internal class AgingInitialBalanceBacket : IAgingSourceTransaction
    {
        public AgingInitialBalanceBacket(IAgingSourceTransaction transaction, decimal backetAmount, AgingBucket agingBucket)
        {
            Date = transaction.Date.AddDays(System.Math.Min(Agings.GetPeriod(agingBucket, AgingBucket.From91To120).From, 0));
            Amount = backetAmount;
            ProviderId = transaction.ProviderId;
            FamilyId = transaction.FamilyId;
            IsOffsettingAdjustment = transaction.IsOffsettingAdjustment;
        }

        public System.DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public string ProviderId { get; set; }
        public int PatientId { get; set; }
        public int FamilyId { get; set; }
        public bool IsOffsettingAdjustment { get; }
    }
}
