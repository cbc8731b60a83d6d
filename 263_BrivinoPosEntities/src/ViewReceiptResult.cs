namespace Brivino.Pos.Entities
{
    /// <summary>
    /// View Receipt Result.
    /// </summary>
    public enum ViewReceiptResult : int
    {
        /// <summary>
        /// There was an error viewing the receipt.
        /// </summary>
        Error = 0,

        /// <summary>
        /// The receipt was viewed.
        /// </summary>
        Success,

        // Names that the POS core (Brivino.Pos.Core) uses
        None,
        Cancel,
        Adjustment,
    }
}
