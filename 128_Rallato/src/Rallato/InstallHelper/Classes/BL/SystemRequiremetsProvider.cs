/*
 * Gathers hardware, operating system, network and disk facts for the local machine once, in the
 * constructor, and then grades them against thresholds that subclasses supply through the abstract
 * and virtual properties. The constructor fills SystemProperties through GetSystemProperties,
 * which draws on WmiInfoProvider, the network adapters and DriveInfo. In debug mode that snapshot
 * goes out to a text file that a tester can edit, and the edited file is read back. The snapshot
 * may also be written to the database. Each protected Get...Requirements method reads only
 * SystemProperties and returns one SystemRequirementItem holding display text, required text,
 * current text and pass/fail. A subclass's GetSystemRequirementsList picks which checks run, and
 * the static factories create server or workstation providers, with or without the data gathering.
 */
using Rallato.InstallHelper.Classes.DataObjects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using NetworkInterface = System.Net.NetworkInformation.NetworkInterface;
using OperationalStatus = System.Net.NetworkInformation.OperationalStatus;
using NetworkInterfaceType = System.Net.NetworkInformation.NetworkInterfaceType;

namespace Rallato.InstallHelper.Classes.BL
{
    /// <summary>
    /// Thresholds come in pairs: a ...RequiredValue string that is shown to the user, and a numeric
    /// value that the test actually uses. A subclass that changes one should change the other to
    /// match.
    /// </summary>
    public abstract class SystemRequiremetsProvider
    {
        /// <summary>
        /// Only the data-gathering constructor creates this, so it stays null after the
        /// parameterless constructor.
        /// </summary>
        private readonly WmiInfoProvider wmiInfoProvider;

        private const string PROCESSOR_DISPLAY_NAME             = "Processor";
        /// <summary>
        /// {0:#,0.#0} formats the clock in GHz with digit grouping; callers pass MHz divided by
        /// 1000.
        /// </summary>
        private const string SINGLE_PROCESSOR_CORE_FORMAT       = "1 core @ {0:#,0.#0} GHz";
        private const string MULTIPLE_PROCESSOR_CORE_FORMAT     = "{0} cores @ {1:#,0.#0} GHz";
        private const string OS_DISPLAY_NAME                    = "Operating System";
        private const string OS_TYPE_DISPLAY_NAME               = "Operating System Type";
        private const string SYSTEM_ARCHITECTURE_DISPLAY_NAME   = "Operating System Architecture";
        private const string SYSTEM_MEMORY_DISPLAY_NAME         = "System Memory";
        private const string NETWORK_SPEED_DISPLAY_NAME         = "Network";
        private const string UNABLE_TO_READ_INFO                = "Unable to read information";
        private const string UNABLE_TO_DETECT_NETWORK           = "Unable to detect network";

        protected abstract string ProcessorRequiredValue { get; }
        protected abstract int ProcessorRequiredCores { get; }
        /// <summary>
        /// Clock speeds are in MHz and are matched against the processor's maximum clock. The
        /// larger value applies when the logical processor count equals ProcessorRequiredCores
        /// exactly, and the smaller value when the count is higher.
        /// </summary>
        protected abstract int ProcessorRequiredLargerClockSpeed { get; }
        protected abstract int ProcessorRequiredSmallerClockSpeed { get; }

        protected abstract string OsRequiredValue { get; }
        protected abstract string OsRequiredVersion { get; }
        /// <summary>
        /// Only compared when the OS version equals OsRequiredVersion exactly.
        /// </summary>
        protected abstract int OsRequiredServicePack { get; }

        protected abstract string OsTypeRequiredValue { get; }

        protected virtual string SystemArchitectureRequiredValue => "64-bit";

        protected abstract string SystemMemoryRequiredValue { get; }
        /// <summary>
        /// Whole gigabytes; GetSystemMemoryRequirements converts this to MB and allows 10% below
        /// it.
        /// </summary>
        protected abstract int SystemMemoryInGbRequired { get; }

