namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// Store system properties
    /// </summary>
    public class SystemProperties
    {
        /// <summary>
        /// Computer Name
        /// </summary>
        private string compName;
        public string ComputerName
        {
            get
            {
                // Returns the name in upper case, or null if it was never set or was set to null.
                return compName?.ToUpperInvariant();
            }
            set
            {
                //NULL,TEXT
                compName = value?.Length > 100 ? value.Substring(0, 100) : value;
            }
        }

        /// <summary>
        /// Type Of Installation Generated As
        /// </summary>
        private string installType;

        public string GeneratedAsInstallType
        {
            get
            {
                return installType;
            }
            set
            {
                // The value is truncated to 20 characters and null passes through unchanged.
                installType = value?.Length > 20 ? value.Substring(0, 20) : value;
            }
        }

        /// <summary>
        /// Installed Version
        /// </summary>
        private string installVersion;

        public string InstalledVersion
        {
            get
            {
                return installVersion;
            }
            set
            {
                // The value is truncated to 20 characters and null passes through unchanged.
                installVersion = value?.Length > 20 ? value.Substring(0, 20) : value;
            }
        }

        /// <summary>
        /// Operating System Information
        /// </summary>
        public OperatingSystemInfo OperationSystemInfo { get; set; }

        /// <summary>
        /// Processor Information
        /// </summary>
        public ProcessorInfo ProcessorInfo { get; set; }

        /// <summary>
        /// Network Information
        /// </summary>
        public NetworkInfo NetworkInfo { get; set; }

        /// <summary>
        /// Program Drive Information
        /// </summary>
        public RallatoDriveInfo ProgramDriveInfo { get; set; }

        /// <summary>
        /// Data Drive Information
        /// </summary>
        public RallatoDriveInfo DataDriveInfo { get; set; }

        /// <summary>
        /// OS boot Drive Information
        /// </summary>
        public RallatoDriveInfo SystemDriveInfo { get; set; }

        public bool Is64BitOperatingSystem { get; set; }
    }
}
