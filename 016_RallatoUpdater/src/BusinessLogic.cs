using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Pelnero.Common.Services.Url;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;
using Rallato.Updater.Properties;
using Rallato.Updater.UpdateService;
using Rallato.Updater.UpdaterServiceClient;
using CertValidator;
using Rallato.Common;

namespace Rallato.Updater
{
    public class BusinessLogic
    {
        /// <summary>
        /// Key given to the URL service to look up the update-check web service address;
        /// QueryUpdatesAvailable resolves it on every query.
        /// </summary>
        private const string update_check = "update_check";
        private const string AVAILABLE_TO_ALL_PL_LIST_MARKER = "<OPENTOALLNOW>";
        private readonly InstallationInfo m_info;
        /// <summary>
        /// Set by the first installed package in this instance that asks for RestartPatcher, so at
        /// most one UpdateManager.exe relaunch line is appended to the OnReboot file per instance.
        /// </summary>
        private bool AlreadyFlaggedToRelaunch;
        /// <summary>
        /// This flag and the next are set by StopPelneroModules when a stopped process asked to be
        /// relaunched; each is cleared once a LAUNCH line has been written for it, either at the
        /// end of ProcessActionList or in LaunchUpdatesThatNeedToBeInstalledNow.
        /// </summary>
        private bool needWebSyncReminderRestart;
        private bool needQuickLaunchRestart;
        private readonly ILaunchApplicationService LaunchApplicationService;
        private readonly IProductSpecificSettings ProductSettings;
        private readonly IFileSystemHelper FileSystemHelper;
        private readonly IObfuscationService ObfuscationService;
        private readonly IRegistryHelper RegistryHelper;
        private readonly IMessageService MessageService;
        private readonly ILogger Logger;
        private readonly ISettingsProvider SettingsProvider;
        private readonly IIniSettingsAdapter IniSettingsAdapter;
        private readonly IFolderNameResolver FolderNameResolver;
        private readonly IProcessHelper ProcessHelper;
        private readonly IPatchesFileHelper PatchesFileHelper;
        private readonly IUpdatesListFilterer UpdatesListFilterer;
        private readonly IUrlService urlService;
        private readonly IPendoHelper pendoHelper;
        /// <summary>
        /// True until the first LaunchUpdatesThatNeedToBeInstalledNow call on this instance, which
        /// shows UpdateStatusDisplay instead of installing directly; ProcessInstallAutoUpdates
        /// clears it first so installs run without that dialog.
        /// </summary>
        private bool bRunStatusDialogOnce = true;
        /// <summary>
        /// Cache behind the ProductID property; it stays empty when the installation type maps to
        /// no product, so the property recomputes on every read in that case.
        /// </summary>
        private string productID = string.Empty;
        /// <summary>
        /// Counts pick-list downloads that failed during one BuildAvailableUpdatesList pass; that
        /// method shows a single summary error and then resets it to zero.
        /// </summary>
        private int failedPlFilesCount;

        /// <summary>
        /// Resolves every helper from the InstallationInfo's container, then checks the install
        /// type and the EXE path. Neither check throws: each records an install-failed flag, sets
        /// PelneroInUndeterminedState for the caller to test, and reports its text either to the
        /// log (in the two must-install modes, which run without UI) or in an error box. Both
        /// checks can fire during one construction.
        /// </summary>
        public BusinessLogic(InstallationInfo instinfo)
        {
            m_info = instinfo;
            Logger = m_info.IocContainer.ResolveDefaultLogger();
            ProductSettings = m_info.IocContainer.ResolveProductSpecificSettings();
            RegistryHelper = m_info.IocContainer.ResolveRegistryHelper();
            MessageService = m_info.IocContainer.ResolveMessageService();
            LaunchApplicationService = m_info.IocContainer.ResolveLaunchApplicationService();
            FileSystemHelper = m_info.IocContainer.ResolveFileSystemHelper();
            ObfuscationService = m_info.IocContainer.ResolveObfuscationService();
            SettingsProvider = m_info.IocContainer.ResolveSettingsProvider();
            IniSettingsAdapter = m_info.IocContainer.ResolveDefaultIniSettingsAdapter();
            FolderNameResolver = m_info.IocContainer.ResolveFolderNameResolver();
            ProcessHelper = m_info.IocContainer.ResolveProcessHelper();
            PatchesFileHelper = m_info.IocContainer.ResolvePatchesFileHelper();
            UpdatesListFilterer = m_info.IocContainer.ResolveUpdatesListFilterer();
            // PatchesFile starts as the common patches path;
            // CheckForUpdatesThatNeedToBeInstalledNow and LaunchUpdatesThatNeedToBeInstalledNow
            // test whether it exists.
            PatchesFile = m_info.CommonPatchesFile;
            ThreadAbortProcess = false;
            PelneroInUndeterminedState = false;
            AvailabilityStatus = WebServiceStatus.StartingValue;
            // The static IocContainer is a new container, separate from m_info.IocContainer,
            // replaced each time an instance is built; only the URL service and the tracker helper
            // are resolved from it.
            IocContainer = new IocContainer();

            urlService = IocContainer.ResolveUrlService();
            pendoHelper = IocContainer.ResolvePendoHelper();

            if (m_info.IsInstallTypeUndetermined)
            {
                m_info.SetInstallFailedFlag("N/A", "N/A", "InstallType is Undetermined");
                PelneroInUndeterminedState = true;
                string returnText = $"The install type for this computer is missing or corrupted and could not be corrected.  Please contact {ProductSettings.PMName} Support at {m_info.Phone}.";
                if ((m_info.Mode == InstallationInfoMode.CheckForMustInstallOnly)
                    || (m_info.Mode == InstallationInfoMode.DoMustInstallOnly))
                {
                    Logger.LogThis(returnText, false);
                }
                else
                {
                    MessageService.ShowError(returnText);
                }
            }

            if (string.IsNullOrWhiteSpace(SettingsProvider.EXEPath))
            {
                m_info.SetInstallFailedFlag("N/A", "N/A", "EXEPath is Null or Empty");
                PelneroInUndeterminedState = true;
                string returnText = $"The {ProductSettings.ProductName} cannot determine the path to the {ProductSettings.PMName} program files.  This is required to determine which updates need to be applied.  Please contact {ProductSettings.PMName} Support at {m_info.Phone} to correct the issue.";
                if ((m_info.Mode == InstallationInfoMode.CheckForMustInstallOnly)
                    || (m_info.Mode == InstallationInfoMode.DoMustInstallOnly))
                {
                    Logger.LogThis(returnText, false);
                }
                else
                {
                    MessageService.ShowError(returnText);
                }
            }
        }

        /// <summary>
        /// Static, so it is shared by all instances and holds whatever the most recent constructor
        /// call created.
        /// </summary>
        public static IIocContainer IocContainer { get; private set; }

        /// <summary>
        /// Result of the last update query and list build; starts at StartingValue, is set by
        /// QueryUpdatesAvailable and BuildAvailableUpdatesList, and is read by the discovery and
        /// eligibility steps.
        /// </summary>
        public WebServiceStatus AvailabilityStatus { get; set; }

        /// <summary>
        /// Raised through FireFileStatusChangedEvent with a caption and a status line for each step
        /// of download, unpack, install and verify.
        /// </summary>
        public event Rallato.Updater.MiscClasses.FileStatusChanged FileStatusChangedEvent;

        /// <summary>
        /// Forwarded from the HTTP downloader's progress; a final 100 percent marquee event is sent
        /// whenever the downloader is released.
        /// </summary>
        public event Rallato.Updater.MiscClasses.UpdateProgressPercentDone DownloadPercentDoneEvent;

        public event Rallato.Updater.MiscClasses.UpdateProgressPercentDone UnpackPercentDoneEvent;

        public string PatchesFile { get; set; }

        /// <summary>
        /// Checked after each web service response: when true, QueryUpdatesAvailable and
        /// QueryUserEligibility send even a successful response through their failure branch.
        /// </summary>
        public bool ThreadAbortProcess { get; set; }

        /// <summary>
        /// Set by the constructor when the install type or the EXE path can't be determined.
        /// </summary>
        public bool PelneroInUndeterminedState { get; private set; }

        /// <summary>
        /// This flag, IsFileDropDelayedExecute and IsFileDropSourceFileChecksumError are reset at
        /// the start of InstallAnUpdate and set while file drops run; InstallAnUpdate reads the
        /// missing and checksum flags to report problems, and DoProgramsToRunInstructions reads the
        /// delayed flag to defer program launches.
        /// </summary>
        private bool IsFileDropSourceFileMissing { get; set; }

        public bool IsFileDropDelayedExecute { get; private set; }

        private bool IsFileDropSourceFileChecksumError { get; set; }

        /// <summary>
        /// Maps the installation type to the product identifier sent to the update-check service,
        /// computing it on first use and caching only a non-empty result.
        /// </summary>
        private string ProductID
        {
            get
            {
                if (string.IsNullOrWhiteSpace(productID))
                {
                    productID = GetProductSearchPathFromProductId();
                }
                return productID;
            }
        }

