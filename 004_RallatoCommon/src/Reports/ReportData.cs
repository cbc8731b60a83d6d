namespace Rallato.Common.Reports
{
    /// <summary>
    /// Report Settings - the params
    /// </summary>
    public struct ReportData
    {
        /// <summary>
        /// The settings bytes are opaque to this struct; Description labels them for the user.
        /// </summary>
        public byte[] Settings;
        public string Description;
    }
}
