namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.SplitPayment
{
    /// <summary>
    /// Hold's a provider IDs balance, payment total and new balance.
    /// </summary>
    public class ProviderBalance:IProviderBalanceData
    {
        /// <summary>
        /// Starts with an empty ID and zero amounts, so a new instance is never null-valued when
        /// shown or summed.
        /// </summary>
        public ProviderBalance()
        {
            ProviderId = string.Empty;
            AccountBalance = 0;
            NewBalance = 0;
            PaymentTotal = 0;
        }

        /// <summary>
        /// Balance before adjustment.
        /// </summary>
        public decimal AccountBalance { get; set; }

        /// <summary>
        /// Payment total to be applied against the <see cref="AccountBalance"/>.
        /// </summary>
        public decimal PaymentTotal { get; set; }

        /// <summary>
        /// Account balance after the <see cref="PaymentTotal"/> is applied.
        /// </summary>
        public decimal NewBalance { get; set; }
        
        /// <summary>
        /// Provider ID associated with this balance.
        /// </summary>
        public string ProviderId { get; set; }

        public bool IsInactive { get; set; }

        private const string InactivePrefix = "<I>";

        /// <summary>
        /// Inactive providers are shown with the prefix in front of the ID, while ProviderId itself
        /// stays unchanged for lookups.
        /// </summary>
        public string ProviderDisplayString => (IsInactive ?  InactivePrefix : string.Empty) + ProviderId;
    }
}