        /// <summary>
        /// Shows AutoUpdateSetup modally; returns 0 only when it closes with OK, otherwise -1.
        /// </summary>
        public int SettingsDialog()
        {
            AutoUpdateSetup dgAutoUpdateSetup = new AutoUpdateSetup(m_info);
            if (dgAutoUpdateSetup.ShowDialog() != DialogResult.OK)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Command-line path that records the current version. Under the SYSTEM account no UI is
        /// shown: it pulls the patches and auto-download settings files into the staging folder,
        /// reads the proc code version, and only when both files arrived and the settings validate
        /// does it query eligibility and send that version. Otherwise it opens
        /// CheckingUpdatesProgressBar with the ValidateEligibility feature. Always returns 0.
        /// </summary>
        public int QUEwithDialog()
        {
            Logger.LogThis("***Communicating new version to system -- launching directly from command-line.", false);

            if (m_info.IocContainer.ResolveSystemHelper().IsRunningAsSystem())
            {
                // Both downloads are assigned before the test, so each is attempted even when the
                // other fails.
                bool isGetServerPatchesFileSuccessfull = GetServerPatchesFile();
                bool isGetAutoDlSettingFileSuccessfull = GetAutoDlSettingFile();
                string versionString = GetProcCodeVersion();
                if (isGetServerPatchesFileSuccessfull && isGetAutoDlSettingFileSuccessfull
                    && AreInstallationInfoSettingsValid())
                {
                    QueryUserEligibility();
                    UpdateProcCodeVersionInSiebel(m_info.SerialNumber, versionString);
                }
            }
            else
            {
                CheckingUpdatesProgressBar dgChecking = new CheckingUpdatesProgressBar(m_info, this);
                m_info.Feature = UpdaterFeature.ValidateEligibility;
                dgChecking.ShowDialog();
            }
            return 0;
        }

        /// <summary>
        /// Sends a named install file through the tracker helper using this instance's logger.
        /// </summary>
        public void SendFileToTracker(string eventName, string fileToSend)
        {
            pendoHelper.SendInstallFileToPendo(Logger, eventName, fileToSend);
        }
        /// <summary>
        /// Builds the tracker event name from region, server or workstation role and learning
        /// edition, prefixes the data with the UI or silent mode, and sends either the data alone
        /// or the data together with a log file. Any exception is only logged, so a tracking
        /// failure never reaches the caller.
        /// </summary>
        public void SimpleTrackerCall(string eventData)
        {
            try
            {
                //check for registry value Install\GI_TrackerLog
                string logFile = RegistryHelper.GetProductRegistryValue("Install", "GI_TrackerLog", string.Empty);
                // The registry entry is deleted as soon as it is read, so a tracker log file named
                // there is attached to one event and later calls send their data alone.
                RegistryHelper.DeleteProductRegistryObject(Microsoft.Win32.Registry.LocalMachine, "Install", "GI_TrackerLog");

                // For example, a Canada learning install on a server gives
                // "RALLATOInstall_LE_CAN_UPG_SRVR_PKG".
                string eventName = m_info.IsCanadaInstallation ? "CAN_" : "US_";
                eventName = m_info.IsRallatoServer
                    ? eventName + "UPG_SRVR_PKG"
                    : eventName + "UPG_WKST_PKG";
                eventName = m_info.IsLearningInstallation
                    ? "LE_" + eventName
                    : eventName;
                // As another example, a US workstation install that is not a learning edition ends
                // as "RALLATOInstall_US_UPG_WKST_PKG".
                eventName = "RALLATOInstall_" + eventName;

                //Append the mode the installation is in for this event.
                eventData = m_info.IsAutoMode
                    ? "Mode:Silent" + Environment.NewLine + eventData
                    : "Mode:UI" + Environment.NewLine + eventData;

                //Send the data to the tracker.
                if (string.IsNullOrWhiteSpace(logFile))
                {
                    pendoHelper.SendInstallEventToPendo(Logger, eventName, eventData);
                }
                else
                {
                    pendoHelper.SendInstallFileToPendo(Logger, eventName, logFile, eventData);
                }
            }
            catch (Exception ex)
            {
                Logger.LogThis("***Communicating install log to system -- Error: " + ex.Message + " -- .", false);
            }
        }

        /// <summary>
        /// Main check-and-install flow. It marks the auto-check status InProgress with the time and
        /// workstation name, first installs any must-install-now updates and stops if there were
        /// some, then discovers updates (from a CD package or the web service), builds the filtered
        /// list, checks eligibility and marks the check Successfull. In auto mode the list is
        /// processed silently and the manager UI opens only when something still needs attention;
        /// in other modes the manager UI opens directly.
        /// </summary>
        public void ProcessDownloads()
        {
            AutoDownloadSettingsProvider autoDownloadSettingsProvider =
                new AutoDownloadSettingsProvider(m_info.SettingsFile, m_info.IocContainer);
            autoDownloadSettingsProvider.WriteCheckForUpdateStatus(
                AutoCheckForUpdateStatuses.InProgress);
            autoDownloadSettingsProvider.WriteCheckForUpdateDateAndTime(DateTime.Now);
            autoDownloadSettingsProvider.WriteWorkstationsName(SettingsProvider.WSName);

            bool isPendingUpdate = ProcessPendingUpdates();

            // A pending must-install run, or a failed or aborted discovery, ends the flow here;
            // the status stays InProgress unless discovery already wrote Failed.
            if (isPendingUpdate || !IsUpdateDiscoveredFromPromptOrAutoCheck(autoDownloadSettingsProvider))
            {
                return;
            }

            // Errors while copying the serial number into the auto-download settings are swallowed
            // so they don't stop the check.
            try
            {
                m_info.UpdateSerialNumberInAutoDlSettings();
            }
            catch { }

            BuildAvailableUpdatesList();

            // Eligibility is checked after the list is built here, so the non-CSP filter inside
            // BuildAvailableUpdatesList uses whatever OfficeHasCSP held before this call;
            // BuildAutoUpdatesAvailable queries eligibility first.
            SetUserEligibilityStatus();

            // Written even when the eligibility query failed, because SetUserEligibilityStatus
            // returns no result.
            autoDownloadSettingsProvider.WriteCheckForUpdateStatus(
                AutoCheckForUpdateStatuses.Successfull);
            autoDownloadSettingsProvider.WriteCheckForUpdateDateAndTime(DateTime.Now);
            if (m_info.IsAutoMode)
            {
                PelneroUpdater pelneroUpdater = new PelneroUpdater(m_info);
                Logger.LogThis("Silently processing list of updates found according to the AUTO mode settings.", false);
                // The two flags come from the auto-download settings file; the updater form's
                // DialogResult then decides whether the resulting action list is processed.
                pelneroUpdater.SilentlyProcessList(autoDownloadSettingsProvider.IsAutoDownloadEnaled(), autoDownloadSettingsProvider.IsAutoInstallEnabled());
                if ((pelneroUpdater.DialogResult == DialogResult.OK)
                    || (pelneroUpdater.DialogResult == DialogResult.Yes))
                {
                    ProcessActionList();
                }

                // Even after silent processing, the UI opens when unsuspended, uninstalled updates
                // remain or when connection, serial number or eligibility problems were recorded.
                if (NeedToShowUpdateManagerUI())
                {
                    ShowPelneroUpdaterForm(new PelneroUpdater(m_info));
                }
            }
            else
            {
                ShowPelneroUpdaterForm(new PelneroUpdater(m_info));
            }
        }

        /// <summary>
        /// Temporarily switches InstallationInfo to CheckForMustInstallOnly with Automatic set, so
        /// the check logs instead of showing UI. When updates must be installed now, it moves to
        /// DoMustInstallOnly and installs them, and the saved mode and Automatic values are not put
        /// back; otherwise both are restored. Returns true only in the first case.
        /// </summary>
        private bool ProcessPendingUpdates()
        {
            bool isPendingUpdate = false;
            InstallationInfoMode _mode = m_info.Mode;
            bool _automatic = m_info.Automatic;
            m_info.Mode = InstallationInfoMode.CheckForMustInstallOnly;
            m_info.Automatic = true;
            //There are updates that need to be installed NOW
            if (CheckForUpdatesThatNeedToBeInstalledNow() < 0)
            {
                isPendingUpdate = true;
                m_info.Mode = InstallationInfoMode.DoMustInstallOnly;
                LaunchUpdatesThatNeedToBeInstalledNow();
            }
            else
            {
                m_info.Mode = _mode;
                m_info.Automatic = _automatic;
            }

            return isPendingUpdate;
        }

        /// <summary>
        /// Returns whether the flow should go on to build the list. In CD mode that means a package
        /// file was chosen; otherwise the web service is queried either behind
        /// CheckingUpdatesProgressBar (UI) or directly (auto mode), and an ABORT exit or an Unknown
        /// service status writes Failed to the auto-download settings and returns false.
        /// </summary>
        private bool IsUpdateDiscoveredFromPromptOrAutoCheck(AutoDownloadSettingsProvider autoDownloadSettingsProvider)
        {
            bool isUpdateDiscovered = true;
            if (m_info.Mode == InstallationInfoMode.UiModeFromCd)
            {
                ProcessInFromCDMode();
                isUpdateDiscovered = !string.IsNullOrWhiteSpace(m_info.CdPickedFile);
            }
            else
            {
                if (!m_info.IsAutoMode)
                {
                    CheckingUpdatesProgressBar dgChecking = new CheckingUpdatesProgressBar(m_info, this);
                    m_info.Feature = UpdaterFeature.CheckUpdateList;
                    dgChecking.ShowDialog();
                }
                else
                {
                    QueryUpdatesAvailable();
                }
                if (m_info.DialogExit == DialogExitType.ABORT)
                {
                    autoDownloadSettingsProvider.WriteCheckForUpdateStatus(AutoCheckForUpdateStatuses.Failed);
                    isUpdateDiscovered = false;
                }
                // Unknown is set by QueryUpdatesAvailable when the service gave a null response;
                // here it also forces DialogExit to ABORT so later readers see the abort.
                if (AvailabilityStatus == WebServiceStatus.Unknown)
                {
                    if (!m_info.IsAutoMode)
                    {
                        MessageService.ShowError("The update process encountered an unknown error. Please re-try at a later time");
                    }
                    autoDownloadSettingsProvider.WriteCheckForUpdateStatus(AutoCheckForUpdateStatuses.Failed);
                    m_info.DialogExit = DialogExitType.ABORT;
                    isUpdateDiscovered = false;
                }
            }

            return isUpdateDiscovered;
        }

        /// <summary>
        /// Acts only when filtered updates exist. CD mode skips the online eligibility query and
        /// marks success; otherwise eligibility is queried behind a progress dialog in UI mode or
        /// directly in auto mode. With any other status nothing is queried and DialogExit is left
        /// as it is.
        /// </summary>
        private void SetUserEligibilityStatus()
        {
            if ((AvailabilityStatus == WebServiceStatus.PostFilterUpdatesAreAvailable) &&
                (m_info.Mode == InstallationInfoMode.UiModeFromCd))
            {
                m_info.DialogExit = DialogExitType.SUCCESS;
            }
            else if (AvailabilityStatus == WebServiceStatus.PostFilterUpdatesAreAvailable)
            {
                if (!m_info.IsAutoMode)
                {
                    CheckingUpdatesProgressBar dgChecking = new CheckingUpdatesProgressBar(m_info, this);
                    m_info.Feature = UpdaterFeature.ValidateEligibility;
                    dgChecking.ShowDialog();
                }
                else
                {
                    QueryUserEligibility();
                }
            }
        }

        /// <summary>
        /// Picks the package file for CD mode from PackageLocation, or from the executable's
        /// startup folder when that is blank. Exactly one *.package file is taken without asking;
        /// none or several open a file dialog, and with several the first match is suggested.
        /// </summary>
        private void ProcessInFromCDMode()
        {
            string pkgPath = string.IsNullOrWhiteSpace(m_info.PackageLocation) ? Application.StartupPath : m_info.PackageLocation;
            string[] pkgFiles = FileSystemHelper.GetDirectoryFiles(pkgPath, "*.package", System.IO.SearchOption.TopDirectoryOnly).ToArray();
            if ((pkgFiles == null) || (pkgFiles.Length == 0))
            {
                ShowOpenPackageFileDialog(pkgPath);
            }
            else if (pkgFiles.Length == 1)
            {
                m_info.CdPickedFile = pkgFiles[0];
            }
            else if (pkgFiles.Length > 1)
            {
                ShowOpenPackageFileDialog(pkgPath, pkgFiles[0]);
            }

            // Resets the current directory to EXEPath with its trailing backslash removed,
            // whichever branch ran.
            FileSystemHelper.SetCurrentDirectory(SettingsProvider.EXEPath.TrimEnd(new char[] { '\\' }));
        }

        /// <summary>
        /// The dialog accepts only an existing .package file; cancelling leaves CdPickedFile unset
        /// and sets DialogExit to ABORT.
        /// </summary>
        private void ShowOpenPackageFileDialog(string packagePath, string suggestedPackageFileName = "")
        {
            var dgOpenPackageFile = new Microsoft.Win32.OpenFileDialog();
            dgOpenPackageFile.InitialDirectory = packagePath;
            dgOpenPackageFile.CheckFileExists = true;
            dgOpenPackageFile.CheckPathExists = true;
            dgOpenPackageFile.Multiselect = false;
            dgOpenPackageFile.Title = ProductSettings.ProductName;
            dgOpenPackageFile.Filter = ProductSettings.PMName + " Package File|*.package";
            dgOpenPackageFile.FileName = System.IO.Path.GetFileName(suggestedPackageFileName);
            // ShowDialog returns a nullable bool, so a null result is handled like cancel.
            if (dgOpenPackageFile.ShowDialog().GetValueOrDefault(false))
            {
                m_info.CdPickedFile = dgOpenPackageFile.FileName;
            }
            else
            {
                m_info.DialogExit = DialogExitType.ABORT;
            }
        }

        /// <summary>
        /// Counts updates that are neither suspended nor installed. For example, five local updates
        /// with two suspended and one installed leave 2, so the UI is needed; an update both
        /// suspended and installed is subtracted once. The UI is also needed with nothing left when
        /// there was no Internet connection, the serial number is invalid or the eligibility check
        /// threw.
        /// </summary>
        private bool NeedToShowUpdateManagerUI()
        {
            SuspendedUpdatesProvider suspendedUpdatesProvider =
                new SuspendedUpdatesProvider(m_info.SettingsFile, m_info.IocContainer);
            suspendedUpdatesProvider.Initialize(m_info.LocalUpdateList);

            List<string> suspendedUpdateIDs = suspendedUpdatesProvider.SuspendedUpdateIDs;
            int localUpdatesAvailable = m_info.LocalUpdateList.Count;
            foreach (LocalUpdateItem localUpdateItem in m_info.LocalUpdateList)
            {
                if (suspendedUpdateIDs.Contains(localUpdateItem.PKGCODE)
                    || (localUpdateItem.Installed))
                {
                    localUpdatesAvailable--;
                }
            }

            return (localUpdatesAvailable > 0)
                || !m_info.HasInternetConnection
                || !m_info.ValidSerialNumber
                || m_info.EligibilityExceptionThrown;
        }

        /// <summary>
        /// Shows the update manager form. Cancel ends here; Yes or OK switch the feature to
        /// ProcessActionList before the status dialog opens, and any other result opens the status
        /// dialog with the feature unchanged.
        /// </summary>
        private void ShowPelneroUpdaterForm(PelneroUpdater duForm)
        {
            duForm.ShowDialog();
            if (duForm.DialogResult == DialogResult.Cancel)
            {
                Logger.LogThis("UpdateManager canceled by user.", false);
                return;
            }

            if ((duForm.DialogResult == DialogResult.Yes)
                || (duForm.DialogResult == DialogResult.OK))
            {
                Logger.LogThis("Processing list of updates found.", false);
                m_info.Feature = UpdaterFeature.ProcessActionList;
            }

            UpdateStatusDisplay dgStatus = new UpdateStatusDisplay(m_info, this);
            dgStatus.ShowDialog();
        }

        /// <summary>
        /// Builds the list used for automatic installs: it queries updates and eligibility, builds
        /// the filtered list, then keeps only AutoInstall items that aren't suspended and that are
        /// hotfixes or, when not critical-only, major or minor updates whose category is enabled in
        /// the database. Installed items are not removed here, unlike in CheckAutoUpdatesAvailable.
        /// </summary>
        public void BuildAutoUpdatesAvailable(bool isCriticalOnly)
        {
            QueryUpdatesAvailable();
            QueryUserEligibility();
            BuildAvailableUpdatesList();

            // This first AutoInstall filter runs before the suspended-updates provider is created,
            // so the provider is initialized with the AutoInstall-only list.
            m_info.LocalUpdateList = m_info.LocalUpdateList.Where(x => x.AutoInstall == true).ToList();

            SuspendedUpdatesProvider suspendedUpdatesProvider = new SuspendedUpdatesProvider(m_info.SettingsFile, m_info.IocContainer);
            suspendedUpdatesProvider.Initialize(m_info.LocalUpdateList);

            var dbAccessHelper = m_info.IocContainer.ResolveDbAccessHelper();
            var isMinorUpdatesEnabled = dbAccessHelper.IsMinorUpdatesEnabled();
            var isMajorUpdatesEnabled = dbAccessHelper.IsMajorUpdatesEnabled();

            // Hotfixes pass regardless of isCriticalOnly or the database switches. For example,
            // with isCriticalOnly false, major enabled and minor disabled, a major update is kept
            // and a minor one dropped; with isCriticalOnly true only hotfixes remain.
            m_info.LocalUpdateList = m_info.LocalUpdateList
                .Where(x => x.AutoInstall 
                    && !suspendedUpdatesProvider.IsSuspended(x.PKGCODE) 
                    && (x.IsHotFixUpdate || !isCriticalOnly && (isMajorUpdatesEnabled && x.IsMajorUpdate || isMinorUpdatesEnabled && x.IsMinorUpdate)))
                .ToList();

            return;
        }

        /// <summary>
        /// Runs the same queries and filter as BuildAutoUpdatesAvailable but leaves LocalUpdateList
        /// as built and returns the count of matching items that are also not yet installed.
        /// </summary>
        public int CheckAutoUpdatesAvailable(bool isCriticalOnly)
        {
            QueryUpdatesAvailable();
            QueryUserEligibility();
            BuildAvailableUpdatesList();

            SuspendedUpdatesProvider suspendedUpdatesProvider = new SuspendedUpdatesProvider(m_info.SettingsFile, m_info.IocContainer);
            suspendedUpdatesProvider.Initialize(m_info.LocalUpdateList);

            var dbAccessHelper = m_info.IocContainer.ResolveDbAccessHelper();
            var isMinorUpdatesEnabled = dbAccessHelper.IsMinorUpdatesEnabled();
            var isMajorUpdatesEnabled = dbAccessHelper.IsMajorUpdatesEnabled();

            return m_info.LocalUpdateList
                .Count(x => x.AutoInstall && !x.Installed && !suspendedUpdatesProvider.IsSuspended(x.PKGCODE) 
                    && (x.IsHotFixUpdate || !isCriticalOnly && (isMajorUpdatesEnabled && x.IsMajorUpdate || isMinorUpdatesEnabled && x.IsMinorUpdate)));
        }

        /// <summary>
        /// Asks the update-check web service which updates exist for this product and installed
        /// version, writing the raw response data to TempFile for BuildAvailableUpdatesList to
        /// read. DialogExit starts at FAIL and becomes SUCCESS only after that file is written. An
        /// invalid serial number or blank product ID ends with InvalidUser, an exception with
        /// NoWebServiceAccess and HasInternetConnection false, and a null response with Unknown.
        /// </summary>
        public void QueryUpdatesAvailable()
        {
            m_info.DialogExit = DialogExitType.FAIL;
            SimulateUpdaterCrash("Do you want to simulate crash of Update Manager?");
            
            if (!m_info.ValidSerialNumber || string.IsNullOrWhiteSpace(ProductID))
            {
                AvailabilityStatus = WebServiceStatus.InvalidUser;
                return;
            }
            returnTuple webServiceResponse;
            try
            {
                UpdateCheckService upcsvc = new UpdateCheckService();
                upcsvc.Url=urlService.Get(update_check);
                Logger.LogThis("URL returned from the URL Service: "+urlService.Get(update_check),false);
                webServiceResponse = upcsvc.getAvailableUpdatesWithoutRegistrationCheck(ProductID, SettingsProvider.InstallVer);
            }
            catch (Exception ex)
            {
                //Presumably because of no connection - graceful fall
                Logger.LogThis("Web service not responding - probable loss of Internet connection. Error: " + ex.Message, false);
                AvailabilityStatus = WebServiceStatus.NoWebServiceAccess;
                m_info.HasInternetConnection = false;
                return;
            }

            //Simulate Null web response if necessary
            webServiceResponse = SimulateWebServiceNull("Would you like to simulate Available Updates web response null?", webServiceResponse);

            if (webServiceResponse == null)
            {
                Logger.LogThis("Web service gave invalid response.", false);
                AvailabilityStatus = WebServiceStatus.Unknown;
                return;
            }

            if (!webServiceResponse.succeeded || ThreadAbortProcess)
            {
                // When the call failed or an abort was requested, data containing "No Updates"
                // gives NoUpdates and anything else gives NoWebServiceAccess.
                AvailabilityStatus = webServiceResponse.data.Contains("No Updates")
                    ? WebServiceStatus.NoUpdates
                    : WebServiceStatus.NoWebServiceAccess;
                Logger.LogThis("Web service error: " + AvailabilityStatus, false);
                return;
            }

            Logger.LogThis("Web service successfully contacted.", false);
            // If the temp file can't be written, DialogExit stays FAIL and AvailabilityStatus
            // keeps its previous value.
            if (!FileSystemHelper.WriteAllTextToFile(m_info.TempFile, webServiceResponse.data))
            {
                if (!m_info.IsAutoMode)
                {
                    MessageService.ShowError("Error with Web Service data or Creating TMP file.");
                }
                return;
            }
            m_info.DialogExit = DialogExitType.SUCCESS;
        }

        /// <summary>
        /// Learning installs take precedence over region, so a learning install maps to
        /// "RALLATO_LE" even when it is also US or Canada. An install of none of the three kinds
        /// maps to an empty string, which QueryUpdatesAvailable treats as an invalid user.
        /// </summary>
        private string GetProductSearchPathFromProductId()
        {
            string productId;
            if (m_info.IsLearningInstallation)
            {
                productId = "RALLATO_LE";
            }
            else if (m_info.IsUSInstallation)
            {
                productId = ProductSettings.ProductID;
            }
            else if (m_info.IsCanadaInstallation)
            {
                productId = "DTXCAN";
            }
            else
            {
                productId = string.Empty;
            }
            return productId;
        }

        /// <summary>
        /// Checks the serial number's registration with the service. It only ever sets OfficeHasCSP
        /// to false (invalid serial, exception, null response, or a failure whose data says "Unable
        /// to validate"), so a value set elsewhere otherwise stays. DialogExit ends SUCCESS for a
        /// successful response and for failures lacking that phrase, and FAIL in every other case.
        /// </summary>
        public void QueryUserEligibility()
        {
            m_info.DialogExit = DialogExitType.FAIL;

            UpdateCheckService upcsvc1 = new UpdateCheckService();
            returnTuple webServiceResponse;
            try
            {
                if (m_info.ValidSerialNumber)
                {
                    //Simulate WebService Exception if necessary.
                    SimulateWebServiceException("Would you like to simulate CSP query exception?");

                    webServiceResponse = upcsvc1.validateProductRegistration(m_info.SerialNumber, SettingsProvider.InstallVer);
                }
                else
                {
                    m_info.OfficeHasCSP = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.LogThis("Error checking update eligibility: " + ex.Message, true);
                m_info.OfficeHasCSP = false;
                // EligibilityExceptionThrown makes NeedToShowUpdateManagerUI open the UI even when
                // no updates are pending.
                m_info.EligibilityExceptionThrown = true;
                return;
            }

            webServiceResponse = SimulateWebServiceNull("Would you like to simulate CSP query response null?", webServiceResponse);

            if (webServiceResponse == null)
            {
                m_info.OfficeHasCSP = false;
                m_info.EligibilityExceptionThrown = true;
                return;
            }

            if (!webServiceResponse.succeeded
                || ThreadAbortProcess)
            {
                if (webServiceResponse.data.Contains("Unable to validate"))
                {
                    m_info.OfficeHasCSP = false;
                    return;
                }
            }

            m_info.DialogExit = DialogExitType.SUCCESS;
        }
        /// <summary>
        /// Sends the serial number and version to a registration endpoint with a GET request and
        /// logs the response body. All errors, including non-success HTTP status codes that
        /// GetResponse raises as WebException, are caught and logged, so callers never see them.
        /// </summary>
        public void UpdateProcCodeVersionInSiebel(string serialNum, string cdtVersion)
        {
            try
            {
                HttpWebResponse response = (HttpWebResponse)WebRequest.Create("https://registration.example/cdt/setVersion/" + serialNum + "?version=" + cdtVersion).GetResponse();
                var stream = response.GetResponseStream();
                var sr = new System.IO.StreamReader(stream);
                var content = sr.ReadToEnd();
                Logger.LogThis("Attempting to record the Proc Code version in Siebel resulted in: '" + content + "'", false);
                stream.Close();
                response.Close();
                sr.Close();
            }
            catch (Exception ex)
            {
                Logger.LogThis("Exception: " + ex.Message + " recording the Proc Code version.", false);
            }
        }
        /// <summary>
        /// Merges the server's update list from TempFile into the local list read from the common
        /// patches file. Server items pass the service filter, and the non-CSP filter when
        /// OfficeHasCSP is false; each is added only when available to this office and not already
        /// present by PKGCODE. The merged list is then filtered against updates the workstation
        /// patches file records as installed, TempFile is deleted outside CD mode, and
        /// AvailabilityStatus is set from whether anything remains.
        /// </summary>
        private void BuildAvailableUpdatesList()
        {
            if (m_info.IsDebugMode)
            {
                // In debug mode a message box showing the current status pauses the run before the
                // temp file is read.
                MessageService.ShowMessage(string.Format("Get mock-up file for UI test here.\n\nWeb service status was = {0}", AvailabilityStatus), MessageBoxIcon.Asterisk);
            }

            var serviceUpdateItems = PatchesFileHelper.ReadServerUpdatesFile(m_info.TempFile);
            serviceUpdateItems = UpdatesListFilterer.ApplyServiceUpdateListFilter(serviceUpdateItems);
            if (!m_info.OfficeHasCSP)
            {
                serviceUpdateItems = UpdatesListFilterer.ApplyNonCspUpdateListFilter(serviceUpdateItems);
            }

            m_info.LocalUpdateList = PatchesFileHelper.ReadCommonPatchesFile(m_info.CommonPatchesFile);

            Logger.LogThis("Building list of updates to display.", false);
            foreach (ServiceUpdateItems serviceUpdateItem in serviceUpdateItems)
            {
                if (IsUpdateAvailableToOffice(serviceUpdateItem)
                    && !IsServerUpdateExistsAsLocal(serviceUpdateItem))
                {
                    m_info.LocalUpdateList.Add(new LocalUpdateItem(serviceUpdateItem));
                }
            }

            // Pick-list failures counted in the loop above produce one combined message, then the
            // counter is reset for the next build.
            if (failedPlFilesCount > 0)
            {
                string message = $"Update Manager was unable to check the availability of {failedPlFilesCount} update(s).\n\nIf this issue persists, please contact {ProductSettings.PMName} Support at {m_info.Phone}.\n";
                MessageService.ShowError(message);
                failedPlFilesCount = 0;
            }

            List<string> locallyInstalledUpdates = PatchesFileHelper.GetLocallyInstalledUpdates(m_info.LocalUpdateList, m_info.WkstnPatchesFile);
            m_info.LocalUpdateList = UpdatesListFilterer.ApplyLocalUpdateListFilter(m_info.LocalUpdateList, locallyInstalledUpdates);

            // CD mode keeps TempFile in place.
            if ((m_info.Mode != InstallationInfoMode.UiModeFromCd)
                && FileSystemHelper.FileExists(m_info.TempFile))
            {
                FileSystemHelper.DeleteFile(m_info.TempFile);
            }

            // An empty list becomes NoUpdates only when no earlier step set a status, so results
            // such as NoWebServiceAccess or InvalidUser survive; a non-empty list always becomes
            // PostFilterUpdatesAreAvailable.
            bool listHasItems = m_info.LocalUpdateList.Any();
            if (!listHasItems
                && (AvailabilityStatus == WebServiceStatus.StartingValue))
            {
                AvailabilityStatus = WebServiceStatus.NoUpdates;
            }
            else if (listHasItems)
            {
                AvailabilityStatus = WebServiceStatus.PostFilterUpdatesAreAvailable;
            }
        }

        /// <summary>
        /// Linear search of the local list by PKGCODE, stopping at the first match.
        /// </summary>
        private bool IsServerUpdateExistsAsLocal(ServiceUpdateItems serviceUpdateItem)
        {
            bool isPackageExist = false;
            foreach (LocalUpdateItem localUpdateItem in m_info.LocalUpdateList)
            {
                if (localUpdateItem.PKGCODE == serviceUpdateItem.PKGCODE)
                {
                    isPackageExist = true;
                    break;
                }
            }

            return isPackageExist;
        }

        /// <summary>
        /// CD mode accepts every server item. Otherwise an item marked PATCHOFF or lacking a
        /// PATCHSELECT pick-list URL is unavailable, and the rest depend on the pick list
        /// downloaded from PATCHSELECT.
        /// </summary>
        private bool IsUpdateAvailableToOffice(ServiceUpdateItems serviceUpdateItem)
        {
            bool isUpdateAvailable;
            if (m_info.Mode == InstallationInfoMode.UiModeFromCd)
            {
                isUpdateAvailable = true;
            }
            else if (serviceUpdateItem.PATCHOFF
                || string.IsNullOrWhiteSpace(serviceUpdateItem.PATCHSELECT))
            {
                isUpdateAvailable = false;
            }
            else
            {
                isUpdateAvailable = CheckDownloadAvailablility(serviceUpdateItem.PATCHSELECT, serviceUpdateItem.DisplayName);
            }
            return isUpdateAvailable;
        }

        /// <summary>
        /// Downloads the pick list to a fixed file named pl under InstallPath, tests it, and
        /// deletes it. A failed download makes the update unavailable and is counted for the
        /// summary in BuildAvailableUpdatesList.
        /// </summary>
        private bool CheckDownloadAvailablility(string selectedUserListURL, string packageDisplayName)
        {
            string plListFileName = SettingsProvider.InstallPath + "\\pl";
            if (!TryDownloadPlFile(selectedUserListURL, plListFileName, packageDisplayName))
            {
                return false;
            }

            if (plListFileName == "")
            {
                string fileContent = String.Empty;
                FileSystemHelper.WriteAllTextToFile(plListFileName, fileContent);
            }

            bool isAvailable = IsDownloadAvailable(plListFileName);

            if (FileSystemHelper.FileExists(plListFileName))
            {
                FileSystemHelper.DeleteFile(plListFileName);
            }

            return isAvailable;
        }

        private bool IsDownloadAvailable(string plListFileName)
        {
            string fileContent;
            fileContent = FileSystemHelper.FileReadAllText(plListFileName);

            string unObfuscatedPlListFile = ObfuscationService.DeObfuscate(fileContent);
            bool isDownloadAvailable = false;

            if (unObfuscatedPlListFile.Contains(AVAILABLE_TO_ALL_PL_LIST_MARKER))
            {
                isDownloadAvailable = true;
            }
            else
            {
                try
                {
                    string sn = m_info.SerialNumber.Replace("-", "").Replace("+", "").Trim();

                    // Scans fixed 14-character slots from offset 0: a 42-character list holds
                    // three entries at offsets 0, 14 and 28. If the length isn't a multiple of 14,
                    // the last Substring throws and the empty catch ends the scan, keeping any
                    // match already found.
                    for (int i = 0; i < unObfuscatedPlListFile.Length; i += 14)
                    {
                        string value = unObfuscatedPlListFile.Substring(i, 14);
                        if (sn == value)
                        {
                            isDownloadAvailable = true;
                            break;
                        }
                    }
                }
                catch { }
            }

            return isDownloadAvailable;
        }

        /// <summary>
        /// Creates a downloader (null when it can't be unlocked or created), downloads to the given
        /// file, and detaches its progress handler. A failed download is counted and logged with
        /// the downloader's error text; a null downloader shows an error box and returns false
        /// without being counted.
        /// </summary>
        private bool TryDownloadPlFile(string url, string downloadFileName, string packageDisplayName)
        {
            bool success = false;
            using (IHttpDownloader httpDownloader = InitializeHttp())
            {
                if (httpDownloader != null)
                {
                    success = httpDownloader.Download(url, downloadFileName);
                    UninitializeHttp(httpDownloader);
                    if (!success)
                    {
                        failedPlFilesCount++;
                        string message = $"An error was encountered checking the availability of '{packageDisplayName}'.\n"
                            + httpDownloader.LastErrorText;
                        Logger.LogThis(message, false);
                    }
                }
                else
                {
                    MessageService.ShowError("Can't check availability.");
                }
            }
            return success;
        }

        /// <summary>
        /// Downloads, unpacks and installs each LocalUpdateList item whose index is in ActionList,
        /// in ActionList order. A download or unpack failure, or an update that must first go on
        /// the server, returns at once with DialogExit FAIL and without writing relaunch lines or
        /// calling RunOnClose. An install failure only breaks the loop, so relaunch lines and
        /// RunOnClose still run and DialogExit ends SUCCESS.
        /// </summary>
        internal void ProcessActionList()
        {
            m_info.DialogExit = DialogExitType.FAIL;

            Logger.LogThis($"{m_info.ActionList.Count} action item(s) to do.", false);

            foreach (var actionItem in m_info.ActionList)
            {
                // ActionList holds indexes into LocalUpdateList, so the list must keep the order
                // it had when the action list was built.
                LocalUpdateItem localUpdateItem = m_info.LocalUpdateList[actionItem];
                Logger.LogThis($"Started Processing {localUpdateItem.DisplayName} package.", false);
                string updateFolder = System.IO.Path.Combine(SettingsProvider.InstallPath, localUpdateItem.InstallFolder);
                // The package file is named by its PKGCODE, which DownloadFile also compares
                // against the file's checksum.
                string theFileToDownload = System.IO.Path.Combine(updateFolder, localUpdateItem.PKGCODE);

                if (!DownloadPackageSuccess(localUpdateItem, updateFolder, theFileToDownload))
                {
                    Logger.LogThis("Failed to download package", false);
                    return;
                }

                if (!UnpackPackageSuccess(localUpdateItem, updateFolder, theFileToDownload))
                {
                    Logger.LogThis("Failed to unpack package", false);
                    return;
                }

                bool serverfirst = false;
                if (!InstallPackageSuccess(localUpdateItem, ref serverfirst))
                {
                    Logger.LogThis("Install failed", false);
                    break;
                }

                if (serverfirst)
                {
                    Logger.LogThis("Must install on server first.  No action taken.", false);
                    return;
                }
                Logger.LogThis($"Finished Processing {localUpdateItem.DisplayName} package.", false);
            }
            Logger.LogThis("No more action items to do.", false);

            // Modules that asked to be relaunched are queued as LAUNCH lines in the OnReboot file,
            // and each flag is cleared so a later pass doesn't add them again.
            if (needWebSyncReminderRestart)
            {
                FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, "LAUNCH|B|" + SettingsProvider.EXEPath + "WebSyncReminder.exe" + "\r\n");
                needWebSyncReminderRestart = false;
            }

            if (needQuickLaunchRestart)
            {
                FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, "LAUNCH|B|" + SettingsProvider.EXEPath + "RallatoQuickLaunch.exe" + "\r\n");
                needQuickLaunchRestart = false;
            }

            RunOnClose();
            m_info.DialogExit = DialogExitType.SUCCESS;
        }

