using System.Collections.Generic;

namespace Rallato.AccountAPI.Payment.Batch
{
    /// <summary>
    /// One procedure's share of an EOB claim payment: paid amount, adjustment and deductible.
    /// </summary>
    public class EOBProcedurePayment
    {
        public decimal Amount { get; set; }
        public decimal Adjustment { get; set; }
        public decimal Deductible { get; set; }
    }

    /// <summary>
    /// An EOB claim payment itemized over the claim's procedures (AccountManager.CalculateItemizedEOBPayments),
    /// with what could not be given to a procedure and the claim-level deductibles and notes.
    /// </summary>
    public class EOBItemizedClaimPayment
    {
        private readonly Dictionary<int, EOBProcedurePayment> m_Procedures = new Dictionary<int, EOBProcedurePayment>();

        public bool bReallocateProviderInfo;
        public bool BenefitsMaximumMet;
        public bool PaymentMadeToOther;
        public string Note;
        public decimal DeductibleStd;
        public decimal DeductiblePrev;
        public decimal DeductibleOth;
        public decimal TotalAmount;
        public decimal AdjAmount;
        public decimal UnassignedAmount;
        public decimal UnassignedAdjAmount;

        public bool ContainsProcedure(int procId) => m_Procedures.ContainsKey(procId);

        public EOBProcedurePayment GetProcedurePayment(int procId)
        {
            EOBProcedurePayment payment;
            if (!m_Procedures.TryGetValue(procId, out payment))
            {
                payment = new EOBProcedurePayment();
                m_Procedures[procId] = payment;
            }
            return payment;
        }

        public void AddAmount(int procId, decimal amount) => GetProcedurePayment(procId).Amount += amount;
        public void AddAdjustment(int procId, decimal amount) => GetProcedurePayment(procId).Adjustment += amount;
        public void AddDeductible(int procId, decimal amount) => GetProcedurePayment(procId).Deductible += amount;
    }
}
