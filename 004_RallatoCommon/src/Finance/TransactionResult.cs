namespace Rallato.Common.Finance
{
    /// <summary>
    /// Approved is 0, so a default value reads as approved. Set the result explicitly.
    /// </summary>
    public enum TransactionResult : int
    {
        /// <summary>
        /// Transaction was approved
        /// </summary>
        Approved = 0,
        /// <summary>
        /// Credit card transaction could not be processed
        /// </summary>
        NotApproved = 1,
        /// <summary>
        /// Transaction failed
        /// </summary>
        Error = 2
    }
}
