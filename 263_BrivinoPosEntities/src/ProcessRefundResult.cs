namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Process Refund Result.
    /// </summary>
    public enum ProcessRefundResult : int
    {
        /// <summary>
        /// Error is 0, so a default value reports failure.
        /// </summary>
        Error = 0,
        Success,
    }
}