        protected virtual string NetworkSpeedRequiredValue => "1 Gbps";
        protected virtual int NetworkSpeedInGbpsRequired => 1;

        /// <summary>
        /// The ...GbRequired drive thresholds are in MB despite the name, because
        /// FillDriveRequirements compares them against free bytes divided by 1024 twice.
        /// </summary>
        protected virtual string DataDriveRequiredValue => "40 GB";
        protected virtual int DataDriveGbRequired => 40 * 1024; // dont need conversion to Tb's cuz has max 2G value

        protected virtual string ProgramDriveRequiredValue => "4 GB";
        protected virtual int ProgramDriveGbRequired => 4 * 1024; // dont need conversion to Tb's cuz has max 2G value

        protected virtual string SystemDriveRequiredValue => "5 GB";
        protected virtual int SystemDriveGbRequired => 5 * 1024; // dont need conversion to Tb's cuz has max 2G value

        /// <summary>
        /// Drive letters or paths handed to DriveInfo. programDrive and dataDrive may be blank, in
        /// which case the matching Get...DriveRequirements fills them from the gathered drive name.
        /// </summary>
        private string programDrive;
        private string dataDrive;
        private string systemDrive;
        /// <summary>
        /// Path of the debug hardware description file, set only when the debug registry flag is
        /// "1"; otherwise null.
        /// </summary>
        public readonly string hdwrFile;

        private readonly MessageService messageService;

        /// <summary>
        /// Creates a provider that gathers nothing: there is no message service and no WMI
        /// provider. SystemProperties stays null until a caller assigns it through the public
        /// setter.
        /// </summary>
        protected SystemRequiremetsProvider()
        {
        }

        protected SystemRequiremetsProvider(string programDrive, string dataDrive, bool writeToDatabase)
        {
            // StaticFuncs.IsSilentMode is handed to the message service that shows every dialog in
            // this constructor.
            this.messageService = new MessageService(StaticFuncs.IsSilentMode);

            this.wmiInfoProvider = new WmiInfoProvider();
            this.programDrive = programDrive;
            this.dataDrive = dataDrive;
            // Takes the root of the temp folder's path and strips the backslash, so C:\ becomes
            // C:. The system drive is therefore the one holding the temp folder.
            this.systemDrive = Path.GetPathRoot(Path.GetTempPath()).Replace("\\", string.Empty);

            // Must run after the three drive fields are set, because GetSystemProperties reads
            // them to build the drive entries.
            SystemProperties = GetSystemProperties();

            try
            {
                // Debug mode writes the snapshot out and lets the tester edit it while the info
                // dialog is open. The edited file then replaces SystemProperties, so every later
                // check and the database write use the edited values.
                if (StaticFuncs.GetHklmGeneralString("debug") == "1")
                {
                    this.hdwrFile = "C:\\ComputerSystemInfo.txt";

                    StaticFuncs.WriteHdwrFile(this.hdwrFile, this.SystemProperties);

                    // Copy filename to the Clipboard, in case tester wants it.
                    Clipboard.SetText(new FileInfo(this.hdwrFile).Name);

                    string testingForm1msg = string.Format(
                        "A hardware description file has been created in the following location for TESTING purposes:\n" +
                        "   {0}" +
                        "\n\n\n\n" +
                        "Note: The filename has been inserted into the clipboard in case it is needed for testing."+
                        "\n\n\n" +
                        "Please edit the file to suit your testing needs, " +
                        "then click OK to continue with the System Requirements test.  " +
                        "The System Info will be written to the database next."
                        , this.hdwrFile);

                    this.messageService.ShowInfo(testingForm1msg, "Parse Hardware Information Test");

                    // If writing or reading the file throws, the catch below shows the error and
                    // SystemProperties keeps the gathered snapshot. The database write is skipped
                    // as well, because it sits in the same try.
                    this.SystemProperties = StaticFuncs.ReadHdwrFile(this.hdwrFile);
                    
                }

                // Only writes the results to the options table when writeToDatabase is set.
                if (writeToDatabase)
                {
                    DatabaseAccess databaseAccess = new DatabaseAccess();
                    databaseAccess.WriteSysReqInfoToOptionsTable(this.SystemProperties);
                }
            }
            catch (Exception exception)
            {
                // Catches exceptions from the debug file handling, the clipboard call and the
                // database write alike. The constructor still completes, so the provider keeps
                // whatever SystemProperties holds.
                this.messageService.ShowError(exception.Message + "\n\n" + exception.StackTrace + "\n\n" + "Hardware Description File handling error is most likely security or access related."
                    , "System Requirements Error");
            }
        }

