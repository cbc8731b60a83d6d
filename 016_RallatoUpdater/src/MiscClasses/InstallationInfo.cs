/*
 * Gathers the updater's run-wide state in one object. On construction it takes mode settings and
 * helpers from the IOC container, reads the debug flag, marks the install as in progress in the
 * registry and initializes paths. It then creates the logger and, outside system-run workstation
 * mode, loads the serial number and validates the patches files. A failure in path setup or
 * validation sets CriticalFailure, records a failed install status and ends construction early.
 * Afterwards it serves path, package-file and serial-based values to the rest of the updater, and
 * Close shuts the logger and clears the install status unless that status must be kept.
 */
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Rallato.Updater.MiscClasses
{
    public class InstallationInfo
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// These are file names only; the path properties below join them with the install, staging
        /// or EXEPath\Logs folders.
        /// </summary>
        private const string UPDATES_FILENAME = "Patches.enc";
        private const string UPDTEMP_FILENAME = "Updates.tmp";
        private const string ONREBOOT_FILENAME = "OnReboot.txt";
        private const string ONREBOOTLOG_FILENAME = "OnRebootLog.log";
        private const string WKSTN_PKG_FILE = "WkstnPkg.xml";
        private const string WKSTN_I_PKG_FILE = "WkstnPkg_I.xml";
        private const string SRVR_PKG_FILE = "SrvrPkg.xml";
        private const string SRVR_I_PKG_FILE = "SrvrPkg_I.xml";
        private const string SETTINGS_FILENAME = "AutoDLSettings.ini";    // File in Install Directory

        /// <summary>
        /// This field is not readonly because InitSerialNumber creates it lazily. It stays null
        /// when construction skips serial loading, and then every serial-based property returns
        /// false.
        /// </summary>
        private ISerialNumberProvider SerialNumberProvider;
        private readonly IProductSpecificSettings ProductSettings;

        // IOC Dependency
        private readonly IRegistryHelper RegistryHelper;
        private readonly IFileSystemHelper FileSystemHelper;
        private readonly ILogger Logger;
        private readonly ISettingsProvider SettingsProvider;
        private readonly IAssemblyHelper AssemblyHelper;
        private readonly IMessageService MessageService;
        private readonly IProcessHelper ProcessHelper;
        private readonly IPendoHelper PendoHelper;

        #endregion

        #region PUBLIC PROPERTIES

        public IIocContainer IocContainer { get; }
        /// <summary>
        /// When true, ClearInstallStatusFlag leaves the registry InstallStatus value in place; the
        /// constructor resets it to false.
        /// </summary>
        internal bool ShouldKeepInstallStatus { get; set; }

        public bool IsDebugMode { get; private set; }
        public InstallationInfoMode Mode { get; set; }
        public bool RestartedUpdater { get; set; }
        public UpdaterFeature Feature { get; set; }
        public bool Automatic { get; set; }

        public DialogExitType DialogExit { get; set; }
        public DialogExitType InitializeExit { get; private set; }

        public List<LocalUpdateItem> LocalUpdateList { get; set; }
        public List<int> ActionList { get; set; }
        internal string CdPickedFile { get; set; }
        public string PackageLocation { get; set; }

        /// <summary>
        /// Set to true when path initialization or ValidateSettings fails, after which the
        /// constructor returns early.
        /// </summary>
        public bool CriticalFailure { get; private set; }

        public string SerialNumber { get; private set; }
        public bool IsCanadaInstallation
        {
            get
            {
                return SerialNumberProvider != null && SerialNumberProvider.IsValidSerialNumber
                       && SerialNumberProvider.IsCanadaSerialNumber;
            }
        }

        public bool IsUSInstallation
        {
            get
            {
                return SerialNumberProvider != null && SerialNumberProvider.IsValidSerialNumber
                       && SerialNumberProvider.IsUSSerialNumber;
            }
        }

        public bool IsLearningInstallation
        {
            get
            {
                // Unlike the Canada and US checks, exceptions from the provider are caught here
                // and reported as false.
                try
                {
                    return SerialNumberProvider != null && SerialNumberProvider.IsValidSerialNumber
                         && SerialNumberProvider.IsLearningSerialNumber;
                }
                catch
                {
                    return false;
                }
            }
        }

        #endregion

        #region CONSTRUCTOR / DISPOSE

        /// <summary>
        /// Uses a new IocContainer for callers that don't supply one.
        /// </summary>
        public InstallationInfo()
            : this(new IocContainer())
        {
        }

        public InstallationInfo(IIocContainer container)
        {
            IocContainer = container;
            CriticalFailure = false;
            InitializeExit = DialogExitType.NONE;

            // Set Defaults
            var appModeSettings = container.ResolveAppModeSettingsProvider();
            Mode = appModeSettings.InstallationInfoMode;
            RestartedUpdater = appModeSettings.IsRestartedUpdater;
            Automatic = appModeSettings.IsAutomaticMode;
            PackageLocation = appModeSettings.PackageLocation;

            ProductSettings = container.ResolveProductSpecificSettings();
            RegistryHelper = container.ResolveRegistryHelper();
            FileSystemHelper = container.ResolveFileSystemHelper();
            AssemblyHelper = container.ResolveAssemblyHelper();
            MessageService = container.ResolveMessageService();
            ProcessHelper = container.ResolveProcessHelper();
            PendoHelper = container.ResolvePendoHelper();

            // When the caller is ProjectCompiler, construction stops below. The debug flag,
            // registry status, SettingsProvider and Logger are then never set, so path properties
            // and logging can't be used on that instance.
            var calleeAssemblyName = AssemblyHelper.GetCallingAssemblyName().ToUpperInvariant();
            var currentDomainFriendlyName = AppDomain.CurrentDomain.FriendlyName.ToUpperInvariant();
            if (calleeAssemblyName == "ProjectCompiler".ToUpperInvariant()
                || currentDomainFriendlyName == "ProjectCompiler.exe".ToUpperInvariant())
            {
                return;
            }

            // First consult registry for IsDebugMode
            GetDebugMode();

            ShouldKeepInstallStatus = false;

            // The service-driven install mode does not set the InProgress status.
            if (Mode != InstallationInfoMode.MustInstallFromService)
            {
                // Set Indicator that this was installing
                SetInstallInProgressFlag();
            }

            // Delete any obsolete values created by mistake by this or previous version
            RegistryHelper.DeleteObsoleteRegistryValues();

            SettingsProvider = container.ResolveSettingsProvider();
            // InitializePathValues must succeed before any path property is read; on failure the
            // failed status is recorded and no logger is created.
            CriticalFailure = !SettingsProvider.InitializePathValues();
            if (CriticalFailure)
            {
                SetInstallFailedFlag("N/A", "N/A", "Error Initializing Path Values");
                return;
            }

            // Running as the system account on a non-server machine logs to a local service log
            // and skips both serial loading and ValidateSettings. SerialNumber therefore stays
            // null, and Phone returns the combined text with both country numbers.
            if (container.ResolveSystemHelper().IsRunningAsSystem() && !SettingsProvider.IsRallatoServer)
            {
                // Updater Running in Workstation mode. Store the logs in local (client) machine.
                Logger = new Logger(Path.Combine(SettingsProvider.EXEPath, "Logs"), "UpdaterServiceMode.log",
                    ProductSettings.ProductName, SettingsProvider.WSName);
                container.RegisterDefaultLogger(Logger);
            }
            else
            {
                // Otherwise the log goes under COMMONPath\Doc\Exports. The Logger has to exist
                // before InitSerialNumber, which logs when no valid serial is found.
                Logger = new Logger(Path.Combine(SettingsProvider.COMMONPath, "Doc\\Exports"), "Updater.log",
                    ProductSettings.ProductName, SettingsProvider.WSName);
                container.RegisterDefaultLogger(Logger);

                // Get the Serial Number from the settings file, or from the database if the file has no valid one.
                InitSerialNumber();

                ValidateSettings();
                if (CriticalFailure)
                {
                    SetInstallFailedFlag("N/A", "N/A", "CriticalFailure Flag is True on InstallationInfo Constructor");
                    return; // Invalid settings do not allow to continue
                }
            }

            var regWhetherThereAreMsgsFromPreviousSilentRun = RegistryHelper.GetProductRegistryValue("Install",
                "PendingMessages", "", true);

            // A value of "1" marks messages left by an earlier silent run. They are acknowledged
            // only in an interactive run, and the value is then deleted so they are shown once.
            if (regWhetherThereAreMsgsFromPreviousSilentRun == "1" && !SettingsProvider.IsSilentMode)
            {
                MessageService.AcknowledgeMessagesFromPreviousSilentRun(Phone);
				RegistryHelper.DeleteProductRegistryObject(Registry.LocalMachine, "Install", "PendingMessages");
            }

            // These defaults are reached only when no early return happened; otherwise
            // OfficeHasCSP and HasInternetConnection keep the bool default false.
            OfficeHasCSP = true;
            HasInternetConnection = true;
            DialogExit = DialogExitType.NONE;
            ActionList = null;
            LocalUpdateList = null;
            ActionListState = ActionListStates.NONE;
        }
		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// Closes the logger first, then clears InstallStatus subject to the conditions in
		/// ClearInstallStatusFlag.
		/// </summary>
		public void Close()
		{
			if (Logger != null)
			{
				Logger.Close();
			}
			ClearInstallStatusFlag();
		}
		#endregion

		#region INTERNAL PROPERTIES AND METHODS

		internal string Phone
		{
			get
			{
				// With a valid serial it returns the Canada number when IsCanadaInstallation holds
				// and the US number otherwise. Without one, for example when serial loading was
				// skipped, it returns both numbers labelled by country.
				return (ValidSerialNumber ? (IsCanadaInstallation ? "800.555.0142" : "800.555.0199") : "800.555.0199 (US), 800.555.0142 (CAN)");
			}
		}

		internal bool OfficeHasCSP { get; set; }
		internal bool HasInternetConnection { get; set; }
		internal bool EligibilityExceptionThrown { get; set; }
		internal bool ValidSerialNumber
		{
			get
			{
				return SerialNumberProvider != null && SerialNumberProvider.IsValidSerialNumber;
			}
		}

		/// <summary>
		/// This is the patches file in the install folder; ValidateSettings checks it except for
		/// service-driven installs on a non-server.
		/// </summary>
		internal string CommonPatchesFile
		{
			get { return Path.Combine(SettingsProvider.InstallPath, UPDATES_FILENAME); }
		}
		internal string StagingPatchesFile
		{
			get { return Path.Combine(SettingsProvider.StagingPath, UPDATES_FILENAME); }
		}
		internal string WkstnPatchesFile
		{
			// This is the copy of the patches file kept under EXEPath\Logs on the workstation.
			get { return Path.Combine(SettingsProvider.EXEPath, "Logs", UPDATES_FILENAME); }
		}
		internal string OnRebootTxtFile
		{
			get { return Path.Combine(SettingsProvider.EXEPath, "Logs", ONREBOOT_FILENAME); }
		}
		internal string OnRebootLogFile
		{
			get { return Path.Combine(SettingsProvider.EXEPath, "Logs", ONREBOOTLOG_FILENAME); }
		}

		internal string TempFile
		{
			get
			{
				// In the CD mode the user-picked file is returned as the temp file, so the value
				// is null until CdPickedFile has been set.
				if (Mode == InstallationInfoMode.UiModeFromCd)
				{
					return CdPickedFile;
				}

				return Path.Combine(SettingsProvider.InstallPath, UPDTEMP_FILENAME);
			}
		}

		public string GetInstallVersion()
		{
			return SettingsProvider.InstallVer;
		}

		internal string SettingsFile
		{
			get
			{
				return Path.Combine(SettingsProvider.InstallPath, SETTINGS_FILENAME);
			}
		}

		/// <summary>
		/// This and the three properties after it return bare file names without a folder.
		/// </summary>
		internal string WorkstationPackageFile
		{
			get { return WKSTN_PKG_FILE; }
		}

		internal string WorkstationPackageFileForInstall
		{
			get { return WKSTN_I_PKG_FILE; }
		}

		internal string ServerPackageFile
		{
			get { return SRVR_PKG_FILE; }
		}

		internal string ServerPackageFileForInstall
		{
			get { return SRVR_I_PKG_FILE; }
		}

		internal bool IsAutoMode
		{
			get { return Automatic; } // Command Line Mode
		}

		internal bool IsInstallTypeUndetermined       // installed type was set in PathPick dialog, but we will double check here
		{
			get
			{
				// The check is case-insensitive: "Workstation" or "serverandwkstn" count as
				// determined, while an empty or unknown type such as "Client" returns true.
				var type = SettingsProvider.InstallType.ToUpperInvariant();
				return (type != "SERVER" && type != "SERVERANDWKSTN" && type != "WORKSTATION");
			}
		}

		internal ActionListStates ActionListState { get; set; }
		public bool IsRallatoServer => SettingsProvider.IsRallatoServer;

		public bool IsRallatoWorkstation => SettingsProvider.IsRallatoWorkstation;

		internal void ValidateSettings()
		{
			// Because && binds tighter than ||, each folder (InstallPath and EXEPath + "Logs")
			// fails only when it is missing and CreateDirectory also fails. Either failure sets
			// CriticalFailure.
			if (!FileSystemHelper.DirectoryExists(SettingsProvider.InstallPath) && !FileSystemHelper.CreateDirectory(SettingsProvider.InstallPath) || !FileSystemHelper.DirectoryExists(SettingsProvider.EXEPath + @"Logs") && !FileSystemHelper.CreateDirectory(SettingsProvider.EXEPath + @"Logs"))
			{
				CriticalFailure = true;
				return;
			}

			var patchesFileHelper = IocContainer.ResolvePatchesFileHelper();
			// The support number is handed to the helper before any validation runs.
			patchesFileHelper.SetSupportPhoneNumber(Phone);

			// First Validate Common or Staging Package File
			// If Mode is Silent, Validate Patches.enc on Staging folder
			var filePath = CommonPatchesFile;
			// Service-driven installs on a non-server machine validate the staging copy instead of
			// the common file.
			if (Mode == InstallationInfoMode.MustInstallFromService && !SettingsProvider.IsRallatoServer)
			{
				filePath = StagingPatchesFile;
			}

			// The chosen file is passed as both the first and the second argument here. The
			// workstation copy is checked next, with the chosen file as its second argument, and
			// either failure sets CriticalFailure and ends validation.
			if (!patchesFileHelper.ValidatePatchesFile(filePath, filePath, WkstnPatchesFile))
			{
				CriticalFailure = true;
				return;
			}

			// Always Validate Copied Package file from Service to Workstation
			if (!patchesFileHelper.ValidatePatchesFile(WkstnPatchesFile, filePath, WkstnPatchesFile))
			{
				CriticalFailure = true;
				return;
			}
		}

		public bool GetDebugMode()
		{
			// Only the exact string "1" enables debug mode; the fallback passed for a missing
			// value is "0".
			IsDebugMode = RegistryHelper.GetProductRegistryValue("Install", "debug", "0") == "1";
			return IsDebugMode;
		}

		public string GetDatabasePath()
		{
			return SettingsProvider.DATAPath;
		}

		public string GetEXEPath()
		{
			return SettingsProvider.EXEPath;
		}

		public string GetCommonPath()
		{
			return SettingsProvider.COMMONPath;
		}

		public string GetInstallPath()
		{
			return SettingsProvider.InstallPath;
		}

		internal void InitSerialNumber()
		{
			// The provider is created once and reused on later calls.
			if (SerialNumberProvider == null)
			{
				SerialNumberProvider = IocContainer.GetSerialNumberProvider(SettingsFile);
			}

			// The file is tried first. The database is consulted only when the file gives no valid
			// serial, and a database exception is swallowed, so the serial simply stays invalid.
			SerialNumberProvider.TryGetSerialNumberFromFile(out var serialNumber);
			if (!SerialNumberProvider.IsValidSerialNumber)
			{
				try
				{
					SerialNumberProvider.TryGetSerialNumberFromDB(out serialNumber);
				}
				catch
				{
					// ignored
				}
			}

			if (SerialNumberProvider.IsValidSerialNumber)
			{
				// Valid non-learning serials are stored uppercased, while learning serials keep
				// their case.
				if (!SerialNumberProvider.IsLearningSerialNumber)
				{
					serialNumber = serialNumber.ToUpperInvariant();
				}

			}
			else
			{
				// Logger must exist here; the constructor creates it before calling this method.
				Logger.LogThis("Could not load serial number from file or DB.", false);
				serialNumber = string.Empty;
			}

			SerialNumber = serialNumber;
		}

		internal void UpdateSerialNumberInAutoDlSettings()
		{
			// SerialNumberProvider is used without a null check, so InitSerialNumber must have run
			// first.
			if (SerialNumberProvider.IsValidSerialNumber && SerialNumberProvider.UpdateAutoDLSettingsSerial)
			{
				SerialNumberProvider.WriteSerialNumberToAutoDlSettings(SerialNumber);
			}
		}

		public void ClearInstallStatusFlag()
		{
			// As soon as we close the InstallationInfo (UMNotification/UM Closed) remove the InstallStatus registry from the server
			// UNLESS we are in UMNotification AND there is an UpdateManager visible. In that situation we want to keep the 
			// InstallStatus so that Control PHone doesn't start the updater.
			if (AssemblyHelper.GetCallingAssemblyName().ToUpperInvariant() == "UMNotification".ToUpperInvariant() || AppDomain.CurrentDomain.FriendlyName.ToUpperInvariant() == "UMNotification.exe".ToUpperInvariant())
			{
				// The status is kept when the caller is UMNotification and an UpdateManager or
				// UpdateManagerCore process is running.
				if (ProcessHelper.IsProcessRunning("UpdateManager") || ProcessHelper.IsProcessRunning("UpdateManagerCore"))
				{
					return;
				}
			}

			if (ShouldKeepInstallStatus)
			{
				return;
			}

			// A "Failed" status, in any letter case, is never cleared here, so a failure recorded
			// by SetInstallFailedFlag outlives Close; any other value is deleted.
			if (string.Compare(RegistryHelper.GetProductRegistryValue("Install", "InstallStatus", "", true),
				"Failed", StringComparison.InvariantCultureIgnoreCase) != 0)
			{
				RegistryHelper.DeleteProductRegistryObject(Registry.LocalMachine, "Install", "InstallStatus");
			}
		}

		internal void SetInstallInProgressFlag()
		{
			RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "Install", "InstallStatus", "InProgress");
			// Removes a failure date left by an earlier failed run so it doesn't sit next to the
			// new InProgress status.
			RegistryHelper.DeleteProductRegistryObject(Registry.LocalMachine, "Install", "InstallStatusFailedDt");
		}

		/// <summary>
		/// Set the Install Status Flag to "Failed", log the failure to a Pendo event
		/// </summary>
		/// <param name="targetVersion">The version attempting to be installed</param>
		/// <param name="packageId">The Package ID of the update</param>
		/// <param name="errorMessage">The error that triggered the failure</param>
		public void SetInstallFailedFlag(string targetVersion, string packageId, string errorMessage)
		{
			// get the date
			var dt = DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
			// set the InstallStatusFailedDt
			RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "Install", "InstallStatusFailedDt", dt);
			// set the InstallStatus Flag to Failed
			RegistryHelper.SetProductRegistryObject(Registry.LocalMachine, "Install", "InstallStatus", "Failed");
			// get the installed version
			var installedVersion = RegistryHelper.GetRegistryObject(Registry.LocalMachine, "General", "Installed Version").ToString();
			// Get the machine name:
			var wsName = RegistryHelper.GetRegistryObject(Registry.LocalMachine, "General", "ServerMachineName").ToString();
			// log the error to Pendo
			PendoHelper.PublishUpdateManagerErrorToPendo(Logger, installedVersion, targetVersion, wsName, packageId, errorMessage);
		}
		#endregion
	}
}
