namespace Brivino.Pos.Entities
{
    /// <summary>
    /// The credit card receipt transaction status.
    /// </summary>
    public enum CreditCardReceiptTransactionStatus : short
    {
        /// <summary>
        /// No status.
        /// </summary>
        None = 0,

        /// <summary>
        /// Transaction was voided.
        /// </summary>
        Voided,

        /// <summary>
        /// Transaction was refunded.
        /// </summary>
        Refunded
    }
}