        /// <summary>
        /// Builds the whole snapshot in one pass. In workstation mode the system and data drives
        /// are not queried, so SystemDriveInfo and DataDriveInfo are left unset.
        /// </summary>
        private SystemProperties GetSystemProperties()
        {
            SystemProperties info = new SystemProperties
            {
                ComputerName = StaticFuncs.GetComputerName(),
                GeneratedAsInstallType = StaticFuncs.InstallMode.ToString("G"),
                InstalledVersion = GetInstalledVersion(),
                OperationSystemInfo = wmiInfoProvider.GetOSInfo(),
                ProcessorInfo = wmiInfoProvider.GetProcessorInfo(),
                NetworkInfo = GetNetworkInfo(),
                ProgramDriveInfo = GetRallatoDriveInfo(programDrive),
                Is64BitOperatingSystem = Environment.Is64BitOperatingSystem
            };

            if (StaticFuncs.InstallMode != SystemRequirementsModes.WkstnMode)
            {
                info.SystemDriveInfo = GetRallatoDriveInfo(systemDrive);
                info.DataDriveInfo = GetRallatoDriveInfo(dataDrive);
            }
            return info;
        }

        private string GetInstalledVersion()
        {
            return StaticFuncs.GetHklmGeneralString("Installed Version");
        }

        /// <summary>
        /// Picks the adapter that is up, is not loopback and has received the most IPv4 bytes,
        /// taking it as the one in use. Ties keep the earlier adapter because the test is strictly
        /// greater. If no adapter has received any bytes, Name becomes an empty string and Speed 0.
        /// If enumeration throws, the Unknown/0 defaults remain. Speed is in bits per second, as
        /// NetworkInterface reports it.
        /// </summary>
        private NetworkInfo GetNetworkInfo()
        {
            NetworkInfo retval = new NetworkInfo
            {
                Name = "Unknown",
                Speed = 0
            };

            try
            {
                string NicName = string.Empty;
                long NicSpeed = 0;
                long NicBytesReceived = 0;

                //   Get available interfaces first.  
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces()
                    .Where(a=> a.OperationalStatus == OperationalStatus.Up && // Interface is up
                               a.NetworkInterfaceType != NetworkInterfaceType.Loopback)  // Is not a loopback
                    .ToArray())
                {
                    // Next check if bytes recevied, 
                    // if yes, this is the one in use
                    // if no, it's plugged in to the wall unused.
                    long bytesReceived = nic.GetIPv4Statistics().BytesReceived;
                    if (bytesReceived > NicBytesReceived)
                    {
                        NicBytesReceived = bytesReceived;
                        // these must go together because Nic name is uses also to determine wired/wirless in PostInstallWorker CheckNetworkSpeed
                        NicSpeed = nic.Speed;
                        NicName = nic.Name;
                    }
                }
                retval.Name = NicName;
                retval.Speed = NicSpeed;
            }
            catch { }

            return retval;
        }

        /// <summary>
        /// Tests the logical processor count, not physical cores, and the maximum clock in MHz,
        /// with 10% tolerance. Workstation example (2 required, 2400 larger, 1800 smaller): 2
        /// logical at 2200 MHz needs at least 2160 and passes; 4 logical at 1700 MHz needs at least
        /// 1620 and passes; 1 logical fails at any clock. A zero count or clock, as left by a
        /// failed WMI read, reports Unable to read information. IsMandatory is not set here.
        /// </summary>
        protected SystemRequirementItem GetProcessorRequirements()
        {
            SystemRequirementItem retval = new SystemRequirementItem
            {
                DisplayName = PROCESSOR_DISPLAY_NAME,
                RequiredValue = this.ProcessorRequiredValue
            };

            if (SystemProperties == null)
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_READ_INFO;
                return retval;
            }

