namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Command type enumeration
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// Command type is unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Administer all database entities
        /// </summary>
        AdministerAll = 1,
        /// <summary>
        /// Administer database site entities
        /// </summary>
        AdministerSite = 2,
        /// <summary>
        /// Administer database user entities
        /// </summary>
        AdministerUser = 3,
        /// <summary>
        /// Prescription lockdown mode
        /// </summary>
        PrescribeLockdown = 4,
        /// <summary>
        /// Prescription normal mode
        /// </summary>
        PrescribeNormal = 5,
        /// <summary>
        /// Process tasks queue
        /// </summary>
        Tasks = 6,
        /// <summary>
        /// Update database
        /// </summary>
        UpdateDatabase = 7,
        /// <summary>
        /// Names the presenters (180) use
        /// </summary>
        AdministerSites = AdministerAll,
        AdministerSiteUser = AdministerUser,
        LaunchSso = PrescribeLockdown
    }
}
