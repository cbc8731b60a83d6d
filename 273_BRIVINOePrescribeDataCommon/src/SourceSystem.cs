namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Source system enumeration
    /// </summary>
    public enum SourceSystem
    {
        /// <summary>
        /// Identifier for verify patient function call - originating from Practice Management
        /// </summary>
        PracticeManagement = 0,
        /// <summary>
        /// Identifier for verify patient function call - originating from Allscripts
        /// </summary>
        Allscripts = 1,
        /// <summary>
        /// Name the presenters (180) give records downloaded from the service
        /// </summary>
        Desktop = Allscripts
    }
}
