namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// This enumeration contains values that indicate the start mode of
    /// a service.
    /// </summary>
    public enum ServiceStartMode
    {
        /// <summary>
        /// The service is started by the system loader. (cannot be retrieved through Win32_Service, this enumeration value cannot be specified in calls to change start modes)
        /// </summary>
        Boot = 0,

        /// <summary>
        /// The service is started by the system. (cannot be retrieved through Win32_Service, this enumeration value cannot be specified in calls to change start modes)
        /// </summary>
        System = 1,

        /// <summary>
        /// The service is automatically started by the system.
        /// </summary>
        Auto = 2,

        /// <summary>
        /// The service must be started manually.
        /// </summary>
        Manual = 3,

        /// <summary>
        /// The service is disabled.
        /// </summary>
        Disabled = 4
    }
}
