namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Receipt Printing Options.
    /// </summary>
    public enum PrintReceiptOption : int
    {
        /// <summary>
        /// Merchant and cardholder.
        /// </summary>
        MerchantAndCardholder = 0,

        /// <summary>
        /// Merchant only.
        /// </summary>
        MerchantOnly = 1,

        /// <summary>
        /// Cardholder only.
        /// </summary>
        CardholderOnly = 2,
    }
}
