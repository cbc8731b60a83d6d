namespace Rallato.PORep.Finance
{
    /// <summary>
    /// Groups the inputs for one patient's finance charge. PatientId reads through Balance, so
    /// constructing this with a null balance makes PatientId throw NullReferenceException.
    /// </summary>
    public class FinanceChargeData
    {
        /// <summary>
        /// For testing.
        /// </summary>
        /// <param name="bal"></param>
        /// <param name="pastDueDays"></param>
        /// <param name="provider"></param>
        public FinanceChargeData( PatientBalanceRecord bal, int pastDueDays, string provider )
        {
            this.PastDueDays = pastDueDays;
            this.Balance = bal;
            this.ProvID = provider;
        }

        // The input parameter is just to avoid having to do an extra retrieval
        // since this object was still in memory.
        public PmtAgreeRecord PaymentAgreementRecord { get; set; }    

        public PatientBalanceRecord Balance { get; private set; }

        public int PatientId
        {
            get
            {
                return Balance.PatientId;
            }
        }

        public int PastDueDays { get; set; }
        public decimal PaymentsNCharges { get; set; }
        public string ProvID { get; set; }
    }
}
