namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Print Result.
    /// </summary>
    public enum PrintResult : int
    {
        /// <summary>
        /// Success.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Failure.
        /// </summary>
        Error = 1,
    }
}
