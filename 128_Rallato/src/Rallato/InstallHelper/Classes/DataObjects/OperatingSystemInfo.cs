namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// Store Operating System propereties
    /// </summary>
    public class OperatingSystemInfo
    {
        /// <summary>
        /// Operating System Name
        /// </summary>
        private string osName;
        public string Name
        {
            get
            {
                return osName;
            }
            set
            {
                //NULL,TEXT
                osName = value?.Length > 100 ? value.Substring(0, 100) : value;
            }
        }

        /// <summary>
        /// Operating System version
        /// </summary>
        private string osVersion;
        public string Version
        {
            get
            {
                return osVersion;
            }
            set
            {
                //NULL,TEXT
                osVersion = value?.Length > 50 ? value.Substring(0, 50) : value;
            }
        }

        /// <summary>
        /// Operating System Type
        /// </summary>
        public uint OSType { get; set; }

        /// <summary>
        /// Operating System Service Pack
        /// </summary>
        public int ServicePack { get; set; }

        /// <summary>
        /// Total size of physical memory
        /// </summary>
        public ulong VisibleMemorySize { get; set; }
    }
}
