namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Process Void Result.
    /// </summary>
    public enum ProcessVoidResult : int
    {
        /// <summary>
        /// There was an error processing the Void.
        /// </summary>
        Error = 0,

        /// <summary>
        /// The void was processed.
        /// </summary>
        Success,

        // Names that the POS core (Brivino.Pos.Core) uses
        Cancelled,
    }
}
