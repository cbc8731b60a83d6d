using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Xml.Serialization;

namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// Network Interface Card Info
    /// </summary>
    public class NetworkInfo
    {
        private string nicName;

        /// <summary>
        /// Gets or sets the Name of NIC.
        /// </summary>
        public string Name
        {
            get => nicName;
            // Names longer than 50 characters keep only the first 50; null is stored as null.
            set => nicName = value?.Length > 50 ? value.Substring(0, 50) : value;
        }

        /// <summary>
        /// Gets or sets the Speed of the NIC in bits per second.
        /// </summary>
        public long Speed { get; set; }

    }

    /// <summary>
    /// Operating System Info
    /// </summary>
    public class OperatingSystemInfo
    {
        private string osName;
        private string osVersion;

        /// <summary>
        /// Gets or sets the Name of OS.
        /// </summary>
        public string Name
        {
            get => osName;
            // Names are cut to 100 characters and versions to 50.
            set => osName = value?.Length > 100 ? value.Substring(0, 100) : value;
        }

        /// <summary>
        /// Gets or sets the Version of OS.
        /// </summary>
        public string Version
        {
            get => osVersion;
            set => osVersion = value?.Length > 50 ? value.Substring(0, 50) : value;
        }

        /// <summary>
        /// Gets or sets the Type of OS (16 - Windows 95, 17 - Windows 98, 18 - Windows NT).
        /// </summary>
        public uint OSType { get; set; }

        /// <summary>
        /// Gets or sets the int version of zero-based number of Windows service pack.
        /// </summary>
        public int ServicePack { get; set; }

        /// <summary>
        /// Gets or sets the Physical memory size of total RAM.
        /// </summary>
        public ulong VisibleMemorySize { get; set; }

    }

    /// <summary>
    /// Processor Info
    /// </summary>
    public class ProcessorInfo
    {
        private string cpuName;
        /// <summary>
        /// Gets or sets the Processor (CPU) Name.
        /// </summary>
        public string Name
        {
            get => cpuName;
            // Names longer than 100 characters keep only the first 100.
            set => cpuName = value?.Length > 100 ? value.Substring(0, 100) : value;
        }

        /// <summary>
        /// Gets or sets the number of cores present in the current instance of the processor.
        /// </summary>
        public int NumberOfCores { get; set; }

        /// <summary>
        /// Gets or sets the number of logical processors present in the current instance of the processor.
        /// </summary>
        public int NumberOfLogicalProcessors { get; set; }

        /// <summary>
        /// Gets or sets the number MHz.
        /// </summary>
        public long ClockSpeed { get; set; }

    }

    /// <summary>
    /// Disk Drive Info
    /// </summary>
    public class RallatoDriveInfo
    {
        private string drive;
        /// <summary>
        /// Gets or sets the drive path.
        /// </summary>
        public string Drive
        {
            get => drive;
            // Values are cut to 5 characters, for example "C:\\Data" becomes "C:\\Da".
            set => drive = value?.Length > 5 ? value.Substring(0, 5) : value;
        }

        /// <summary>
        /// Gets or sets drive space in Bytes.
        /// </summary>
        public long SpaceAvailable { get; set; }

        public RallatoDriveInfo()
        {
            // Starts as N/A until a real drive is assigned.
            Drive = "N/A";
        }
    }
}