        /// <summary>
        /// Fetches the package when it isn't marked Downloaded and the action state is DOWNLOAD or
        /// INSTALL, then records Downloaded in the common patches file. In every other case,
        /// including an action state that asks for neither, it reports the package as previously
        /// downloaded and returns true. On failure the whole update folder is deleted recursively
        /// so no partial download is left behind.
        /// </summary>
        private bool DownloadPackageSuccess(LocalUpdateItem lui, string UpdateFolder, string theFileToDownload)
        {
            bool downloadSuccess = false;
            if (!lui.Downloaded
                && (m_info.ActionListState == ActionListStates.DOWNLOAD || m_info.ActionListState == ActionListStates.INSTALL))
            {
                try
                {
                    FireFileStatusChangedEvent(lui.DisplayName, "***Workstation initializing download is " + SettingsProvider.WSName, Logger);
                    FireFileStatusChangedEvent(lui.DisplayName, "***Creating folder " + UpdateFolder, Logger);

                    if (FileSystemHelper.DirectoryExists(UpdateFolder) || FileSystemHelper.CreateDirectory(UpdateFolder))
                    {
                        if (DownloadFile(lui, theFileToDownload))
                        {
                            lui.Downloaded = true;
                            downloadSuccess = true;

                            PatchesFileHelper.WriteServerUpdatesFileSection(lui, m_info.CommonPatchesFile, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are shown to the user and leave downloadSuccess false, which
                    // triggers the folder cleanup below.
                    MessageService.ShowError(
                        "There was an error while attempting to download:\n\t " + theFileToDownload + " to " + UpdateFolder +
                        "\r\nError: " + ex.Message);
                }
            }
            else
            {
                FireFileStatusChangedEvent(lui.DisplayName, "***Package previously downloaded***", Logger);
                downloadSuccess = true;
            }
            if (!downloadSuccess)
            {
                FileSystemHelper.DeleteDirectory(UpdateFolder, true);
            }
            return downloadSuccess;
        }

        /// <summary>
        /// In CD mode the package is copied from the CD, falling back to the URL if that copy
        /// fails; outside CD mode only the URL is used. The package counts as good only when its
        /// checksum equals its PKGCODE, so PKGCODE doubles as the expected checksum.
        /// </summary>
        private bool DownloadFile(LocalUpdateItem lui, string theFileToDownload)
        {
            bool isFileDownloadedSuccessfully = false;

            FireFileStatusChangedEvent(lui.DisplayName, "***Successfully created folder, starting download***", Logger);
            if ((m_info.Mode == InstallationInfoMode.UiModeFromCd && GetPackageFromCd(lui, theFileToDownload))
                || GetPackageFromUrl(lui, theFileToDownload))
            {
                FireFileStatusChangedEvent(lui.DisplayName, "***Successfully downloaded package***", Logger);
                FireFileStatusChangedEvent(lui.DisplayName, "***Verifying downloaded package contents***", Logger);

                if (lui.PKGCODE.Equals(FileSystemHelper.GetChecksum(theFileToDownload)))
                {
                    isFileDownloadedSuccessfully = true;
                }
                else
                {
                    MessageService.ShowError("The downloaded package seems to be corrupted.  Please try again.");
                }
            }
            else
            {
                MessageService.LogMessage("There was an error while attempting to download:\n\t " + theFileToDownload);
            }

            return isFileDownloadedSuccessfully;
        }

        /// <summary>
        /// Looks for a file named by PKGCODE in the folder holding the picked .package file, copies
        /// it over any existing target, and resets the copy's attributes; either step failing shows
        /// an error and returns false.
        /// </summary>
        private bool GetPackageFromCd(LocalUpdateItem lui, string theFileToDownload)
        {
            var packageCopied = true;
            var packageFile = System.IO.Path.Combine(FileSystemHelper.FileGetDirectoryName(m_info.CdPickedFile), lui.PKGCODE);
            FireFileStatusChangedEvent(lui.DisplayName, "***Getting portable update package from CD: " + theFileToDownload, Logger);
            if (!FileSystemHelper.FileCopy(packageFile, theFileToDownload, true)
                || !FileSystemHelper.ResetFileAtribute(theFileToDownload))
            {
                MessageService.ShowError($"There was an error while copying the portable update package from CD:\n\t{packageFile}\n\t{theFileToDownload}");
                packageCopied = false;
            }
            return packageCopied;
        }

        /// <summary>
        /// Downloads from DL_URL with verbose logging. In silent mode a failed download fails at
        /// once; otherwise the resolved error handler gets the downloader, URL, target and message,
        /// and the download counts as good only when the handler reports the error fixed. No
        /// downloader at all is also a failure.
        /// </summary>
        private bool GetPackageFromUrl(LocalUpdateItem lui, string theFileToDownload)
        {
            var isPackageDownloadedAndValidaed = true;
            using (IHttpDownloader httpDownloader = InitializeHttp())
            {
                if (httpDownloader != null)
                {
                    FireFileStatusChangedEvent(lui.DisplayName, "***Starting download of " + lui.DisplayName, Logger);
                    httpDownloader.VerboseLogging = true;
                    string downloadMessage = string.Empty;
                    if (httpDownloader.Download(lui.DL_URL, theFileToDownload, out downloadMessage) != DownloadStatus.Success)
                    {
                        // If 'silent' mode then bail out.
                        if (SettingsProvider.IsSilentMode)
                        {
                            isPackageDownloadedAndValidaed = false;
                        }
                        else
                        {
                            //Try to handle the error
                            IDownloadErrorHandler downloadErrorHandler = m_info.IocContainer.ResolveDownloadErrorHandler(m_info);
                            downloadErrorHandler.ProcessDownloadError(httpDownloader, lui.DisplayName, lui.DL_URL, theFileToDownload, downloadMessage);
                            if (!downloadErrorHandler.IsErrorFixed)
                            {
                                isPackageDownloadedAndValidaed = false;
                            }
                        }
                    }
                    // Reached on both success and failure, so the progress handler is always
                    // detached and the final 100 percent event is sent.
                    UninitializeHttp(httpDownloader);
                }
                else
                {
                    MessageService.ShowError("Can't make an Internet connection to download " + lui.DisplayName);
                    isPackageDownloadedAndValidaed = false;
                }
            }
            return isPackageDownloadedAndValidaed;
        }

        /// <summary>
        /// Unpacks the downloaded package into its update folder, forwarding unpack progress. When
        /// the item isn't marked Downloaded or the file is missing there is nothing to unpack and
        /// true is returned. Failing to open the archive, extracting zero files, or any exception
        /// gives false.
        /// </summary>
        private bool UnpackPackageSuccess(LocalUpdateItem lui, string UpdateFolder, string theDownloadedFile)
        {
            bool unzipSucceeded = true;
            if (lui.Downloaded && FileSystemHelper.FileExists(theDownloadedFile))
            {
                try
                {
                    FireFileStatusChangedEvent(lui.DisplayName, "***Unpacking downloaded file...", Logger);

                    using (IZipArchiver _zipArchive = m_info.IocContainer.ResolveZipArchiver())
                    {
                        _zipArchive.UnpackPercentDoneEvent += ZipArchiver_UnpackPercentDoneEvent;
                        unzipSucceeded = _zipArchive.OpenZip(theDownloadedFile);
                        if (!unzipSucceeded)
                        {
                            Logger.LogThis($"Unable to open the update package file;{Environment.NewLine}{_zipArchive.LastErrorText}", false);
                        }
                        else if (_zipArchive.Unzip(UpdateFolder) <= 0)
                        {
                            Logger.LogThis($"No files were able to be unpacked from the update package file;{Environment.NewLine}{_zipArchive.LastErrorText}", false);
                            unzipSucceeded = false;
                        }
                        _zipArchive.UnpackPercentDoneEvent -= ZipArchiver_UnpackPercentDoneEvent;
                        // After detaching, a final 100 percent marquee event is raised directly so
                        // listeners see completion even when unzipping failed.
                        ZipArchiver_UnpackPercentDoneEvent(new UpdateProgressPercentDoneEventArgs() { PercentDone = 100, ProgressUseMarqueeStyle = true, Sender = _zipArchive });
                        _zipArchive.CloseZip();
                    }
                }
                catch (Exception)
                {
                    MessageService.ShowError($"There was an error unpacking the downloaded update file. Please try again.");
                    unzipSucceeded = false;
                }
            }
            return unzipSucceeded;
        }

        /// <summary>
        /// Installs one downloaded item when the action state is INSTALL. A workstation that isn't
        /// also a server can't install a ServerReq item the common file doesn't mark Installed: it
        /// shows an error, sets serverfirst and returns true. A failed install in silent mode sets
        /// the failed flag and the "failed" notification. When the conditions aren't met nothing
        /// happens and true is returned.
        /// </summary>
        private bool InstallPackageSuccess(LocalUpdateItem lui, ref bool serverfirst)
        {
            bool installSucceeded = true;
            List<string> locallyInstalledUpdates = PatchesFileHelper.GetLocallyInstalledUpdates(m_info.LocalUpdateList, m_info.WkstnPatchesFile);
            // There are three important conditions to check for and they can't all be true
            bool mismatch = locallyInstalledUpdates.Contains(lui.PKGCODE);
            // This is false only when the common file marks the item Installed and the workstation
            // list already contains it; an item installed elsewhere but not here still goes ahead.
            bool neverInstalledYet = (!lui.Installed || (!mismatch));
            if (lui.Downloaded && neverInstalledYet
                && (m_info.ActionListState == ActionListStates.INSTALL))
            {
                if (SettingsProvider.IsRallatoWorkstation && !SettingsProvider.IsRallatoServer
                    && lui.ServerReq && !lui.Installed)
                {
                    string message = $"This update requires you to install on the server first. Please run this update on your {ProductSettings.PMName} server computer.";
                    MessageService.ShowError(message);
                    serverfirst = true;
                }
                else
                {
                    installSucceeded = InstallAnUpdate(lui);

                    // Only the first package in this instance that asks for RestartPatcher queues
                    // the updater relaunch with /restarting, whether or not its install succeeded.
                    if (lui.RestartPatcher
                        && !AlreadyFlaggedToRelaunch)
                    {
                        AlreadyFlaggedToRelaunch = true;
                        FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, "LAUNCH|B|" + SettingsProvider.EXEPath + "UpdateManager.exe|" + "/restarting" + "\r\n");
                    }
                    if (installSucceeded)
                    {
                        // Added to this local list only; the workstation patches file itself is
                        // written inside InstallAnUpdate.
                        locallyInstalledUpdates.Add(lui.PKGCODE);
                    }
                    else
                    {
                        if (SettingsProvider.IsSilentMode)
                        {
                            m_info.SetInstallFailedFlag(lui.DisplayName, lui.PKGCODE, "Unsuccessful Update Install on Silent Mode");
                            SetNotificationMessage("failed");
                        }
                    }
                }
            }
            return installSucceeded;
        }

        /// <summary>
        /// Writes the notification value only when none is stored yet, so the first outcome
        /// recorded wins: after "failed" is stored, a later "success" leaves "failed" in place.
        /// </summary>
        private void SetNotificationMessage(string value)
        {
            string currentValue = RegistryHelper.GetProductRegistryValue("Install", "NotificationMessage", string.Empty);
            if (currentValue == string.Empty)
            {
                RegistryHelper.SetProductRegistryObject(Microsoft.Win32.Registry.LocalMachine, "Install", "NotificationMessage", value);
            }
        }

        /// <summary>
        /// The first call on an instance only shows UpdateStatusDisplay and maps its exit to 0 or
        /// -1. Later calls install pending updates when the patches file exists, queue relaunches
        /// of stopped modules, run RunOnClose and set DialogExit to SUCCESS even when an install
        /// failed; the -1 return carries that failure.
        /// </summary>
        public int LaunchUpdatesThatNeedToBeInstalledNow()
        {
            m_info.DialogExit = DialogExitType.NONE;
            int returnValue = 0;
            if (bRunStatusDialogOnce)
            {
                returnValue = ShowStatusDialogOnce(returnValue);
            }
            else
            {
                if (FileSystemHelper.FileExists(PatchesFile))
                {
                    returnValue = ProcessUpdatesThatNeedToBeInstalledNow();
                }

                CheckIfProcessNeedsToRelaunch(ref needWebSyncReminderRestart, "WebSyncReminder.exe");
                CheckIfProcessNeedsToRelaunch(ref needQuickLaunchRestart, "RallatoQuickLaunch.exe");

                RunOnClose();
                m_info.DialogExit = DialogExitType.SUCCESS;
            }
            return returnValue;
        }

        /// <summary>
        /// Reloads the common list, applies the local filter against the workstation's installed
        /// list, and installs each item that the common file marks Downloaded and Installed but
        /// that the workstation list lacks. Each failure sets the failed flag and makes the method
        /// return -1, but the loop goes on with the remaining items.
        /// </summary>
        public int ProcessUpdatesThatNeedToBeInstalledNow()
        {
            var returnValue = 0;
            m_info.LocalUpdateList = PatchesFileHelper.ReadCommonPatchesFile(m_info.CommonPatchesFile);
            var locallyInstalledUpdates = PatchesFileHelper.GetLocallyInstalledUpdates(m_info.LocalUpdateList, m_info.WkstnPatchesFile);
            m_info.LocalUpdateList = UpdatesListFilterer.ApplyLocalUpdateListFilter(m_info.LocalUpdateList, locallyInstalledUpdates);
            foreach (LocalUpdateItem localUpdateItem in m_info.LocalUpdateList)
            {
                // There are three important conditions to check for and they can't all be true
                bool mismatch = locallyInstalledUpdates.Contains(localUpdateItem.PKGCODE);
                // For example, an item marked Downloaded and Installed in the common file whose
                // PKGCODE isn't in the workstation list needs installing; once its PKGCODE appears
                // in that list it is skipped.
                bool needsInstallation = (localUpdateItem.Installed && (!mismatch));
                if (localUpdateItem.Downloaded && needsInstallation)
                {
                    SimulateUpdaterCrash("Do you want to simulate crash of Update Manager?");

                    if (!InstallAnUpdate(localUpdateItem))
                    {
                        m_info.SetInstallFailedFlag(localUpdateItem.DisplayName, localUpdateItem.PKGCODE, "Unsuccessful Update Install on ProcessUpdatesThatNeedToBeInstalledNow");
                        m_info.DialogExit = DialogExitType.FAIL;
                        returnValue = -1;
                    }
                    else
                    {
                        locallyInstalledUpdates.Add(localUpdateItem.PKGCODE);
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Shows the status dialog once and turns its exit into a return value: SUCCESS gives 0,
        /// FAIL gives -1 and sets an install-failed flag, and any other exit returns the value
        /// passed in.
        /// </summary>
        private int ShowStatusDialogOnce(int returnValue)
        {
            bRunStatusDialogOnce = false;
            UpdateStatusDisplay dgStatus = new UpdateStatusDisplay(m_info, this);//StatusProgressBar
            dgStatus.ShowDialog();

            if (m_info.DialogExit == DialogExitType.SUCCESS)
            {
                returnValue = 0;
            }
            else if (m_info.DialogExit == DialogExitType.FAIL)
            {
                m_info.SetInstallFailedFlag("N/A", "N/A", "StatusDialog had an ExitType Fail");
                returnValue = -1;
            }

            return returnValue;
        }

        /// <summary>
        /// Appends a LAUNCH|B| line for the process under EXEPath when the flag is set, then clears
        /// the flag through the reference so the line is written only once.
        /// </summary>
        private void CheckIfProcessNeedsToRelaunch(ref bool referenceBool, string processToRelaunch)
        {
            if (referenceBool)
            {
                FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, "LAUNCH|B|" + SettingsProvider.EXEPath + processToRelaunch + "\r\n");
                referenceBool = false;
            }
        }

        /// <summary>
        /// Returns -1 when any update must be installed now, otherwise 0. Identical common and
        /// workstation patches files mean nothing to do. When they differ but nothing needs
        /// installing, the common file is copied over the workstation file so the next comparison
        /// finds them equal, unless the common file was created blank.
        /// </summary>
        public int CheckForUpdatesThatNeedToBeInstalledNow()
        {
            int returnValue = 0;
            var needToRunUpdater = 0;
            if (FileSystemHelper.FilesAreEqual(m_info.CommonPatchesFile, m_info.WkstnPatchesFile))
            {
                // Nothing to do.  Files are the same.
                return returnValue;
            }
            else // Files do not match
            {
                if (FileSystemHelper.FileExists(PatchesFile))
                {
                    m_info.LocalUpdateList = PatchesFileHelper.ReadCommonPatchesFile(m_info.CommonPatchesFile);
                    var locallyInstalledUpdates = PatchesFileHelper.GetLocallyInstalledUpdates(m_info.LocalUpdateList, m_info.WkstnPatchesFile);
                    m_info.LocalUpdateList = UpdatesListFilterer.ApplyLocalUpdateListFilter(m_info.LocalUpdateList, locallyInstalledUpdates);
                    if (m_info.LocalUpdateList.Count > 0)
                    {
                        needToRunUpdater = CountRequiredCriticalUpdates(locallyInstalledUpdates);
                    }
                }
            }

            if (needToRunUpdater > 0)
            {
                returnValue = -1;
            }
            else
            {
                // A blank common file is not copied, which keeps the workstation's own record
                // intact.
                if (!SettingsProvider.BlankCommonPatchesCreated)
                {
                    //Write to Event Log if this occurs
                    Logger.LogThis("Nothing to do, but files do not match.  Updating local patches file", false);
                    if (!FileSystemHelper.FileCopy(m_info.CommonPatchesFile, m_info.WkstnPatchesFile, true))
                    {
                        Logger.LogThis("Failed to update local patches file!", false);
                    }
                }
                else
                {
                    Logger.LogThis("Nothing to do. Files do not match, but server file was blank.  Did not update local patches file", false);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Counts items that the common file marks Downloaded and Installed but that aren't in the
        /// workstation's installed list; each one is an update this workstation must install.
        /// </summary>
        private int CountRequiredCriticalUpdates(List<string> locallyInstalledUpdates)
        {
            int needToRunUpdater = 0;

            SuspendedUpdatesProvider suspendedUpdatesProvider =
                new SuspendedUpdatesProvider(m_info.SettingsFile, m_info.IocContainer);
            suspendedUpdatesProvider.Initialize(m_info.LocalUpdateList);

            foreach (LocalUpdateItem localUpdateItem in m_info.LocalUpdateList)
            {
                // There are three important conditions to check for and they can't all be true
                bool mismatch = locallyInstalledUpdates.Contains(localUpdateItem.PKGCODE);
                bool needsInstallation = (localUpdateItem.Installed && (!mismatch));
                if (localUpdateItem.Downloaded && needsInstallation)
                {
                    needToRunUpdater++;
                }
            }
            return needToRunUpdater;
        }

        /// <summary>
        /// Copies the patches file, auto-download settings and data file from the updater service
        /// into the staging folder and revalidates the installation settings. All four steps run
        /// before the result is tested, so each is attempted even after another fails, and the log
        /// line reports every outcome.
        /// </summary>
        internal bool StageFolderReady()
        {
            bool returnValue;
            bool getServerPatchesFileSucceeded = GetServerPatchesFile();
            bool getAutoDlSettingFileSucceeded = GetAutoDlSettingFile();
            bool getRallatoDataFileSucceeded = GetRallatoDataFile();
            bool bIsValidSerialNumber = AreInstallationInfoSettingsValid();
            if (getServerPatchesFileSucceeded
                && getAutoDlSettingFileSucceeded
                && getRallatoDataFileSucceeded
                && bIsValidSerialNumber)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
                Logger.LogThis($"Error getting files for Must install updates{Environment.NewLine}\t"
                    + $"Patches:{getServerPatchesFileSucceeded} DLSettings:{getAutoDlSettingFileSucceeded} "
                    + $"RallatoData:{getRallatoDataFileSucceeded} Settings:{bIsValidSerialNumber}", false);
            }

            return returnValue;
        }

        /// <summary>
        /// Service-driven must-install run. Returns -1 when staging fails or any package can't be
        /// saved, 0 when nothing must be installed, and otherwise the number of packages both
        /// unpacked and installed; three required packages with one unpack failure return 2. Every
        /// package is saved before any is installed, so one save failure blocks all installs.
        /// </summary>
        public int ProcessCheckForMustInstallUpdatesByService()
        {
            var returnValue = -1;
            if (StageFolderReady())
            {
                List<LocalUpdateItem> updatesAvailable = GetMustInstallUpdatePackageIds();
                if (!updatesAvailable.Any())
                {
                    returnValue = 0;
                }
                else
                {
                    Logger.LogThis($@"Must install updates count ={updatesAvailable.Count}", false);
                    bool saveFileCorrectly = true;
                    foreach (var update in updatesAvailable)
                    {
                        if (!SaveFileToTempFolder(update))
                        {
                            saveFileCorrectly = false;
                        }
                    }

                    if (saveFileCorrectly)
                    {
                        // The in-progress flag is set only once every package has been staged.
                        m_info.SetInstallInProgressFlag();
                        returnValue = ProcessInstallUpdates(updatesAvailable);
                        RunOnClose();
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Automatic install path for the server role only. It turns off the one-time status
        /// dialog, installs pending must-install updates first, builds the automatic list and lets
        /// PelneroUpdater process it silently with download and install both enabled; the action
        /// list is processed only on OK or Yes.
        /// </summary>
        public void ProcessInstallAutoUpdates(bool isCriticalOnly)
        {
            if (!SettingsProvider.IsRallatoServer)
            {
                Logger.LogThis("This functionality is applicable only for Pelnero server.", false);
                return;
            }
            bRunStatusDialogOnce = false;

            ProcessPendingUpdates();

            Logger.LogThis("Starting check for AUTO install", false);
            this.BuildAutoUpdatesAvailable(isCriticalOnly);

            PelneroUpdater pelneroUpdater = new PelneroUpdater(m_info);
            Logger.LogThis("Processing the list of updates found for AUTO Install.", false);
            pelneroUpdater.SilentlyProcessList(true, true);
            if ((pelneroUpdater.DialogResult == DialogResult.OK)
                || (pelneroUpdater.DialogResult == DialogResult.Yes))
            {
                ProcessActionList();
            }
            else
            {
                Logger.LogThis("No updates installed.", false);
            }
        }

        /// <summary>
        /// Reloads the serial number, then validates the settings; the result is valid unless
        /// validation set CriticalFailure.
        /// </summary>
        private bool AreInstallationInfoSettingsValid()
        {
            m_info.InitSerialNumber();
            m_info.ValidateSettings();
            return !m_info.CriticalFailure;
        }

        public void RunOnClose()
        {
            RunOnClose(false);
        }

        /// <summary>
        /// Launches OnClose.exe from EXEPath only when the OnReboot file exists, marking the
        /// install status to be kept. The arguments follow the mode: silent with file verification
        /// passes " /silent /verify_files", UI mode without verification passes an empty string.
        /// </summary>
        public void RunOnClose(bool isVerifyFiles)
        {
            if (FileSystemHelper.FileExists(m_info.OnRebootTxtFile))
            {
                m_info.ShouldKeepInstallStatus = true;

                var argument = SettingsProvider.IsSilentMode ? " /silent" : "";
                argument = isVerifyFiles ? argument + " /verify_files" : argument;

                LaunchApplicationService.LaunchProcess(System.IO.Path.Combine(SettingsProvider.EXEPath, "OnClose.exe"), argument);
            }
        }

        /// <summary>
        /// Reads the patches file staged by GetServerPatchesFile rather than the common one,
        /// applies the local filter, and returns items marked Downloaded and Installed there but
        /// missing from the workstation's installed list. A missing staging file gives an empty
        /// list.
        /// </summary>
        public List<LocalUpdateItem> GetMustInstallUpdatePackageIds()
        {
            List<LocalUpdateItem> LUIs = new List<LocalUpdateItem>();
            string stagingPatchesFilePath = SettingsProvider.StagingPath + "\\Patches.enc";
            if (FileSystemHelper.FileExists(stagingPatchesFilePath))
            {
                var locallyAvailableUpdates = PatchesFileHelper.ReadCommonPatchesFile(stagingPatchesFilePath);
                var locallyInstalledUpdates = PatchesFileHelper.GetLocallyInstalledUpdates(locallyAvailableUpdates, m_info.WkstnPatchesFile);
                locallyAvailableUpdates = UpdatesListFilterer.ApplyLocalUpdateListFilter(locallyAvailableUpdates, locallyInstalledUpdates);
                if (locallyAvailableUpdates.Count > 0)
                {
                    foreach (LocalUpdateItem lui in locallyAvailableUpdates)
                    {
                        // There are three important conditions to check for and they can't all be true
                        bool mismatch = locallyInstalledUpdates.Contains(lui.PKGCODE);
                        bool needsInstallation = (lui.Installed && (!mismatch));
                        if (lui.Downloaded && needsInstallation)
                        {
                            LUIs.Add(lui);
                            Logger.LogThis("Package " + lui.PKGCODE + " must be installed", false);
                        }
                    }
                }
            }
            return LUIs;
        }

        /// <summary>
        /// Saves the service's patches stream as Patches.enc in the staging folder. Service faults
        /// log the fault detail and other exceptions a generic line; both return false.
        /// </summary>
        private bool GetServerPatchesFile()
        {
            bool success = false;
            try
            {
                using (var remoteFile = m_info.IocContainer.ResolveUpdaterServiceClient().GetServerPatchesFile())
                {
                    success = FileSystemHelper.SaveFileFromService(SettingsProvider.StagingPath + "\\Patches.enc", remoteFile);
                }
            }
            catch (FaultException<UpdaterServiceFault> ex)
            {
                Logger.LogThis("Service Error: " + ex.Detail.UpdaterServiceError, false);
            }
            catch
            {
                Logger.LogThis("Patches file downloading failed.", false);
            }
            return success;
        }

        /// <summary>
        /// Same pattern as GetServerPatchesFile, saving the stream as AutoDLSettings.ini in the
        /// staging folder.
        /// </summary>
        private bool GetAutoDlSettingFile()
        {
            bool success = false;
            try
            {
                using (var remoteFile = m_info.IocContainer.ResolveUpdaterServiceClient().GetAutoDlSettingFile())
                {
                    success = FileSystemHelper.SaveFileFromService(
                            SettingsProvider.StagingPath + "\\AutoDLSettings.ini", remoteFile);
                }
            }
            catch (FaultException<UpdaterServiceFault> ex)
            {
                Logger.LogThis("Service Error: " + ex.Detail.UpdaterServiceError, false);
            }
            catch
            {
                Logger.LogThis("AutoDlSettings file downloading failed.", false);
            }
            return success;
        }

        /// <summary>
        /// Same pattern as GetServerPatchesFile, saving the stream as RallatoData.inf in the
        /// staging folder.
        /// </summary>
        private bool GetRallatoDataFile()
        {
            bool success = false;
            try
            {
                using (var remoteFile = m_info.IocContainer.ResolveUpdaterServiceClient().GetRallatoDataFile())
                {
                    success = FileSystemHelper.SaveFileFromService(
                            SettingsProvider.StagingPath + "\\RallatoData.inf", remoteFile);
                }
            }
            catch (FaultException<UpdaterServiceFault> ex)
            {
                Logger.LogThis("Service Error: " + ex.Detail.UpdaterServiceError, false);
            }
            catch
            {
                Logger.LogThis("RallatoData file downloading failed.", false);
            }
            return success;
        }

        /// <summary>
        /// Makes sure the staging folder holds a copy of the package that the service accepts. An
        /// existing copy is checked by sending its checksum to the service and reused if accepted;
        /// otherwise the package is fetched from the service, saved and checked again, and only an
        /// accepted checksum returns true. Service faults and other exceptions are logged and
        /// return false.
        /// </summary>
        private bool SaveFileToTempFolder(LocalUpdateItem update)
        {
            bool success = false;

            string filename = update.PKGCODE;
            string localFile = System.IO.Path.Combine(SettingsProvider.StagingPath, filename);
            bool localFileExists = FileSystemHelper.FileExists(localFile);
            bool fileNeedsDownload = false;
            try
            {
                string checksum;
                if (localFileExists)
                {
                    checksum = FileSystemHelper.GetChecksum(localFile);
                    fileNeedsDownload = m_info.IocContainer.ResolveUpdaterServiceClient()
                        .IsValidPackage(filename, checksum);
                }

                // fileNeedsDownload is true when the service accepted the local copy's checksum,
                // so true here means the download is skipped.
                if (fileNeedsDownload)
                {
                    success = true;
                    Logger.LogThis("Local file exists. Downloading will be skipped!", false);
                }
                else
                {
                    Logger.LogThis("Local file does not exist. Start downloading!", false);

                    var serviceClient = m_info.IocContainer.ResolveUpdaterServiceClient();
                    using (var remoteFile = serviceClient.GetUpdatePackage(filename))
                    {
                        if (FileSystemHelper.SaveFileFromService(localFile, remoteFile))
                        {
                            Logger.LogThis("Package successfully downloaded to: " + localFile + ".", false);
                            checksum = FileSystemHelper.GetChecksum(localFile);
                            if (!serviceClient.IsValidPackage(filename, checksum))
                            {
                                Logger.LogThis("File is not match to server file!", false);
                            }
                            else
                            {
                                success = true;
                                Logger.LogThis("Package Checksum matches to server file checksum.", false);
                            }
                        }
                    }
                }
            }
            catch (FaultException<UpdaterServiceFault> ex)
            {
                Logger.LogThis("Service Error: " + ex.Detail.UpdaterServiceError, false);
            }
            catch (Exception ex)
            {
                Logger.LogThis("Error downloading the package file: " + ex.Message, false);
            }
            return success;
        }

        /// <summary>
        /// Unpacks and installs each staged package in order. A failure flags that package as
        /// failed and moves on, so the return value counts only packages that both unpacked and
        /// installed.
        /// </summary>
        private int ProcessInstallUpdates(List<LocalUpdateItem> updatesAvailable)
        {
            var returnValue = 0;
            foreach (var update in updatesAvailable)
            {
                if (!UnpackPackage(update))
                {
                    // Mark PKGCODE as 'failed'...
                    m_info.SetInstallFailedFlag(update.DisplayName, update.PKGCODE, "Error Unpackaging an Update on ProcessInstallUpdates");
                    continue;
                }

                if (!InstallAnUpdate(update))
                {
                    // Mark PKGCODE as 'failed'...
                    m_info.SetInstallFailedFlag(update.DisplayName, update.PKGCODE, "Error Installing an Update on ProcessInstallUpdates");
                    continue;
                }
                returnValue++;
            }
            return returnValue;
        }

        /// <summary>
        /// Extracts the staged package into a randomly named folder under staging; only on success
        /// does it delete the package file, copy the extracted tree into the package's install
        /// folder under staging and remove the temporary folder. Open or extract failures and
        /// exceptions return false.
        /// </summary>
        private bool UnpackPackage(LocalUpdateItem update)
        {
            bool returnValue = false;
            try
            {
                string installFolder = System.IO.Path.Combine(SettingsProvider.StagingPath, update.InstallFolder);
                string Package = System.IO.Path.Combine(SettingsProvider.StagingPath, update.PKGCODE);
                string TmpUnzipFolder = System.IO.Path.Combine(SettingsProvider.StagingPath, System.IO.Path.GetRandomFileName());
                using (var zipArchive = m_info.IocContainer.ResolveZipArchiver())
                {
                    returnValue = zipArchive.OpenZip(Package);
                    if (!returnValue)
                    {
                        Logger.LogThis("Unable to open the update package file.", false);
                    }
                    else
                    {
                        System.IO.Directory.CreateDirectory(TmpUnzipFolder);
                        if (zipArchive.Unzip(TmpUnzipFolder) <= 0)
                        {
                            Logger.LogThis("No files were able to be unpacked from the update package file", false);
                            returnValue = false;
                        }
                    }
                    zipArchive.CloseZip();
                }
                if (returnValue)
                {
                    FileSystemHelper.DeleteFile(Package);
                    FileSystemHelper.DirectoryCopy(TmpUnzipFolder, installFolder);
                    FileSystemHelper.DeleteDirectory(TmpUnzipFolder, true);
                }

            }
            catch (Exception ex)
            {
                returnValue = false;
                Logger.LogThis("There was an error unpacking the downloaded update file. Please try again. " + ex.Message, false);
            }
            return returnValue;
        }

        /// <summary>
        /// Installs one package and records the result. It stops running modules, resets the
        /// file-drop flags, starts a fresh per-package log under EXEPath\Logs, runs the snapshot
        /// step and then the manifest instructions. On success the item is marked Installed and
        /// written to both the common and workstation patches files, each write guarded separately
        /// so one failure doesn't block the other; both outcomes are sent to the tracker.
        /// </summary>
        private bool InstallAnUpdate(LocalUpdateItem lui)
        {
            var logtimestamp = new DateTimeFormats();
            bool success = true;
            bool messageBeforeStartPelnero = false;
            StopPelneroModules();
            IsFileDropDelayedExecute = false;
            IsFileDropSourceFileMissing = false;
            IsFileDropSourceFileChecksumError = false;
            // A package displayed as "Service Pack" logs to "Service Pack.log", or "Service
            // Pack_Silent.log" in silent mode; the old log is deleted first so each run starts
            // clean.
            string logFileName = SettingsProvider.IsSilentMode ? lui.DisplayName + "_Silent.log" : lui.DisplayName + ".log";
            var logme = m_info.IocContainer.GetSpecialLogger(System.IO.Path.Combine(SettingsProvider.EXEPath,"Logs"), logFileName, ProductSettings.ProductName, SettingsProvider.WSName);
            FileSystemHelper.DeleteFile(logme.LogFileName);
            try
            {
                Logger.LogThis("--------", false);
                Logger.LogThis("Installing update: " + lui.DisplayName, false);
                Logger.LogThis("Created log file: " + logFileName, false);
                FireFileStatusChangedEvent(lui.DisplayName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Create Snapshot Step:", logme);
                if (ProcessDatabaseSnapshot(lui, logme))
                {
                    FireFileStatusChangedEvent(lui.DisplayName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Check Manifest Step:", logme);
                    FireFileStatusChangedEvent(lui.DisplayName, "\tChecking and running manifest instructions:\r\n\t  \"" + System.IO.Path.Combine(SettingsProvider.InstallPath, lui.InstallFolder, " ") + "\"", logme);
                    InstallStatus installThisUpdateStatus = InstallThisUpdate(lui, logme);
                    // Only these three statuses count as failures; INSTALL_SKIPPED counts as
                    // success, so a package older than the installed version is still marked
                    // Installed.
                    if (installThisUpdateStatus == InstallStatus.INSTALL_FAILED ||
                        installThisUpdateStatus == InstallStatus.PROGRAM_LAUNCH_FAIL ||
                        installThisUpdateStatus == InstallStatus.REGISTRY_WRITE_FAIL)
                    {
                        MessageService.ShowError("Update failed to install. Please close ALL " + ProductSettings.PMName + " modules and try again. If you continue to experience problems, please call " + ProductSettings.PMName + " Support at " + m_info.Phone + ".");
                        success = false;
                        Logger.LogThis("Update: " + lui.DisplayName + " failed to install. Close ALL " + ProductSettings.PMName + " modules and try again.", false);
                    }
                    else
                    {
                        // Missing or corrupt source files are shown and logged as a failure, but
                        // success stays true, so the package is still recorded as installed; in
                        // silent mode this also sets PendingMessages in the registry below.
                        if (IsFileDropSourceFileMissing || IsFileDropSourceFileChecksumError)
                        {
                            string errordetail = "While processing the update instructions, one or more source files were missing or corrupt. Please review the log file";
                            FireFileStatusChangedEvent("", errordetail + ".", logme);
                            MessageService.ShowError(errordetail + ":\n\n  " + logme.LogFileName +
                                                     "\n\nIf you need assistance, please call " + ProductSettings.PMName +
                                                     " Support at " + m_info.Phone + " and reference the log file.");
                            messageBeforeStartPelnero = true;
                            Logger.LogThis("Update: " + lui.DisplayName + " failed to install. While processing the update instructions, one or more source files were missing or corrupt. Please review the log file.",
                                false);
                        }
                        else if (installThisUpdateStatus == InstallStatus.INSTALL_SKIPPED)
                        {
                            FireFileStatusChangedEvent(lui.DisplayName, "***Currently installed version is newer, skipping install.", logme);
                            Logger.LogThis("Currently installed version is newer, skipping install for update: " + lui.DisplayName + ".", false);
                        }
                        else if (installThisUpdateStatus == InstallStatus.SUCCESS)
                        {
                            FireFileStatusChangedEvent(lui.DisplayName, "***Communicating new version to system", logme);
                            // Only a full SUCCESS stores the "success" notification and sends the
                            // new versions to the registration service.
                            SetNotificationMessage("success");
                            UpdateVersionInSiebel();
                        }
                    }
                }
                else
                {
                    success = false;
                }
            }
            catch (Exception ex)
            {
                MessageService.ShowError("There was an error executing an instruction in the update.");
                Logger.LogThis("There was an error executing an instruction in the update: " + lui.DisplayName + ".", false);
                Logger.LogThis("Exception details: " + ex.Message, false);
                success = false;
            }
            if (success)
            {
                FireFileStatusChangedEvent(lui.DisplayName, lui.DisplayName + " successfully applied.", logme);
                lui.Installed = true;
                try
                {
                    PatchesFileHelper.WriteServerUpdatesFileSection(lui, m_info.CommonPatchesFile, true);
                }
                catch (Exception ex)
                {
                    Logger.LogThis("There was an error saving the status change to the master file for update: " + lui.DisplayName + ".", false);
                    Logger.LogThis("Exception details: " + ex.Message, false);
                }
                try
                {
                    PatchesFileHelper.WriteWorkstationUpdatesFileSection(lui, m_info.WkstnPatchesFile);
                }
                catch (Exception ex)
                {
                    Logger.LogThis("There was an error saving to the EXEPATH\\LOGS folder for update: " + lui.DisplayName + ".", false);
                    Logger.LogThis("Exception details: " + ex.Message, false);
                }
                SimpleTrackerCall(lui.DisplayName + " : Successfully installed.");
                Logger.LogThis("Update: " + lui.DisplayName + " successfully installed.", false);
            }
            else
            {
                SimpleTrackerCall(lui.DisplayName + " : Failed to install.");
                Logger.LogThis("Update: " + lui.DisplayName + " failed to install.", false);
            }
            if (messageBeforeStartPelnero && SettingsProvider.IsSilentMode)
            {
                try
                {
                    RegistryHelper.SetProductRegistryObject(Microsoft.Win32.Registry.LocalMachine, "Install", "PendingMessages", "1");
                }
                catch (Exception ex)
                {
                    Logger.LogThis(string.Format("There was an error setting the value 1 for registry: {0}\\Install\\PendingMessages for update: {1}.", Microsoft.Win32.Registry.LocalMachine, lui.DisplayName), false);
                    Logger.LogThis("Exception details: " + ex.Message, false);
                }
            }
            Logger.LogThis("--------", false);
            return success;
        }

        /// <summary>
        /// Takes a snapshot only for a package naming a SnapshotRequired category when running as
        /// server in silent mode; every other case logs that no snapshot is required and succeeds.
        /// DSF.ini Status/Create is reset to "none" before Snapshot.exe runs, so only a value
        /// written by this run reads as "success". A missing or improperly signed Snapshot.exe, any
        /// other result, or an exception fails the install.
        /// </summary>
        private bool ProcessDatabaseSnapshot(LocalUpdateItem lui, ILogger logme)
        {
            bool success = false;
            if (!string.IsNullOrWhiteSpace(lui.SnapshotRequired) && SettingsProvider.IsRallatoServer && SettingsProvider.IsSilentMode)
            {
                try
                {
                    var iniFile = System.IO.Path.Combine(SettingsProvider.DATAPath, @"DSF.ini");
                    string snapshotExePath = System.IO.Path.Combine(SettingsProvider.EXEPath, @"Snapshot.exe");
                    // For example, display name "Tax Pack, Part A" with category "Full" gives the
                    // reason "TaxPackPartA,Full".
                    string category = lui.DisplayName.Replace(" ", string.Empty).Replace(",", string.Empty) + "," + lui.SnapshotRequired;
                    logme.LogThis("\tAttempting to create a database snapshot in silent, non-UI mode with category = " + lui.SnapshotRequired + ".", false);
                    IniSettingsAdapter.WriteIniString("Status", "Create", "none", iniFile);
                    if (System.IO.File.Exists(snapshotExePath) && CertificateChecker.EnsureFileIsProperlySigned(snapshotExePath, false))
                    {
                        LaunchApplicationService.LaunchProcessAndWait(snapshotExePath,
                            "/mode:silent /reason:" + category + " /excludeimages /excludeUI");
                        var snapshotResult = IniSettingsAdapter.GetIniStringOrDefault("Status", "Create", string.Empty, iniFile);
                        success = (snapshotResult == "success");
                        if (!success)
                        {
                            logme.LogThis("\t  Error creating a snapshot for '" + lui.DisplayName + "': Result = '" + snapshotResult + "'", false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logme.LogThis("\t  Exception thrown while creating a silent snapshot for '" + lui.DisplayName + "'\n" + ex.Message + ".", false);
                }
            }
            else
            {
                logme.LogThis("\tSnapshot not required.", false);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Sends the proc code version to the registration endpoint, then revalidates the
        /// registration with the installed program version; each call is skipped with a log line
        /// when the serial is invalid or the version blank. The validation response is not read,
        /// and any exception is only logged.
        /// </summary>
        private void UpdateVersionInSiebel()
        {
            try
            {
                string cdtVersion = GetProcCodeVersion();
                if (m_info.ValidSerialNumber && !string.IsNullOrWhiteSpace(cdtVersion))
                {
                    //Simulate WebService Exception if necessary.
                    SimulateWebServiceException("Would you like to simulate CDT web service query exception?");
                    Logger.LogThis("Update Proc Code version in Siebel: " + cdtVersion, false);
                    UpdateProcCodeVersionInSiebel(m_info.SerialNumber, cdtVersion);
                }
                else
                {
                    Logger.LogThis("Unable to update Proc Code version in Siebel: " + cdtVersion, false);
                }

                string programVersion = SettingsProvider.InstallVer;
                UpdateCheckService upcsvc2 = new UpdateCheckService();
                if (m_info.ValidSerialNumber && !string.IsNullOrWhiteSpace(programVersion))
                {
                    //Simulate WebService Exception if necessary.
                    SimulateWebServiceException("Would you like to simulate Eligibility web service query exception?");
                    Logger.LogThis("Update program version in Siebel: " + programVersion, false);
                    upcsvc2.validateProductRegistration(m_info.SerialNumber, programVersion);
                }
                else
                {
                    Logger.LogThis("Unable to update the version in Siebel: " + programVersion, false);
                }
            }
            catch (Exception ex)
            {
                Logger.LogThis("Error updating the version: " + ex.Message, true);
            }
        }

        /// <summary>
        /// Debug-only hook that throws when the ForceCspException registry value is "1" or the user
        /// answers Yes, so the caller's catch path can be exercised; the registry check
        /// short-circuits the prompt.
        /// </summary>
        private void SimulateWebServiceException(string question)
        {
            if (m_info.IsDebugMode)
            {
                if ((RegistryHelper.GetProductRegistryValue("Install", "ForceCspException", "0") == "1")
                    || MessageService.YesNo(question, MessageBoxIcon.Asterisk))
                {
                    throw new InvalidOperationException("Check to see what happens if call to web service throws an exception");
                }
            }
        }

        /// <summary>
        /// Debug-only hook returning null instead of the real response when ForceWebNullResponse is
        /// "1" or the user answers Yes; outside debug mode the response is returned unchanged.
        /// </summary>
        private returnTuple SimulateWebServiceNull(string question, returnTuple originalResponse)
        {
            return (m_info.IsDebugMode
                    && ((RegistryHelper.GetProductRegistryValue("Install", "ForceWebNullResponse", "0") == "1")
                        || MessageService.YesNo(question, MessageBoxIcon.Asterisk)))
                    ? null
                    : originalResponse;
        }

        /// <summary>
        /// Debug-only hook that, on Yes, throws from a thread-pool work item, where an unhandled
        /// exception ends the process.
        /// </summary>
        private void SimulateUpdaterCrash(string question)
        {
            if (m_info.IsDebugMode
                && MessageService.YesNo(question, MessageBoxIcon.Asterisk))
            {
                ThreadPool.QueueUserWorkItem((ignored) => { throw new NotSupportedException(); });
            }
        }

        /// <summary>
        /// Prefers the version stored in the database; if that read fails, the registry
        /// General\ProcCodeVersion value is used, with whatever the failed read left in cdtVersion
        /// as its default.
        /// </summary>
        internal string GetProcCodeVersion()
        {
            string cdtVersion;
            if (!m_info.IocContainer.ResolveDbAccessHelper().ReadCdtVersion(out cdtVersion))
            {
                cdtVersion = RegistryHelper.GetProductRegistryValue("General", "ProcCodeVersion", cdtVersion);
            }
            return cdtVersion;
        }

        /// <summary>
        /// Each relaunch flag is true only when StopProcessSpecial returns true and also reports a
        /// relaunch is needed; the three tray processes are stopped without tracking any relaunch.
        /// </summary>
        private void StopPelneroModules()
        {
            bool needToRelaunch;
            needWebSyncReminderRestart = ProcessHelper.StopProcessSpecial("WebSyncReminder", out needToRelaunch) && needToRelaunch;
            needQuickLaunchRestart = ProcessHelper.StopProcessSpecial("RallatoQuickLaunch", out needToRelaunch) && needToRelaunch;
            string[] traysToStop = { "AppLauncher", "EsyncReminder", "PAMgr" };
            foreach (string tray in traysToStop)
            {
                ProcessHelper.StopProcess(tray, out needToRelaunch);
            }
        }

        /// <summary>
        /// Applies one package's manifests from its folder under InstallPath. It reads the
        /// package's product version, fails with INSTALL_FAILED when no manifest for this machine's
        /// role exists, merges server and workstation manifests into one install list and one
        /// file-instruction set, and runs them only when the package isn't older than the installed
        /// version; otherwise it returns INSTALL_SKIPPED.
        /// </summary>
        private InstallStatus InstallThisUpdate(LocalUpdateItem lui, ILogger logme)
        {
            string sourcepath = SettingsProvider.InstallPath + "\\" + lui.InstallFolder + "\\";

            string productVersion = GetFromPackage("ProductVersion", lui);
            if (!InstructionsFileIsAccessible(sourcepath))
            {
                FireFileStatusChangedEvent(lui.DisplayName, "\t  Manifest instructions file could not be accessed in the " + sourcepath + " folder", logme);
                return InstallStatus.INSTALL_FAILED;
            }

            var allPkgInstall = new List<ManifestInfoForInstall>();
            allPkgInstall = PrepareCombinedInstallInstructions(allPkgInstall, sourcepath, logme);

            var allPkgFileDrop = new ManifestInfoForFileDrop();
            allPkgFileDrop = PrepareCombinedFileInstructions(allPkgFileDrop, sourcepath, logme);
            WriteCombinedListsToXmlForTestPurposes(allPkgInstall, allPkgFileDrop, logme);

            InstallStatus returnValue;
            if (IsUpdateNewerThanInstalled(productVersion))
            {
                returnValue = ProcessInstallThisUpdate(lui, logme, sourcepath, productVersion, allPkgInstall, allPkgFileDrop);
            }
            else
            {
                returnValue = InstallStatus.INSTALL_SKIPPED;
            }

            return returnValue;
        }

        /// <summary>
        /// True when a server has a server manifest (install or file form) or a workstation has a
        /// workstation manifest; a machine with both roles passes with either kind.
        /// </summary>
        private bool InstructionsFileIsAccessible(string sourcepath)
        {
            return (FileSystemHelper.FileExists(sourcepath + m_info.ServerPackageFileForInstall)
                    || FileSystemHelper.FileExists(sourcepath + m_info.ServerPackageFile))
                    && SettingsProvider.IsRallatoServer
                || (FileSystemHelper.FileExists(sourcepath + m_info.WorkstationPackageFileForInstall)
                    || FileSystemHelper.FileExists(sourcepath + m_info.WorkstationPackageFile))
                    && SettingsProvider.IsRallatoWorkstation;
        }

        /// <summary>
        /// Runs the merged instructions in a fixed order: every init-run program, then file,
        /// registry, program and removal instructions, then every post-run program, stopping at the
        /// first non-success. Only when all stages succeed is a valid product version written as
        /// Installed Version in the registry and as InstallVer.
        /// </summary>
        private InstallStatus ProcessInstallThisUpdate(LocalUpdateItem lui, ILogger logme, string sourcepath, string productVersion, List<ManifestInfoForInstall> allPkgInstall, ManifestInfoForFileDrop allPkgFileDrop)
        {
            InstallStatus returnValue = InstallStatus.SUCCESS;

            DateTimeFormats logtimestamp;
            foreach (ManifestInfoForInstall pkgInstall in allPkgInstall)
            {
                logtimestamp = new DateTimeFormats();
                FireFileStatusChangedEvent(lui.DisplayName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Initial Install Step:", logme);
                // GI_PackageID holds this package's PKGCODE only while the init-run program
                // executes and is deleted right after, whatever the result.
                RegistryHelper.SetProductRegistryObject(Microsoft.Win32.Registry.LocalMachine, "General", "GI_PackageID", lui.PKGCODE);
                returnValue = ExecutePackageInstructions(pkgInstall, sourcepath, InstallScheduling.INITRUN, logme);
                RegistryHelper.DeleteRegistryObject(Microsoft.Win32.Registry.LocalMachine, "General", "GI_PackageID");
                if (returnValue != InstallStatus.SUCCESS)
                {
                    break;
                }
            }

            //If there were no problems
            if (returnValue == InstallStatus.SUCCESS)
            {
                logtimestamp = new DateTimeFormats();
                FireFileStatusChangedEvent(lui.DisplayName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Check Main Instructions Step:", logme);
                returnValue = ExecutePackageInstructions(allPkgFileDrop, sourcepath, logme);
            }

            //If there were no problems
            if (returnValue == InstallStatus.SUCCESS)
            {
                foreach (ManifestInfoForInstall pkgPost in allPkgInstall)
                {
                    logtimestamp = new DateTimeFormats();
                    FireFileStatusChangedEvent(lui.DisplayName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Post Install Step:", logme);
                    returnValue = ExecutePackageInstructions(pkgPost, sourcepath, InstallScheduling.POSTRUN, logme);
                    if (returnValue != InstallStatus.SUCCESS)
                    {
                        break;
                    }
                }
            }

            //If there were no problems
            if (returnValue == InstallStatus.SUCCESS)
            {
                if (FileSystemHelper.VersionIsValid(productVersion))
                {
                    RegistryHelper.SetProductRegistryObject(Microsoft.Win32.Registry.LocalMachine, "General", "Installed Version", productVersion);
                    SettingsProvider.InstallVer = productVersion;
                    logtimestamp = new DateTimeFormats();
                    FireFileStatusChangedEvent(lui.DisplayName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Wrap-Up Step:\r\n\tPM version recorded: " + productVersion, logme);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Loads the server install manifest on a server and the workstation install manifest on a
        /// workstation, merging each through AddInstallInstructions; the logged count is the size
        /// of the combined list after that merge.
        /// </summary>
        private List<ManifestInfoForInstall> PrepareCombinedInstallInstructions(List<ManifestInfoForInstall> allPkgInstall, string sourcepath, ILogger logme)
        {
            var thePath = sourcepath + m_info.ServerPackageFileForInstall;
            var triPath = sourcepath + m_info.WorkstationPackageFileForInstall;
            if (FileSystemHelper.FileExists(thePath) && SettingsProvider.IsRallatoServer)
            {
                var package = ManifestInfoForInstall.CreateFromFile(thePath);
                allPkgInstall = AddInstallInstructions(package, allPkgInstall);
                FireFileStatusChangedEvent(package.ProductName, string.Format("\t  {0} install instructions found in server manifest file: {1} ", allPkgInstall.Count, thePath), logme);
            }
            if (FileSystemHelper.FileExists(triPath) && SettingsProvider.IsRallatoWorkstation)
            {
                var package = ManifestInfoForInstall.CreateFromFile(triPath);
                allPkgInstall = AddInstallInstructions(package, allPkgInstall);
                FireFileStatusChangedEvent(package.ProductName, string.Format("\t  {0} install instructions found in workstation manifest file: {1} ", allPkgInstall.Count, triPath), logme);
            }
            return allPkgInstall;
        }

        /// <summary>
        /// Merges a manifest's init-run and post-run programs into the list, matching folder, file
        /// name and parameters without regard to case. An index stays 0 when the manifest has no
        /// program of that kind, which counts as already present. Neither found adds the manifest;
        /// only the init run found adds it with InitRun cleared; only the post run found adds it
        /// with PostRun cleared; both found, including a manifest with no programs, adds nothing.
        /// </summary>
        private List<ManifestInfoForInstall> AddInstallInstructions(ManifestInfoForInstall package, List<ManifestInfoForInstall> allPkgInstall)
        {
            var initrunIndex = 0;
            if (!string.IsNullOrWhiteSpace(package.InitRun.ProgramFileName))
            {
                initrunIndex = allPkgInstall.FindIndex(mifiAll => (mifiAll.InitRun.ProgramFolder + mifiAll.InitRun.ProgramFileName + mifiAll.InitRun.GetParameters(SettingsProvider.IsSilentMode)).ToUpperInvariant() ==
                            (package.InitRun.ProgramFolder + package.InitRun.ProgramFileName + package.InitRun.GetParameters(SettingsProvider.IsSilentMode)).ToUpperInvariant());
            }

            var postrunIndex = 0;
            if (!string.IsNullOrWhiteSpace(package.PostRun.ProgramFileName))
            {
                // The post-run key joins the init-run folder with the post-run file name and
                // parameters, on both sides of the comparison.
                postrunIndex = allPkgInstall.FindIndex(mifiAll => (mifiAll.InitRun.ProgramFolder + mifiAll.PostRun.ProgramFileName + mifiAll.PostRun.GetParameters(SettingsProvider.IsSilentMode)).ToUpperInvariant() ==
                                  (package.InitRun.ProgramFolder + package.PostRun.ProgramFileName + package.PostRun.GetParameters(SettingsProvider.IsSilentMode)).ToUpperInvariant());
            }

            if (initrunIndex < 0 && postrunIndex < 0)
            {
                allPkgInstall.Add(package);
            }
            else if (initrunIndex >= 0 && postrunIndex < 0)
            {
                package.InitRun.ProgramFileName = string.Empty;
                allPkgInstall.Add(package);
            }
            else if (initrunIndex < 0 && postrunIndex >= 0)
            {
                package.PostRun.ProgramFileName = string.Empty;
                allPkgInstall.Add(package);
            }

            return allPkgInstall;
        }

        /// <summary>
        /// Same merge as PrepareCombinedInstallInstructions for the file-instruction manifests,
        /// logging the total instruction count of the combined set after each merge.
        /// </summary>
        private ManifestInfoForFileDrop PrepareCombinedFileInstructions(ManifestInfoForFileDrop allPkgFileDrop, string sourcepath, ILogger logme)
        {
            var thePath = sourcepath + m_info.ServerPackageFile;
            var triPath = sourcepath + m_info.WorkstationPackageFile;
            if (FileSystemHelper.FileExists(thePath) && SettingsProvider.IsRallatoServer)
            {
                var package = ManifestInfoForFileDrop.CreateFromFile(thePath);
                allPkgFileDrop = AddFileInstructions(package, allPkgFileDrop);
                FireFileStatusChangedEvent(package.ProductName, string.Format("\t  {0} file instructions found in server manifest file: {1} ", allPkgFileDrop.TotalInstructionCount, thePath), logme);
            }
            if (FileSystemHelper.FileExists(triPath) && SettingsProvider.IsRallatoWorkstation)
            {
                var package = ManifestInfoForFileDrop.CreateFromFile(triPath);
                allPkgFileDrop = AddFileInstructions(package, allPkgFileDrop);
                FireFileStatusChangedEvent(package.ProductName, string.Format("\t  {0} file instructions found in workstation manifest file: {1} ", allPkgFileDrop.TotalInstructionCount, triPath), logme);
            }

            return allPkgFileDrop;
        }

        /// <summary>
        /// Merges programs, file drops, registry writes and removals into the combined set,
        /// changing it in place and returning it.
        /// </summary>
        private ManifestInfoForFileDrop AddFileInstructions(ManifestInfoForFileDrop package, ManifestInfoForFileDrop allPkgFileDrop)
        {
            ProcessAddProgramsToRunInstructions(package, allPkgFileDrop);
            ProcessAddFileDropInstructions(package, allPkgFileDrop);
            ProcessAddRegistryWriteInstructions(package, allPkgFileDrop);
            ProcessAddRemoveInstructions(package, allPkgFileDrop);
            return allPkgFileDrop;
        }

        /// <summary>
        /// Ensures the combined set holds one RemovalInfo before the first merge, then merges each
        /// of the manifest's file and registry removals into every RemovalInfo in the combined set.
        /// </summary>
        private static void ProcessAddRemoveInstructions(ManifestInfoForFileDrop package, ManifestInfoForFileDrop allPkgFileDrop)
        {
            foreach (var fileRemovalInfo in package.RemoveFilesAndSettings)
            {
                if (allPkgFileDrop.RemoveFilesAndSettings.Count == 0)
                {
                    allPkgFileDrop.RemoveFilesAndSettings.Add(new RemovalInfo());
                }
                ProcessAddFileRemovalInstructions(allPkgFileDrop, fileRemovalInfo);
                ProcessAddRegistryRemovalInstructions(allPkgFileDrop, fileRemovalInfo);
            }

        }

        /// <summary>
        /// Adds a file drop unless one with the same destination plus file name, ignoring case, is
        /// already present, so the first manifest merged wins; entries with a blank file name are
        /// dropped.
        /// </summary>
        private static void ProcessAddFileDropInstructions(ManifestInfoForFileDrop package, ManifestInfoForFileDrop allPkgFileDrop)
        {
            foreach (var FileToDrop in package.FilesToDrop)
            {
                var packageFileToDrop = FileToDrop.Destination + FileToDrop.FileToDrop;
                if (!string.IsNullOrWhiteSpace(FileToDrop.FileToDrop))
                {
                    if (allPkgFileDrop.FilesToDrop.FindIndex(
                        fdInfo => (fdInfo.Destination + fdInfo.FileToDrop).ToUpperInvariant() ==
                            packageFileToDrop.ToUpperInvariant()) < 0)
                    {
                        allPkgFileDrop.FilesToDrop.Add(FileToDrop);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a program unless the same folder, file name and mode-specific parameters are
        /// already listed, ignoring case; blank file names are dropped.
        /// </summary>
        private void ProcessAddProgramsToRunInstructions(ManifestInfoForFileDrop package, ManifestInfoForFileDrop allPkgFileDrop)
        {
            foreach (var ProgramToRun in package.ProgramsToRun)
            {
                if (!string.IsNullOrWhiteSpace(ProgramToRun.ProgramFileName))
                {
                    if (allPkgFileDrop.ProgramsToRun.FindIndex(
                        pInfo => (pInfo.ProgramFolder + pInfo.ProgramFileName + pInfo.GetParameters(SettingsProvider.IsSilentMode)).ToUpperInvariant() ==
                            (ProgramToRun.ProgramFolder + ProgramToRun.ProgramFileName + ProgramToRun.GetParameters(SettingsProvider.IsSilentMode))
                            .ToUpperInvariant()) < 0)
                    {
                        allPkgFileDrop.ProgramsToRun.Add(ProgramToRun);
                    }
                }
            }
        }

        /// <summary>
        /// The duplicate key includes the value, so two writes to the same key and name with
        /// different values are both kept, and the later one is written last. Blank names are
        /// dropped.
        /// </summary>
        private static void ProcessAddRegistryWriteInstructions(ManifestInfoForFileDrop package, ManifestInfoForFileDrop allPkgFileDrop)
        {
            foreach (var RegKeyToWrite in package.RegKeysToWrite)
            {
                var packageRegKeyToWrite = RegKeyToWrite.RootKey + RegKeyToWrite.Key + RegKeyToWrite.StringName + RegKeyToWrite.Value;
                if (!string.IsNullOrWhiteSpace(RegKeyToWrite.StringName))
                {
                    if (allPkgFileDrop.RegKeysToWrite.FindIndex(
                        rkInfo => (rkInfo.RootKey + rkInfo.Key + rkInfo.StringName + rkInfo.Value).ToUpperInvariant() ==
                            packageRegKeyToWrite.ToUpperInvariant()) < 0)
                    {
                        allPkgFileDrop.RegKeysToWrite.Add(RegKeyToWrite);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a registry removal to each combined RemovalInfo that lacks the same root, key and
        /// name, ignoring case; blank names are dropped.
        /// </summary>
        private static void ProcessAddRegistryRemovalInstructions(ManifestInfoForFileDrop allPkgFileDrop, RemovalInfo ri)
        {
            foreach (var RegValueToRemove in ri.RegValuesToRemove)
            {
                var packageRegKeyToRemove = RegValueToRemove.RootKey + RegValueToRemove.Key + RegValueToRemove.StringName;
                if (!string.IsNullOrWhiteSpace(RegValueToRemove.StringName))
                {
                    foreach (var RemoveFilesAndSetting in allPkgFileDrop.RemoveFilesAndSettings)
                    {
                        if (RemoveFilesAndSetting.RegValuesToRemove.FindIndex(
                            rsInfo => (rsInfo.RootKey + rsInfo.Key + rsInfo.StringName).ToUpperInvariant() ==
                                packageRegKeyToRemove.ToUpperInvariant()) < 0)
                        {
                            RemoveFilesAndSetting.RegValuesToRemove.Add(RegValueToRemove);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a file removal to each combined RemovalInfo that lacks the same location plus file
        /// name, ignoring case; blank file names are dropped.
        /// </summary>
        private static void ProcessAddFileRemovalInstructions(ManifestInfoForFileDrop allPkgFileDrop, RemovalInfo removeInfo)
        {
            foreach (var removeFileSettings in removeInfo.FilesToRemove)
            {
                var packageFileToRemove = removeFileSettings.Location + removeFileSettings.FileName;
                if (!string.IsNullOrWhiteSpace(removeFileSettings.FileName))
                {
                    foreach (var removeFilesAndSetting in allPkgFileDrop.RemoveFilesAndSettings)
                    {
                        if (removeFilesAndSetting.FilesToRemove.FindIndex(
                            fsInfo => (fsInfo.Location + fsInfo.FileName).ToUpperInvariant() ==
                                packageFileToRemove.ToUpperInvariant()) < 0)
                        {
                            removeFilesAndSetting.FilesToRemove.Add(removeFileSettings);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When General\CombinedXMLTest is "test", writes each merged install manifest and the
        /// merged file-instruction set to numbered text files under InstallPath for inspection.
        /// </summary>
        private void WriteCombinedListsToXmlForTestPurposes(List<ManifestInfoForInstall> allPkgInstall, ManifestInfoForFileDrop allPkgFileDrop, ILogger logme)
        {
            var regvalue = RegistryHelper.GetProductRegistryValue("General", "CombinedXMLTest", "");
            if (regvalue == "test")
            {
                FireFileStatusChangedEvent("Write for CombinedXMLTest", "Writing combined XML to disk for testing purposes: " + SettingsProvider.InstallPath + "\\CombinedXMLTest*.txt", logme);

                for (int imfi = 0; imfi < allPkgInstall.Count; imfi++)
                {
                    var manifestInfoForInstall = allPkgInstall[imfi];
                    ManifestInfoForInstall.WriteToFile(string.Format("{0}\\CombinedXMLTestInstallInstr{1}.txt", SettingsProvider.InstallPath, imfi), manifestInfoForInstall);
                }

                ManifestInfoForFileDrop.WriteToFile(SettingsProvider.InstallPath + "\\CombinedXMLTestFileInstr.txt", allPkgFileDrop);
            }
        }

        /// <summary>
        /// Runs the init-run or post-run program of one install manifest. Before launch the
        /// program's file name is written to Program/Installing_&lt;workstation&gt; in the settings
        /// file; if that value still equals the file name after LaunchProcess returns, the run
        /// counts as aborted or crashed, while "REBOOT" queues a reboot line. Missing parameters
        /// for the current mode or a failed launch give INSTALL_FAILED; no program at all succeeds.
        /// </summary>
        private InstallStatus ExecutePackageInstructions(ManifestInfoForInstall package, string sourcepath, InstallScheduling scheduling, ILogger logme)
        {
            InstallStatus returnValue = InstallStatus.SUCCESS;
            Executable _execPgm = (scheduling == InstallScheduling.INITRUN ? package.InitRun : package.PostRun);
            if (!string.IsNullOrWhiteSpace(_execPgm.ProgramFileName))
            {
                if (_execPgm.CanExecuteInstruction(SettingsProvider.IsSilentMode))
                {
                    string appToLaunch;
                    string processParameters;
                    SetLaunchOptions(sourcepath, _execPgm, out appToLaunch, out processParameters);

                    logme.LogThis("\tInstall instructions found:\r\n\t  Launching \"" + appToLaunch + "\" " + processParameters, true);
                    IniSettingsAdapter.WriteIniString("Program", "Installing_" + SettingsProvider.WSName, _execPgm.ProgramFileName, m_info.SettingsFile);
                    //Launch the program.
                    if (!LaunchApplicationService.LaunchProcess(appToLaunch, processParameters, _execPgm.WaitForCompletion))
                    {
                        FireFileStatusChangedEvent(package.ProductName, "\t  Program failed to launch: " + appToLaunch, logme);
                        returnValue = InstallStatus.INSTALL_FAILED;
                    }
                    else
                    {
                        var lastResult = IniSettingsAdapter.GetIniStringOrDefault("Program", "Installing_" + SettingsProvider.WSName, "", m_info.SettingsFile);
                        if (lastResult == _execPgm.ProgramFileName)
                        {
                            FireFileStatusChangedEvent(package.ProductName, "\t  Program was aborted or crashed: " + appToLaunch, logme);
                            returnValue = InstallStatus.INSTALL_FAILED;
                        }
                        else if (lastResult == "REBOOT")
                        {
                            FireFileStatusChangedEvent(package.ProductName, "\t  Program reports Reboot is needed: " + appToLaunch, logme);
                            // This update has indicated that it will need a reboot. 
                            // When the UM finishes, it will check for this file 
                            // and will never issue a reboot command. We'll issue it here instead.
                            FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, "REBOOT|" + "\r\n");
                            System.Threading.Thread.Sleep(800);
                        }
                    }
                    // The marker is cleared with a null value after every launch, whatever its
                    // outcome.
                    IniSettingsAdapter.WriteIniString("Program", "Installing_" + SettingsProvider.WSName, null, m_info.SettingsFile);
                }
                else
                {
                    FireFileStatusChangedEvent(package.ProductName, "\t  Program Parameters are incomplete: " + _execPgm.ProgramFileName, logme);
                    returnValue = InstallStatus.INSTALL_FAILED;
                }
            }
            else
            {
                logme.LogThis("\tInstall instructions found:\r\n\t  No instructions to execute", true);
            }
            return returnValue;
        }

        /// <summary>
        /// Runs the merged file-level instructions: file drops, then registry writes, then programs
        /// only if every registry write succeeded, then removals only if the programs succeeded
        /// too. File-drop problems never change the returned status; they surface through the
        /// file-drop flags that InstallAnUpdate checks.
        /// </summary>
        private InstallStatus ExecutePackageInstructions(ManifestInfoForFileDrop package, string sourcepath, ILogger logme)
        {
            if (package.ProgramsToRun.Count > 0 || package.FilesToDrop.Count > 0 || package.RegKeysToWrite.Count > 0 || package.RemoveFilesAndSettings.Count > 0)
            {
                FireFileStatusChangedEvent("", "\t--- File and/or Registry instructions found ---", logme);
            }

            DoFilesToDropInstructions(package, sourcepath, logme);
            InstallStatus returnValue = DoRegKeyToWriteInstructions(package, logme);

            //If there were no problems
            if (returnValue == InstallStatus.SUCCESS)
            {
                returnValue = DoProgramsToRunInstructions(package, sourcepath, logme);
            }
            //If there were no problems
            if (returnValue == InstallStatus.SUCCESS)
            {
                DoRemoveFilesAndSettingsInstructions(package, logme);
            }

            return returnValue;
        }

        /// <summary>
        /// Launches each program, or, when an earlier file drop was deferred to reboot, queues it
        /// as a LAUNCH|B| line in the OnReboot file instead. A missing executable, incomplete
        /// parameters or a failed launch sets PROGRAM_LAUNCH_FAIL, but the loop continues with the
        /// remaining programs.
        /// </summary>
        private InstallStatus DoProgramsToRunInstructions(ManifestInfoForFileDrop package, string sourcepath, ILogger logme)
        {
            InstallStatus returnValue = InstallStatus.SUCCESS;
            if (package.ProgramsToRun.Count > 0)
            {
                var logtimestamp = new DateTimeFormats();
                FireFileStatusChangedEvent(package.ProductName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Programs to Run Step:", logme);
                if (IsFileDropDelayedExecute && package.ProgramsToRun.Count > 0)
                {
                    FireFileStatusChangedEvent(package.ProductName, "\tOne or more files were flagged for replacement after reboot. 'Programs to Run' will be delay-scheduled.", logme);
                }
            }

            foreach (var execPgm in package.ProgramsToRun)
            {
                if (execPgm.CanExecuteInstruction(SettingsProvider.IsSilentMode))
                {
                    string appToLaunch;
                    string processParameters;
                    SetLaunchOptions(sourcepath, execPgm, out appToLaunch, out processParameters);
                    FireFileStatusChangedEvent(package.ProductName, "\tLaunching \"" + appToLaunch + "\" " + processParameters, logme);
                    if (FileSystemHelper.FileExists(appToLaunch))
                    {
                        if (IsFileDropDelayedExecute)
                        {
                            FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, "LAUNCH|B|" + appToLaunch + "|" + processParameters + "\r\n");
                            FireFileStatusChangedEvent(package.ProductName, "\t  Scheduled for delay launch as '[B]oth'", logme);
                        }
                        else
                        {
                            //Launch the program.
                            if (!LaunchApplicationService.LaunchProcess(appToLaunch, processParameters, execPgm.WaitForCompletion))
                            {
                                FireFileStatusChangedEvent(package.ProductName, "\t  Failed to launch: " + appToLaunch, logme);
                                returnValue = InstallStatus.PROGRAM_LAUNCH_FAIL;
                            }
                        }
                    }
                    else
                    {
                        FireFileStatusChangedEvent(package.ProductName, "\t  File may not exist: " + appToLaunch, logme);
                        returnValue = InstallStatus.PROGRAM_LAUNCH_FAIL;
                    }
                }
                else
                {
                    FireFileStatusChangedEvent(package.ProductName, "\t  Failed to launch (Program Parameters are incomplete): " + execPgm.ProgramFileName, logme);
                    returnValue = InstallStatus.PROGRAM_LAUNCH_FAIL;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Copies each file drop; a failed copy throws out of ProcessFileDropInstruction and is
        /// handled here. If the source exists, the pair is queued as a source|destination line in
        /// the OnReboot file and IsFileDropDelayedExecute is set; otherwise
        /// IsFileDropSourceFileMissing is set.
        /// </summary>
        private void DoFilesToDropInstructions(ManifestInfoForFileDrop package, string sourcepath, ILogger logme)
        {
            var sourceFileToDrop = string.Empty;
            var destinationFileToDropToDrop = string.Empty;
            if (package.FilesToDrop.Count > 0)
            {
                var logtimestamp = new DateTimeFormats();
                FireFileStatusChangedEvent(package.ProductName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Files To Drop Step:", logme);
            }


            foreach (var fileToDrop in package.FilesToDrop)
            {

                try
                {
                    // Out arguments are passed by reference, so paths assigned before an exception
                    // are already visible in the catch below.
                    ProcessFileDropInstruction(package, sourcepath, logme, out destinationFileToDropToDrop, out sourceFileToDrop, fileToDrop);
                }
                catch
                {
                    if (FileSystemHelper.FileExists(sourceFileToDrop))
                    {
                        FireFileStatusChangedEvent(package.ProductName, "\t  File in use or requires elevated rights. Flagged for replacement later: " + fileToDrop.FileToDrop, logme);
                        FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, sourceFileToDrop + "|" + destinationFileToDropToDrop + "\r\n");
                        IsFileDropDelayedExecute = true;
                    }
                    else
                    {
                        FireFileStatusChangedEvent(package.ProductName, "\t  Source file does not exist: " + sourceFileToDrop, logme);
                        IsFileDropSourceFileMissing = true;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves one file drop's source and destination and copies it when its checksum matches.
        /// The source subfolder is the text after the last '%' in Destination with backslashes
        /// trimmed: "%X%\Help\" gives "Help", while "%X%" gives none, so the file comes from the
        /// package root. A blank or mismatched checksum only sets
        /// IsFileDropSourceFileChecksumError, with no copy and no reboot entry; a folder or copy
        /// failure throws FileNotFoundException to the caller.
        /// </summary>
        private void ProcessFileDropInstruction(ManifestInfoForFileDrop package, string sourcepath, ILogger logme, out string destinationFileToDrop, out string sourceFileToDrop, FileDropInfo fdi)
        {
            string sourceFolderName = string.Empty;

            if ((fdi.Destination.LastIndexOf('%') + 1) < fdi.Destination.Length)
            {
                sourceFolderName = fdi.Destination.Substring(fdi.Destination.LastIndexOf('%') + 1).Trim(new[] { '\\' });
            }

            string tempStagingPath = FolderNameResolver.ResolveFolderNameFromAlias(fdi.Destination);

            FireFileStatusChangedEvent(package.ProductName, "\tInstalling \"" + fdi.FileToDrop + "\"\r\n\t  to \"" + tempStagingPath + "\"", logme);
            sourceFileToDrop = System.IO.Path.Combine(sourcepath, sourceFolderName, fdi.FileToDrop);
            destinationFileToDrop = System.IO.Path.Combine(tempStagingPath, fdi.FileToDrop);
            if (!string.IsNullOrEmpty(fdi.CheckSum) && fdi.CheckSum == FileSystemHelper.GetChecksum(sourceFileToDrop))
            {
                //Making sure the destination exists before trying to make the copy.
                if (!FileSystemHelper.DirectoryExists(tempStagingPath) && !FileSystemHelper.CreateDirectory(tempStagingPath)
                    || !ProcessCopyFile(sourceFileToDrop, destinationFileToDrop))
                {
                    throw new System.IO.FileNotFoundException();
                }
            }
            else
            {
                FireFileStatusChangedEvent(package.ProductName, "\t  Source file is corrupted: " + sourceFileToDrop, logme);
                IsFileDropSourceFileChecksumError = true;
            }
        }

        /// <summary>
        /// Deletes any existing "&lt;destination&gt;.UPD" file, then copies the source over the
        /// destination.
        /// </summary>
        private bool ProcessCopyFile(string sourceFileToDrop, string destinationFileToDrop)
        {
            string sUpdFile = destinationFileToDrop + ".UPD";
            if (FileSystemHelper.FileExists(sUpdFile))
            {
                FileSystemHelper.DeleteFile(sUpdFile);
            }

            return FileSystemHelper.FileCopy(sourceFileToDrop, destinationFileToDrop, true);
        }

        /// <summary>
        /// Writes each registry value through the HKLM or HKCU helper; any other root is logged as
        /// a format error without affecting the status. A failed or throwing write logs an error
        /// and sets REGISTRY_WRITE_FAIL, and the loop still writes the rest.
        /// </summary>
        private InstallStatus DoRegKeyToWriteInstructions(ManifestInfoForFileDrop package, ILogger logme)
        {
            InstallStatus returnValue = InstallStatus.SUCCESS;
            if (package.RegKeysToWrite.Count > 0)
            {
                var logtimestamp = new DateTimeFormats();
                FireFileStatusChangedEvent(package.ProductName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Write Registry Step:", logme);
            }

            foreach (var RegKeyToWrite in package.RegKeysToWrite)
            {
                if (RegKeyToWrite.RootKey != "%HKLM%" && RegKeyToWrite.RootKey != "%HKCU%")
                {
                    FireFileStatusChangedEvent(package.ProductName, "\t  Command format error: " + RegKeyToWrite.StringName, logme);
                }
                else
                {
                    try
                    {
                        // Path.Combine here only builds the text shown in the log.
                        var tempRegKey = System.IO.Path.Combine(RegKeyToWrite.RootKey, RegKeyToWrite.Key, RegKeyToWrite.StringName);
                        FireFileStatusChangedEvent(package.ProductName, "\tWriting \"" + RegKeyToWrite.Value + "\"\r\n\t  to \"" + tempRegKey + "\"", logme);
                        if (RegKeyToWrite.RootKey == "%HKLM%" && (!RegistryHelper.SetHKLMRegistryObject(RegKeyToWrite.Key, RegKeyToWrite.StringName, RegKeyToWrite.Value))
                            || RegKeyToWrite.RootKey == "%HKCU%" && (!RegistryHelper.SetHKCURegistryObject(RegKeyToWrite.Key, RegKeyToWrite.StringName, RegKeyToWrite.Value)))
                        {
                            throw new System.UnauthorizedAccessException();
                        }
                    }
                    catch
                    {
                        FireFileStatusChangedEvent(package.ProductName, "\t  Registry write error: " + RegKeyToWrite.StringName, logme);
                        returnValue = InstallStatus.REGISTRY_WRITE_FAIL;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// For each removal group, runs its file removals and then its registry removals.
        /// </summary>
        private void DoRemoveFilesAndSettingsInstructions(ManifestInfoForFileDrop package, ILogger logme)
        {
            foreach (var ri in package.RemoveFilesAndSettings)
            {
                DoFilesToRemoveInstructions(package, ri, logme);
                DoRegValuesToRemoveInstructions(package, ri, logme);
            }
        }

        /// <summary>
        /// Deletes each listed file that exists after resolving its location alias; a deletion that
        /// fails is queued as a DELETE| line in the OnReboot file. Files already absent are skipped
        /// without a message.
        /// </summary>
        private void DoFilesToRemoveInstructions(ManifestInfoForFileDrop package, RemovalInfo ri, ILogger logme)
        {
            if (ri.FilesToRemove.Count > 0)
            {
                var logtimestamp = new DateTimeFormats();
                FireFileStatusChangedEvent(package.ProductName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " File Removal Step:", logme);
            }
            foreach (var fileThatIsNoLongerNeeded in ri.FilesToRemove)
            {
                string tempFileNoLongerNeeded = System.IO.Path.Combine(FolderNameResolver.ResolveFolderNameFromAlias(
                                fileThatIsNoLongerNeeded.Location), fileThatIsNoLongerNeeded.FileName);
                if (FileSystemHelper.FileExists(tempFileNoLongerNeeded))
                {
                    FireFileStatusChangedEvent(package.ProductName, "\tDeleting \"" + tempFileNoLongerNeeded + "\"", logme);
                    if (!FileSystemHelper.DeleteFile(tempFileNoLongerNeeded))
                    {
                        FireFileStatusChangedEvent(package.ProductName, "\t  File in use or requires elevated rights. Flagged for removal later: " + fileThatIsNoLongerNeeded.FileName, logme);
                        FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, "DELETE|" + tempFileNoLongerNeeded + "\r\n");
                    }
                }
            }
        }

        /// <summary>
        /// Deletes registry values under %HKLM% or %HKCU% only; format errors and failed deletions
        /// are logged but never fail the install.
        /// </summary>
        private void DoRegValuesToRemoveInstructions(ManifestInfoForFileDrop package, RemovalInfo ri, ILogger logme)
        {
            if (ri.RegValuesToRemove.Count > 0)
            {
                var logtimestamp = new DateTimeFormats();
                FireFileStatusChangedEvent(package.ProductName, logtimestamp.Regdate + " " + logtimestamp.Regtime + " Delete Registry Value Step:", logme);
            }
            foreach (var settingThatIsNoLongerNeeded in ri.RegValuesToRemove)
            {
                if (settingThatIsNoLongerNeeded.RootKey != "%HKLM%" && settingThatIsNoLongerNeeded.RootKey != "%HKCU%")
                {
                    FireFileStatusChangedEvent(package.ProductName, "\t  Command format error: " + settingThatIsNoLongerNeeded.StringName, logme);
                }
                else
                {
                    try
                    {
                        var tempSettingNoLongerNeeded = System.IO.Path.Combine(settingThatIsNoLongerNeeded.RootKey, settingThatIsNoLongerNeeded.Key);
                        FireFileStatusChangedEvent(package.ProductName, "\tDeleting \"" + settingThatIsNoLongerNeeded.StringName + "\"\r\n\t  from \"" + tempSettingNoLongerNeeded + "\"", logme);
                        if (settingThatIsNoLongerNeeded.RootKey == "%HKLM%" && (!RegistryHelper.DeleteRegistryObject(Microsoft.Win32.Registry.LocalMachine, settingThatIsNoLongerNeeded.Key, settingThatIsNoLongerNeeded.StringName))
                            || settingThatIsNoLongerNeeded.RootKey == "%HKCU%" && (!RegistryHelper.DeleteRegistryObject(Microsoft.Win32.Registry.CurrentUser, settingThatIsNoLongerNeeded.Key, settingThatIsNoLongerNeeded.StringName)))
                        {
                            throw new System.UnauthorizedAccessException();
                        }
                    }
                    catch (Exception ex)
                    {
                        FireFileStatusChangedEvent(package.ProductName, $"\t  Registry value delete error: {settingThatIsNoLongerNeeded.StringName} {ex.InnerException}", logme);
                    }
                }
            }
        }

        /// <summary>
        /// Works out the executable path and parameters for an init/post-run program or a program
        /// to run. Parameters come from the mode-specific variant for either type and are empty for
        /// any other instruction type. The folder alias is resolved, falling back to the package
        /// source folder when blank, and every ".\" is stripped from the instruction's file name in
        /// place: a blank folder with ".\setup.exe" launches sourcepath plus "setup.exe".
        /// </summary>
        private void SetLaunchOptions(string sourcepath, IExecutable genericPackageInstruction, out string appToLaunch, out string processParameters)
        {
            processParameters = string.Empty;
            Executable _execPgm = genericPackageInstruction as Executable;
            if (_execPgm != null)
            {
                processParameters = _execPgm.GetParameters(SettingsProvider.IsSilentMode);
            }
            else
            {
                ProgramInfo _programToRun = genericPackageInstruction as ProgramInfo;
                if (_programToRun != null)
                {
                    processParameters = _programToRun.GetParameters(SettingsProvider.IsSilentMode);
                }
            }
            string tempFolder = FolderNameResolver.ResolveFolderNameFromAlias(genericPackageInstruction.ProgramFolder);
            tempFolder = string.IsNullOrWhiteSpace(tempFolder) ? sourcepath : tempFolder;
            genericPackageInstruction.ProgramFileName = genericPackageInstruction.ProgramFileName.Replace(".\\", "");
            appToLaunch = System.IO.Path.Combine(tempFolder, genericPackageInstruction.ProgramFileName);
        }

        /// <summary>
        /// Reads a value from the highest-priority manifest in the package folder, using the
        /// install form when that was loaded and falling back to the file form when the install
        /// form is absent or the value is null. Unknown keys and a missing manifest give an empty
        /// string.
        /// </summary>
        private string GetFromPackage(string manifestData, LocalUpdateItem lui)
        {
            string returnValue;
            ManifestInfoForInstall pkg_I;
            ManifestInfoForFileDrop pkg;
            GetPackageFromHighestOrderManifest(lui, out pkg_I, out pkg);
            switch (manifestData)
            {
                case "CompatibleDBNum":
                    {
                        var compatibleDBnum = (pkg_I == null)
                            ? null
                            : pkg_I.CompatibleDBnum;

                        // If search in the _I file failed due to format difference fall back to searching in the other file. 
                        if (compatibleDBnum == null)
                        {
                            compatibleDBnum = (pkg == null)
                                ? string.Empty
                                : pkg.CompatibleDBnum;
                        }
                        string tempCDB = compatibleDBnum;
                        try
                        {
                            // Pads a two-part version with a third part: "12.3" becomes "12.3.0",
                            // because Version leaves Build at -1 when it is absent. Values Version
                            // can't parse, such as "12" or an empty string, stay as they are.
                            tempCDB += (new Version(tempCDB).Build.Equals(-1) ? ".0" : string.Empty);
                        }
                        catch { }
                        returnValue = tempCDB;
                        break;
                    }
                case "ProductVersion":
                    {
                        var productVersion = (pkg_I == null)
                            ? null
                            : pkg_I.ProductVersion;

                        // If search in the _I file failed due to format difference fall back to searching in the other file. 
                        if (productVersion == null)
                        {
                            productVersion = (pkg == null)
                                ? string.Empty
                                : pkg.ProductVersion;
                        }
                        returnValue = productVersion;
                        break;
                    }
                default:
                    returnValue = string.Empty;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Picks the first existing manifest among server install, server file, workstation install
        /// and workstation file, regardless of this machine's role, and loads it as an install
        /// manifest when its path contains "_I." and as a file manifest otherwise. One output is
        /// set, or neither when no manifest exists.
        /// </summary>
        private void GetPackageFromHighestOrderManifest(LocalUpdateItem lui, out ManifestInfoForInstall package_I, out ManifestInfoForFileDrop package)
        {
            package_I = null;
            package = null;
            string sourcepath = System.IO.Path.Combine(SettingsProvider.InstallPath, lui.InstallFolder);
            if (!sourcepath.EndsWith(@"\"))
            {
                sourcepath = sourcepath + @"\";
            }

            string thePath = string.Empty;
            thePath = !string.IsNullOrWhiteSpace(thePath) ? thePath : GoodManifestName(sourcepath + m_info.ServerPackageFileForInstall);
            thePath = !string.IsNullOrWhiteSpace(thePath) ? thePath : GoodManifestName(sourcepath + m_info.ServerPackageFile);
            thePath = !string.IsNullOrWhiteSpace(thePath) ? thePath : GoodManifestName(sourcepath + m_info.WorkstationPackageFileForInstall);
            thePath = !string.IsNullOrWhiteSpace(thePath) ? thePath : GoodManifestName(sourcepath + m_info.WorkstationPackageFile);

            if (!string.IsNullOrWhiteSpace(thePath))
            {
                if (thePath.Contains("_I."))
                {
                    package_I = ManifestInfoForInstall.CreateFromFile(thePath);
                }
                else
                {
                    package = ManifestInfoForFileDrop.CreateFromFile(thePath);
                }
            }
        }

        private string GoodManifestName(string useThisFileName)
        {
            if (!FileSystemHelper.FileExists(useThisFileName))
            {
                return string.Empty;
            }
            return useThisFileName;
        }

        /// <summary>
        /// Resolves a downloader and attaches progress forwarding only when it reports itself
        /// unlocked; otherwise it raises a status event, shows the downloader's error and returns
        /// null. Any exception also returns null, so callers must handle null.
        /// </summary>
        private IHttpDownloader InitializeHttp()
        {
            try
            {
                IHttpDownloader httpDownloader = m_info.IocContainer.ResolveHttpDownloader();
                if (httpDownloader.IsUnlocked)
                {
                    httpDownloader.DownloadPercentDoneEvent += HttpDownloader_DownloadPercentDoneEvent;
                }
                else
                {
                    FireFileStatusChangedEvent(ProductSettings.ProductName, "Internet access error " + SettingsProvider.WSName, null);
                    MessageService.ShowError(httpDownloader.LastErrorText);
                    httpDownloader = null;
                }
                return httpDownloader;
            }
            catch { return null; }
        }

        private void HttpDownloader_DownloadPercentDoneEvent(UpdateProgressPercentDoneEventArgs ea)
        {
            DownloadPercentDoneEvent?.Invoke(ea);
        }

        /// <summary>
        /// Detaches the progress handler and raises a final 100 percent marquee event so listeners
        /// always see completion.
        /// </summary>
        private void UninitializeHttp(IHttpDownloader httpDownloader)
        {
            httpDownloader.DownloadPercentDoneEvent -= HttpDownloader_DownloadPercentDoneEvent;
            HttpDownloader_DownloadPercentDoneEvent(new UpdateProgressPercentDoneEventArgs() { PercentDone = 100, ProgressUseMarqueeStyle = true, Sender = this });
        }

        private void ZipArchiver_UnpackPercentDoneEvent(UpdateProgressPercentDoneEventArgs ea)
        {
            UnpackPercentDoneEvent?.Invoke(ea);
        }

        /// <summary>
        /// Raises FileStatusChangedEvent when anyone is subscribed and writes the same message to
        /// the given logger when one is passed; a null logger means event only.
        /// </summary>
        private void FireFileStatusChangedEvent(string dlCaption, string message, ILogger logme)
        {
            if (FileStatusChangedEvent != null)
            {
                var da = new DownloadArgs();
                da.Displayname = dlCaption;
                da.Displaystatus = message;
                FileStatusChangedEvent(da);
            }
            if (logme != null)
            {
                logme.LogThis(message, true);
            }
        }

        public bool IsUpdateNewerThanInstalled(string productVersion)
        {
            bool returnValue = true;
            var tempSettingsVersion = new System.Version(SettingsProvider.InstallVer);
            if (FileSystemHelper.VersionIsValid(productVersion) && (tempSettingsVersion.CompareTo(new System.Version(productVersion)) > 0))
            {
                returnValue = false;
            }
            return returnValue;
        }

        public void Close()
        {
            if(Logger != null)
            {
                Logger.Close();
            }
        }

        /// <summary>
        /// This flag and the next are reset before the verify pass and set by
        /// ProcessFileDropInstructionVF; BuildAndProcessVerifyFilesList shows one error when either
        /// is set.
        /// </summary>
        public bool IsVfSourceFileMissing { get; private set; }

        public bool IsVfSourceFileChecksumError { get; private set; }

        /// <summary>
        /// Command-line entry for verify files: sets the BuildVerifyFilesList feature and shows the
        /// status dialog; always returns 0.
        /// </summary>
        public int VFwithDialog()
        {
            Logger.LogThis("***Processing list of files to verify -- launching directly from command-line.", false);
            m_info.Feature = UpdaterFeature.BuildVerifyFilesList;
            UpdateStatusDisplay BuildAndVerifyFilesDialog = new UpdateStatusDisplay(m_info, this);//StatusProgressBar
            BuildAndVerifyFilesDialog.ShowDialog();
            return 0;
        }

        /// <summary>
        /// Verify-files pass that restores files from installed packages. It starts a fresh
        /// VerifyFiles log and deletes any existing OnReboot file, so only this pass's deferred
        /// work is queued. It finds the database compatibility number of the installed version,
        /// keeps installed packages compatible with it, sorts them by install order, builds a
        /// master list in which later packages override earlier ones per destination, then copies
        /// stale files and processes removals. RunOnClose(true) runs even when no package
        /// qualified.
        /// </summary>
        internal void BuildAndProcessVerifyFilesList()
        {
            if (FileSystemHelper.FileExists(System.IO.Path.Combine(SettingsProvider.EXEPath, "Logs", "VerifyFiles.log")))
            {
                FileSystemHelper.DeleteFile(System.IO.Path.Combine(SettingsProvider.EXEPath, "Logs", "VerifyFiles.log"));
            }
            if (FileSystemHelper.FileExists(m_info.OnRebootTxtFile))
            {
                FileSystemHelper.DeleteFile(m_info.OnRebootTxtFile);
            }
            var logme = m_info.IocContainer.GetSpecialLogger(SettingsProvider.EXEPath + "Logs", "VerifyFiles.log", ProductSettings.ProductName, SettingsProvider.WSName);
            m_info.LocalUpdateList = PatchesFileHelper.ReadCommonPatchesFile(m_info.CommonPatchesFile);
            List<LocalUpdateItem> lstLuis = GetListOfLocalUpdateitemsForVerification(logme);
            if (lstLuis.Count > 0)
            {
                // LocalUpdateList is replaced with the sorted subset, which
                // PrepareListOfFilesThatNeedsToBeReplaced then walks.
                m_info.LocalUpdateList = SortUpdatesByInstallOrder(logme, lstLuis);

                ManifestInfoForFileDrop masterlist = PrepareListOfFilesThatNeedsToBeReplaced(logme);

                WriteMasterListToXmlForTestPurposes(logme, masterlist);

                IsVfSourceFileMissing = false;
                IsVfSourceFileChecksumError = false;

                UpdateFilesWithVerifiedVersions(logme, masterlist);

                if (IsVfSourceFileMissing || IsVfSourceFileChecksumError)
                {
                    string errordetail = "While processing Verify Files instructions, one or more source files were missing or corrupt. Please review the log file.";
                    FireFileStatusChangedEvent("", errordetail + ".", logme);
                    MessageService.ShowError(string.Format("{0}:{1}{1}  {2}{1}{1}If you need assistance, please call {3} Support at {4} and reference the log file.", errordetail, "\n", logme.LogFileName, ProductSettings.PMName, m_info.Phone));
                }
            }
            logme.Close();
            RunOnClose(true);
        }

        private string GetCompatibleDatabaseNumber(ILogger logme, Version InstalledProductVersion)
        {
            var logtimestamp = new DateTimeFormats();
            string returnValue = "0.0.0.0";
            FireFileStatusChangedEvent("", string.Format("{0} {1} Step 1:", logtimestamp.Regdate, logtimestamp.Regtime), logme);
            bool bFound = false;
            foreach (var update in m_info.LocalUpdateList)
            {
                string compatibleDBNum = GetFromPackage("CompatibleDBNum", update);
                string productVersion = GetFromPackage("ProductVersion", update);
                if (!FileSystemHelper.VersionIsValid(productVersion) || !FileSystemHelper.VersionIsValid(compatibleDBNum))
                {
                    FireFileStatusChangedEvent("", string.Format("\tThe '{0}' package contains a blank or unreadable Product Version ({1}) or CompDB ({2}). Package ignored.", update.DisplayName, productVersion, compatibleDBNum), logme);
                    continue;
                }

                if (InstalledProductVersion.CompareTo(new Version(productVersion)) == 0)
                {
                    returnValue = compatibleDBNum;
                    FireFileStatusChangedEvent("", string.Format("\tCompatileDBnum={2} found using installed version {0} and package '{1}'.", SettingsProvider.InstallVer, update.InstallFolder, returnValue), logme);
                    bFound = true;
                    break;
                }
                else
                {
                    FireFileStatusChangedEvent("", "The '" + update.DisplayName + " package Product Version does not match the currently installed version.  Package ignored", logme);
                    continue;
                }
            }
            if (!bFound)
            {
                FireFileStatusChangedEvent("", "\tNo package found containing a product version that matches the currently installed version.", logme);
            }
            return returnValue;
        }

        private List<LocalUpdateItem> GetListOfLocalUpdateitemsForVerification(ILogger logme)
        {
            var logtimestamp = new DateTimeFormats();
            var tempList = new List<LocalUpdateItem>();
            var currentProductVersion = new Version(SettingsProvider.InstallVer);
            string compatibleDBNum = GetCompatibleDatabaseNumber(logme, currentProductVersion);
            if (compatibleDBNum != "0.0.0.0" && FileSystemHelper.VersionIsValid(compatibleDBNum))
            {
                var locallyInstalledUpdates = PatchesFileHelper.GetLocallyInstalledUpdates(m_info.LocalUpdateList, m_info.WkstnPatchesFile);
                FireFileStatusChangedEvent("", string.Format("{0} {1} Step 2:", logtimestamp.Regdate, logtimestamp.Regtime), logme);
                foreach (var localUpdateItem in m_info.LocalUpdateList)
                {
                    string packageCompatibleDBNum = GetFromPackage("CompatibleDBNum", localUpdateItem);
                    if (!FileSystemHelper.VersionIsValid(packageCompatibleDBNum))
                    {
                        FireFileStatusChangedEvent("", string.Format("\tThe '{0}' package contains a blank or unreadable CompatileDBnum ({1}). Package ignored.", localUpdateItem.DisplayName, packageCompatibleDBNum), logme);
                        continue;
                    }
                    var comparecompdb = new Version(compatibleDBNum);
                    if (comparecompdb.CompareTo(new Version(packageCompatibleDBNum)) >= 0)
                    {
                        bool isLocallyInstalled = locallyInstalledUpdates.Contains(localUpdateItem.PKGCODE);
                        if (localUpdateItem.Installed && isLocallyInstalled)
                        {
                            tempList.Add(localUpdateItem);
                            FireFileStatusChangedEvent("", string.Format("\tAdding package='{0}' matching CompatileDBnum to temporary list.", localUpdateItem.InstallFolder), logme);
                        }
                    }
                }
            }
            return tempList;
        }

        /// <summary>
        /// Repeatedly takes the item with the highest InstallOrder (the last one among equals) and
        /// inserts it at the front, so the result is ascending with equal orders keeping their
        /// relative order; orders 3, 1, 2 come out as 1, 2, 3. The input list is emptied as items
        /// move over.
        /// </summary>
        private List<LocalUpdateItem> SortUpdatesByInstallOrder(ILogger logme, List<LocalUpdateItem> tempList)
        {
            var logtimestamp = new DateTimeFormats();
            var sortedUpdateList = new List<LocalUpdateItem>(tempList.Count);
            FireFileStatusChangedEvent("", string.Format("{0} {1} Step 3:", logtimestamp.Regdate, logtimestamp.Regtime), logme);
            for (int i = 0, max = tempList.Count; i < max; i++)
            {
                int minInstallOrder = -1;
                int itemInListWithMinInstrallOrderIndex = -1;
                foreach (var luItem in tempList)
                {
                    if (luItem.InstallOrder >= minInstallOrder)
                    {
                        minInstallOrder = luItem.InstallOrder;
                        itemInListWithMinInstrallOrderIndex = tempList.IndexOf(luItem);
                    }
                }
                FireFileStatusChangedEvent("", string.Format("\tSorting packages by InstallOrder ... found #{0}, inserting into front of list.", minInstallOrder), logme);
                sortedUpdateList.Insert(0, tempList[itemInListWithMinInstrallOrderIndex]);
                tempList.RemoveAt(itemInListWithMinInstrallOrderIndex);
            }
            return sortedUpdateList;
        }

        /// <summary>
        /// Builds the master list by walking the sorted packages, adding server manifest entries on
        /// a server and then workstation entries on a workstation for each. Later packages replace
        /// earlier entries for the same destination, so the highest install order wins.
        /// </summary>
        private ManifestInfoForFileDrop PrepareListOfFilesThatNeedsToBeReplaced(ILogger logme)
        {
            var logtimestamp = new DateTimeFormats();
            ManifestInfoForFileDrop masterlist = new ManifestInfoForFileDrop();
            FireFileStatusChangedEvent("", string.Format("{0} {1} Step 4:", logtimestamp.Regdate, logtimestamp.Regtime), logme);
            foreach (var update in m_info.LocalUpdateList)
            {
                var sourcepath = SettingsProvider.InstallPath + "\\" + update.InstallFolder + "\\";
                FireFileStatusChangedEvent("", string.Format("\tAdding file references to master list for servers then workstations from\r\n\t  '{0}'.", sourcepath), logme);
                if (SettingsProvider.IsRallatoServer)
                {
                    var thePath = sourcepath + m_info.ServerPackageFile;
                    if (FileSystemHelper.FileExists(thePath))
                    {
                        var package = ManifestInfoForFileDrop.CreateFromFile(thePath);
                        ProcessFileDropInfo(masterlist, package, sourcepath, SettingsProvider.IsRallatoServer, logme);
                        ProcessFileRemovalInfo(masterlist, package, SettingsProvider.IsRallatoServer, logme);
                    }
                }
                if (SettingsProvider.IsRallatoWorkstation)
                {
                    var thePath = sourcepath + m_info.WorkstationPackageFile;
                    if (FileSystemHelper.FileExists(thePath))
                    {
                        var package = ManifestInfoForFileDrop.CreateFromFile(thePath);
                        ProcessFileDropInfo(masterlist, package, sourcepath, false, logme);
                        ProcessFileRemovalInfo(masterlist, package, false, logme);
                    }
                }
            }
            return masterlist;
        }

        /// <summary>
        /// Adds each file drop to the master list, or replaces the entry with the same resolved
        /// destination at its position. Destination is rewritten to the full resolved file path and
        /// OriginatingFileLocation to the file inside the package folder, changing the manifest's
        /// own objects. Server entries first pass DisregardFileInMasterList; yesToAll restarts as
        /// false for each manifest.
        /// </summary>
        private void ProcessFileDropInfo(ManifestInfoForFileDrop masterlist, ManifestInfoForFileDrop package, string sourcepath, bool isServer, ILogger logme)
        {
            var systemtype = isServer ? "server" : "client";
            var yesToAll = false;
            foreach (var fd in package.FilesToDrop)
            {
                if (isServer)
                {
                    if (DisregardFileInMasterList(fd, ref yesToAll))
                    {
                        continue;
                    }
                }
                var sourceFolder=string.Empty;
                if ((fd.Destination.LastIndexOf('%')+1) < fd.Destination.Length)
                {
                    sourceFolder = fd.Destination.Substring(fd.Destination.LastIndexOf('%')+1).Trim(new[] {'\\'});
                }
                fd.Destination = System.IO.Path.Combine(FolderNameResolver.ResolveFolderNameFromAlias(fd.Destination), fd.FileToDrop);
                fd.OriginatingFileLocation = System.IO.Path.Combine(sourcepath, sourceFolder, fd.FileToDrop);
                int index = CheckIfFileNeedsReplaced(masterlist, fd.Destination);
                if (index < 0)
                {
                    FireFileStatusChangedEvent(package.ProductName, string.Format("\t  Adding masterlist entry from {0} instructions: {1}", systemtype, fd.FileToDrop), logme);
                    masterlist.FilesToDrop.Add(fd);
                }
                else
                {
                    FireFileStatusChangedEvent(package.ProductName, string.Format("\t  Updating masterlist entry from {0} instructions: {1}", systemtype, fd.FileToDrop), logme);
                    masterlist.FilesToDrop.RemoveAt(index);
                    masterlist.FilesToDrop.Insert(index, fd);
                }
            }
        }

        /// <summary>
        /// Adds one RemovalInfo per removal group, even an empty one, holding files not already
        /// queued for removal. Location is rewritten to the resolved folder text followed directly
        /// by the file name, with no separator inserted.
        /// </summary>
        private void ProcessFileRemovalInfo(ManifestInfoForFileDrop masterlist, ManifestInfoForFileDrop package, bool isServer, ILogger logme)
        {
            var systemtype = isServer ? "server" : "client";
            foreach (var removeInstruction in package.RemoveFilesAndSettings)
            {
                var removelist = new RemovalInfo();
                foreach (var fileInstruction in removeInstruction.FilesToRemove)
                {
                    if (string.IsNullOrEmpty(fileInstruction.FileName))
                    {
                        continue;
                    }
                    fileInstruction.Location = FolderNameResolver.ResolveFolderNameFromAlias(fileInstruction.Location) + fileInstruction.FileName;
                    if (CheckIfFileNeedsDeletion(masterlist, fileInstruction.Location))
                    {
                        continue;
                    }
                    FireFileStatusChangedEvent(package.ProductName, string.Format("\t  Adding masterlist file for removal from {0}: {1}", systemtype, fileInstruction.FileName), logme);
                    removelist.FilesToRemove.Add(fileInstruction);
                }
                masterlist.RemoveFilesAndSettings.Add(removelist);
            }
        }

        /// <summary>
        /// Server entries aimed at the two protected SQL locations are always skipped. Entries
        /// under %DOCPATH% ask the user unless Yes to all was chosen earlier for this manifest: OK
        /// sets Yes to all and keeps the file, No skips it, and any other result keeps just this
        /// file.
        /// </summary>
        private bool DisregardFileInMasterList(FileDropInfo fdi, ref bool yesToAll)
        {
            var returnValue = false;
            if (fdi.Destination.Contains("%PROTECTED_SQLDATA%") || fdi.Destination.Contains("%PROTECTED_SQLTUTOR%"))
            {
                returnValue = true;
            }
            else if (fdi.Destination.Contains("%DOCPATH%"))
            {
                if (!yesToAll)
                {
                    YNYesToAll _yntoall = new YNYesToAll(m_info.IocContainer, fdi.FileToDrop);
                    _yntoall.ShowDialog();
                    if (_yntoall.DialogResult == DialogResult.OK)
                    {
                        yesToAll = true;
                    }
                    else if (_yntoall.DialogResult == DialogResult.No)
                    {
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// When General\VerifyFilesTest is "test", writes the master list to VerifyFilesTest.txt
        /// under InstallPath.
        /// </summary>
        private void WriteMasterListToXmlForTestPurposes(ILogger logme, ManifestInfoForFileDrop masterlist)
        {
            string regvalue = RegistryHelper.GetProductRegistryValue("General", "VerifyFilesTest", "");
            if (regvalue == "test")
            {
                FireFileStatusChangedEvent("Write for VerifyFilesTest", "Writing masterlist to disk for testing purposes: " + SettingsProvider.InstallPath + "\\VerifyFilesTest.txt", logme);
                ManifestInfoForFileDrop.WriteToFile(SettingsProvider.InstallPath + "\\VerifyFilesTest.txt", masterlist);
            }
        }

        /// <summary>
        /// Installs every master-list file, then processes every file removal; only file removals
        /// are read from the master list's removal groups.
        /// </summary>
        private void UpdateFilesWithVerifiedVersions(ILogger logme, ManifestInfoForFileDrop masterlist)
        {
            var logtimestamp = new DateTimeFormats();
            FireFileStatusChangedEvent("", string.Format("{0} {1} Step 5:\r\n\tInstalling files in the masterlist to their respective destinations.", logtimestamp.Regdate, logtimestamp.Regtime), logme);
            foreach (var fileToDrop in masterlist.FilesToDrop)
            {
                ProcessFileDropInstructionVF(logme, fileToDrop);
            }
            FireFileStatusChangedEvent("", string.Format("{0} {1} Step 6:\r\n\tProcessing file removal instructions in the master list.", logtimestamp.Regdate, logtimestamp.Regtime), logme);
            foreach (var removeFilesAndSetting in masterlist.RemoveFilesAndSettings)
            {
                foreach (var filesToRemove in removeFilesAndSetting.FilesToRemove)
                {
                    ProcessFileRemovalInstructionsVF(logme, filesToRemove);
                }
            }
        }
        /// <summary>
        /// Deletes the file at the resolved location, or queues a DELETE| line when deletion fails;
        /// a file already gone is only logged.
        /// </summary>
        private void ProcessFileRemovalInstructionsVF(ILogger logme, FileSpecs fs)
        {
            if (FileSystemHelper.FileExists(fs.Location))
            {
                FireFileStatusChangedEvent("", "\t  Removing File \"" + fs.Location + "\"", logme);
                if (!FileSystemHelper.DeleteFile(fs.Location))
                {
                    FireFileStatusChangedEvent("", "\t  File in use or requires elevated rights. Flagged for removal later:\r\n\t  - " + fs.Location, logme);
                    FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, string.Format("DELETE|{0}\r\n", fs.Location));
                }
            }
            else
            {
                FireFileStatusChangedEvent("", "\t  Already removed:\"" + fs.Location + "\"", logme);
            }
        }

        /// <summary>
        /// Copies a master-list file when the destination is missing or its checksum differs from
        /// the recorded one. The source must match the recorded checksum; otherwise
        /// IsVfSourceFileChecksumError is set and nothing is copied. A failed copy throws into the
        /// catch, which queues a source|destination line when the source exists and sets
        /// IsVfSourceFileMissing when it doesn't.
        /// </summary>
        private void ProcessFileDropInstructionVF(ILogger logme, FileDropInfo fdi)
        {
            try
            {
                if (!FileSystemHelper.FileExists(fdi.Destination) || !fdi.CheckSum.Equals(FileSystemHelper.GetChecksum(fdi.Destination)))
                {
                    FireFileStatusChangedEvent("", "\t  Installing \"" + fdi.OriginatingFileLocation + "\"\r\n\t  to \"" + fdi.Destination + "\"", logme);
                    if (!string.IsNullOrWhiteSpace(fdi.CheckSum) && fdi.CheckSum == FileSystemHelper.GetChecksum(fdi.OriginatingFileLocation))
                    {
                        if (!ProcessCopyFile(fdi.OriginatingFileLocation, fdi.Destination))
                        {
                            throw new System.IO.FileNotFoundException();
                        }
                    }
                    else
                    {
                        FireFileStatusChangedEvent("", "\t  Source file is corrupted: \"" + fdi.OriginatingFileLocation + "\"", logme);
                        IsVfSourceFileChecksumError = true;
                    }
                }
                else
                {
                    FireFileStatusChangedEvent("", "\t  Already up to date: \"" + fdi.Destination + "\"", logme);
                }
            }
            catch
            {
                if (FileSystemHelper.FileExists(fdi.OriginatingFileLocation))
                {
                    FireFileStatusChangedEvent("", "\t  File in use or requires elevated rights. Flagged for replacement later (source/destination):\r\n\t  - " + fdi.OriginatingFileLocation + "\r\n\t  - " + fdi.Destination, logme);
                    FileSystemHelper.AppendAllTextToFile(m_info.OnRebootTxtFile, string.Format("{0}|{1}\r\n", fdi.OriginatingFileLocation, fdi.Destination));

                }
                else
                {
                    FireFileStatusChangedEvent("", "\t  A source file is missing:\r\n\t  - " + fdi.OriginatingFileLocation, logme);
                    IsVfSourceFileMissing = true;
                }
            }
        }

        /// <summary>
        /// Index of the master-list entry whose full destination matches, ignoring case, or -1 when
        /// none does.
        /// </summary>
        private int CheckIfFileNeedsReplaced(ManifestInfoForFileDrop masterlist, string theFile)
        {
            return masterlist.FilesToDrop.FindIndex(
                            fdInfo => (fdInfo.Destination.ToUpperInvariant() == theFile.ToUpperInvariant()));
        }

        /// <summary>
        /// True when any removal group already lists the same location, ignoring case.
        /// </summary>
        private bool CheckIfFileNeedsDeletion(ManifestInfoForFileDrop masterlist, string theFile)
        {
            foreach (var removeInstruction in masterlist.RemoveFilesAndSettings)
            {
                if (removeInstruction.FilesToRemove.FindIndex(
                             fdInfo => (fdInfo.Location.ToUpperInvariant() ==
                                 theFile.ToUpperInvariant())) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