            ProcessorInfo processorInfo = SystemProperties.ProcessorInfo;
            if (processorInfo == null || processorInfo.NumberOfLogicalProcessors == 0 || processorInfo.ClockSpeed == 0)
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_READ_INFO;
                return retval;
            }

            if (processorInfo.NumberOfLogicalProcessors == ProcessorRequiredCores)
            {
                float largerRequiredClock = ProcessorRequiredLargerClockSpeed * 0.9f; // 10% toleranze
                retval.MeetsRequirement = (processorInfo.ClockSpeed >= largerRequiredClock);
            }
            else if (processorInfo.NumberOfLogicalProcessors > ProcessorRequiredCores)
            {
                float smallerRequiredClock = ProcessorRequiredSmallerClockSpeed * 0.9f; // 10% toleranze
                retval.MeetsRequirement = (processorInfo.ClockSpeed >= smallerRequiredClock);
            }
            else //Less than the required cores
            {
                retval.MeetsRequirement = false;
            }

            if (processorInfo.NumberOfLogicalProcessors == 1)
            {
                // The stored clock is in MHz, so 2200 is shown as 2.2 GHz.
                retval.CurrentValue = string.Format(SINGLE_PROCESSOR_CORE_FORMAT, (double)processorInfo.ClockSpeed / 1000d);
            }
            else
            {
                retval.CurrentValue = string.Format(MULTIPLE_PROCESSOR_CORE_FORMAT, processorInfo.NumberOfLogicalProcessors, ((double)processorInfo.ClockSpeed) / 1000d);
            }
            return retval;
        }

        /// <summary>
        /// Mandatory check: any failure, including unreadable OS data, sets IsMandatory and a
        /// MandatoryFailReason. System.Version compares versions component by component, and the
        /// service pack only matters when the version equals OsRequiredVersion exactly. With a
        /// requirement of 6.2.9200 and SP 0, a system reporting 6.3.9600 passes, while 6.1.7601
        /// fails.
        /// </summary>
        protected SystemRequirementItem GetOsRequirements()
        {
            SystemRequirementItem retval = new SystemRequirementItem()
            {
                DisplayName = OS_DISPLAY_NAME,
                RequiredValue = this.OsRequiredValue
            };

            if (SystemProperties == null)
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_READ_INFO;
                retval.MandatoryFailReason = "Unable to read information for OS";
                retval.IsMandatory = true;
                return retval;
            }

            OperatingSystemInfo operatingSystemInfo = SystemProperties.OperationSystemInfo;
            if (operatingSystemInfo == null || string.IsNullOrWhiteSpace(operatingSystemInfo.Version))
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_READ_INFO;
                retval.MandatoryFailReason = "Unable to read information for OS";
                retval.IsMandatory = true;
                return retval;
            }

            bool osMeetsGeneralRequirement;
            Version osVersion = new Version(operatingSystemInfo.Version);
            Version osRequiredVersion = new Version(OsRequiredVersion);

            if ((osVersion.CompareTo(osRequiredVersion) < 0) || (osVersion.CompareTo(osRequiredVersion) == 0 && operatingSystemInfo.ServicePack < OsRequiredServicePack))
            {
                osMeetsGeneralRequirement = false;
            }
            else
            {
                osMeetsGeneralRequirement = true;
            }
            // Shows the trimmed caption, adding " SP" and the number only when a service pack is
            // installed.
            retval.CurrentValue = operatingSystemInfo.ServicePack == 0 ? operatingSystemInfo.Name.Trim() : string.Format("{0} SP{1}", operatingSystemInfo.Name.Trim(), operatingSystemInfo.ServicePack);

            if (!osMeetsGeneralRequirement)
            {
                retval.IsMandatory = true;
                retval.MandatoryFailReason = "Operating System " + retval.CurrentValue + " does not meet minimum requirement of " + retval.RequiredValue;
            }

            retval.MeetsRequirement = osMeetsGeneralRequirement;

            return retval;
        }
        /// <summary>
        /// Always mandatory. The result depends only on the Is64BitOperatingSystem value captured
        /// in the snapshot; SystemArchitectureRequiredValue is display text only.
        /// </summary>
        protected SystemRequirementItem GetSystemArchitectureRequirements()
        {
            return new SystemRequirementItem
            {
                DisplayName = SYSTEM_ARCHITECTURE_DISPLAY_NAME,
                RequiredValue = SystemArchitectureRequiredValue,
                CurrentValue = SystemProperties.Is64BitOperatingSystem ? "64-bit" : "32-bit",
                MeetsRequirement = SystemProperties.Is64BitOperatingSystem,
                IsMandatory = true,
                MandatoryFailReason = "Operating System is not 64-bit"
            };
        }

        /// <summary>
        /// ProductType values 2 and 3 from Win32_OperatingSystem are the domain controller and
        /// server types, so anything else counts as a client OS. The check passes for a learning
        /// edition, for any snapshot not generated in server mode, and for server mode on a server
        /// OS. Only server mode on a client OS fails. It is mandatory only when the OS data cannot
        /// be read.
        /// </summary>
        protected SystemRequirementItem GetOsTypeRequirements()
        {
            // Taken from the mode recorded in the snapshot, so an edited debug file can change it.
            bool installingServerSide = SystemProperties != null && (SystemProperties.GeneratedAsInstallType == SystemRequirementsModes.ServerMode.ToString("G"));

            SystemRequirementItem retval = new SystemRequirementItem
            {
                DisplayName = OS_TYPE_DISPLAY_NAME,
                RequiredValue = OsTypeRequiredValue,
                IsMandatory = false
            };

            if (SystemProperties == null)
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_READ_INFO;
                retval.MandatoryFailReason = "Unable to read information for OS Type";
                retval.IsMandatory = true;
                return retval;
            }

            OperatingSystemInfo operatingSystemInfo = SystemProperties.OperationSystemInfo;
            if (operatingSystemInfo == null || string.IsNullOrWhiteSpace(operatingSystemInfo.Version))
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_READ_INFO;
                retval.MandatoryFailReason = "Unable to read information for OS Type";
                retval.IsMandatory = true;
                return retval;
            }

            bool isServerOs = (SystemProperties.OperationSystemInfo.OSType.CompareTo(2u) == 0) || (SystemProperties.OperationSystemInfo.OSType.CompareTo(3u) == 0);
            retval.CurrentValue = isServerOs ? "Server OS" : "Client OS";
            retval.MeetsRequirement = StaticFuncs.IsLearningEdition || !installingServerSide || (installingServerSide && isServerOs);
            return retval;
        }

        /// <summary>
        /// TotalVisibleMemorySize comes from WMI in kilobytes, so dividing by 1024 gives whole MB.
        /// The requirement is GB × 1024 × 0.9. Workstation example: 4 GB requires 3686.4 MB, so
        /// 3891 MB (about 3.8 GB) passes and 3072 MB fails. Not mandatory.
        /// </summary>
        protected SystemRequirementItem GetSystemMemoryRequirements()
        {
            SystemRequirementItem retval = new SystemRequirementItem
            {
                DisplayName = SYSTEM_MEMORY_DISPLAY_NAME,
                RequiredValue = SystemMemoryRequiredValue
            };

            if (SystemProperties == null)
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_READ_INFO;
                return retval;
            }

            OperatingSystemInfo operatingSystemInfo = SystemProperties.OperationSystemInfo;
            if (operatingSystemInfo == null || operatingSystemInfo.VisibleMemorySize == 0)
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_READ_INFO;
                return retval;
            }

            // Integer division, so any part of a megabyte is dropped.
            ulong visMemSizeMb = operatingSystemInfo.VisibleMemorySize / 1024;
            float RequiredMemSize = (SystemMemoryInGbRequired * 1024) * 0.9f;        // Gb to Mb, then 10% tolerence

            retval.MeetsRequirement = visMemSizeMb >= RequiredMemSize;
            retval.CurrentValue = string.Format("{0:#,0.#0} GB", visMemSizeMb / 1024.0d);
            return retval;
        }

        /// <summary>
        /// Speed is in bits per second, so the default 1 Gbps requirement becomes 1,000,000,000 and
        /// a 100 Mbps link (100,000,000) fails. A speed of 0, left when no adapter has received
        /// traffic or enumeration failed, reports Unable to detect network.
        /// </summary>
        protected SystemRequirementItem GetNetworkSpeedRequirements()
        {
            SystemRequirementItem retval = new SystemRequirementItem
            {
                DisplayName = NETWORK_SPEED_DISPLAY_NAME,
                RequiredValue = NetworkSpeedRequiredValue
            };

            if (SystemProperties == null)
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_DETECT_NETWORK;
                return retval;
            }

            NetworkInfo networInfo = SystemProperties.NetworkInfo;
            if (networInfo == null || networInfo.Speed == 0)
            {
                retval.MeetsRequirement = false;
                retval.CurrentValue = UNABLE_TO_DETECT_NETWORK;
                return retval;
            }

            long RequiredNetSpeedBps = NetworkSpeedInGbpsRequired * 1000000000;   // Gbps to bps

            retval.MeetsRequirement = networInfo.Speed >= RequiredNetSpeedBps;
            retval.CurrentValue = string.Format("{0:#,0.#0} Gbps", networInfo.Speed / 1000000000.0d);
            return retval;
        }

        /// <summary>
        /// Free space is DriveInfo.AvailableFreeSpace in bytes, which accounts for the current
        /// user's disk quota. Drive is DriveInfo.Name, the root path of the drive.
        /// </summary>
        private RallatoDriveInfo GetRallatoDriveInfo(string drive)
        {
            RallatoDriveInfo diskInfo = new RallatoDriveInfo();
            DriveInfo dt = new DriveInfo(drive);

            diskInfo.SpaceAvailable = dt.AvailableFreeSpace;

            diskInfo.Drive = dt.Name;

            return diskInfo;
        }

        /// <summary>
        /// Expects item.CurrentValue to hold a byte count as text and replaces it with a GB string.
        /// Bytes are divided by 1024 twice to get MB, the unit reqlevel is in. Example: 50 GB free
        /// is 53,687,091,200 bytes, or 51,200 MB, which meets the 40,960 MB data drive level and is
        /// shown as about 50 GB. Text that fails to parse leaves spaceValue at 0, so the item
        /// fails.
        /// </summary>
        private void FillDriveRequirements(SystemRequirementItem item, int reqlevel)
        {
            long spaceValue;
            long.TryParse(item.CurrentValue, out spaceValue);

            item.MeetsRequirement = (spaceValue / 1024.0 / 1024.0 >= reqlevel);
            item.CurrentValue = (spaceValue / 1024.0 / 1024.0 / 1024.0).ToString(@"#,0.#0' GB'");
        }


        /// <summary>
        /// When no data drive was passed in, the name comes from the snapshot. Unlike the system
        /// and program drive checks, this one is not mandatory. It needs DataDriveInfo, which
        /// GetSystemProperties fills only outside workstation mode.
        /// </summary>
        protected SystemRequirementItem GetDataDriveRequirements()
        {
            if (string.IsNullOrWhiteSpace(dataDrive))
            {
                dataDrive = SystemProperties.DataDriveInfo.Drive;
            }

            SystemRequirementItem retval = new SystemRequirementItem
            {
                DisplayName = string.Format("Data Drive Free Space ({0})", this.dataDrive),
                RequiredValue = this.DataDriveRequiredValue,
                CurrentValue = this.SystemProperties.DataDriveInfo.SpaceAvailable.ToString(),
            };

            this.FillDriveRequirements(retval, DataDriveGbRequired);

            return retval;
        }

        /// <summary>
        /// Mandatory. The fallback to SystemDriveInfo.Drive applies when systemDrive is blank, as
        /// after the parameterless constructor. It needs SystemDriveInfo, which is gathered only
        /// outside workstation mode.
        /// </summary>
        protected SystemRequirementItem GetSystemDriveRequirements()
        {
            if (string.IsNullOrWhiteSpace(systemDrive))
            {
                systemDrive = SystemProperties.SystemDriveInfo.Drive;
            }

            SystemRequirementItem retval = new SystemRequirementItem
            {
                IsMandatory = true,
                DisplayName = string.Format("System Drive Free Space ({0})", this.systemDrive),
                RequiredValue = this.SystemDriveRequiredValue,
                CurrentValue = this.SystemProperties.SystemDriveInfo.SpaceAvailable.ToString(),
            };

            this.FillDriveRequirements(retval, SystemDriveGbRequired);

            if (!retval.MeetsRequirement)
            {
                retval.MandatoryFailReason = string.Format("System drive free space on drive {0} is less than {1}", this.systemDrive, retval.RequiredValue);
            }

            return retval;
        }

        /// <summary>
        /// Mandatory, and uses ProgramDriveGbRequired, which the workstation subclass lowers to 2
        /// GB. Program drive info is gathered in every install mode.
        /// </summary>
        protected SystemRequirementItem GetProgramDriveRequirements()
        {
            if (string.IsNullOrWhiteSpace(programDrive))
            {
                programDrive = SystemProperties.ProgramDriveInfo.Drive;
            }

            SystemRequirementItem retval = new SystemRequirementItem
            {
                IsMandatory = true,
                DisplayName = string.Format("Program Drive Free Space ({0})", this.programDrive),
                RequiredValue = this.ProgramDriveRequiredValue,
                CurrentValue = this.SystemProperties.ProgramDriveInfo.SpaceAvailable.ToString(),
            };

            this.FillDriveRequirements(retval, ProgramDriveGbRequired);

            if (!retval.MeetsRequirement)
            {
                retval.MandatoryFailReason = string.Format("Hard drive free space on drive {0} is less than {1}", this.programDrive, retval.RequiredValue);
            }

            return retval;
        }

        /// <summary>
        /// Each subclass chooses which checks run and the order of the returned items.
        /// </summary>
        public abstract List<ISystemRequirementItem> GetSystemRequirementsList();

        /// <summary>
        /// Every Get...Requirements method reads from here, never from the live system. The public
        /// setter lets a caller supply properties to a blank provider.
        /// </summary>
        public SystemProperties SystemProperties { get; set; }

        /// <summary>
        /// writeToDatabase is passed through and decides whether the base constructor writes to the database.
        /// </summary>
        public static SystemRequiremetsProvider CreateServerSystemRequiremetsProvider(string programDrive, string dataDrive, bool writeToDatabase)
        {
            return new ServerSystemRequiremetsProvider(programDrive, dataDrive, writeToDatabase);
        }

        public static SystemRequiremetsProvider CreateWorkstationSystemRequiremetsProvider(string programDrive, string dataDrive, bool writeToDatabase)
        {
            return new WorkstationSystemRequiremetsProvider(programDrive, dataDrive, writeToDatabase);
        }

        /// <summary>
        /// Blank providers skip all gathering, dialogs and database access, so SystemProperties
        /// must be assigned before the checks can report real values.
        /// </summary>
        public static SystemRequiremetsProvider CreateBlankServerSysReqProvider()
        {
            return new ServerSystemRequiremetsProvider();
        }

        public static SystemRequiremetsProvider CreateBlankWorkstationSysReqProvider()
        {
            return new WorkstationSystemRequiremetsProvider();
        }
    }
}
