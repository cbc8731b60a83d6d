namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Operating mode enumeration
    /// </summary>
    public enum OperatingMode
    {
        /// <summary>
        /// Operating mode is unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Operating in test mode
        /// </summary>
        Test = 1,
        /// <summary>
        /// Operating in live mode
        /// </summary>
        Live = 2
    }
}
