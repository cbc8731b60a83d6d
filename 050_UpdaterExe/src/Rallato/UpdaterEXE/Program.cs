/*
 * Runs a single-instance updater process whose behavior is chosen from command-line switches, and
 * returns an exit code. Main takes a named mutex, builds an IoC container, and lets
 * ProcessCommandLineOptions register the chosen mode before an InstallationInfo is built from that
 * container. It then hands off to BusinessLogic through ProcessBusinessLogicFeatures. The static
 * TrackerEventType and FileToSend are filled while the options are parsed and read later, when the
 * tracker upload runs. Errors are appended to the logger's file, and -3 marks a failed run.
 */
using Rallato.Updater;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Rallato.UpdaterEXE
{
    internal static class Program
    {
        /// <summary>
        /// Set only by ProcessTrackerParameter; stays empty if the tracker switch is absent or
        /// cannot be parsed.
        /// </summary>
        public static string TrackerEventType { get; private set; } = string.Empty;
        public static string FileToSend { get; private set; } = string.Empty;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            int exitCode = 0;

            // A second copy that finds the mutex already owned exits at once with 0 and does
            // nothing.
            Mutex mutex = new Mutex(true, "Rallato_UpdateManager_Mutex", out var createdNew);
            if (!createdNew)
            {
                return exitCode;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            InstallationInfo info = null;
            ILogger logger = null;

            try
            {
                // Any of these switches, matched as a substring anywhere in an argument, puts the
                // message service and settings provider into silent mode.
                bool isSilentMode = args.Any(x => x.Contains("/silent") || x.Contains("/service_mustinstall") || x.Contains("/service_autoinstall") || x.Contains("/update_ver") || x.Contains("/sendFileToTracker:"));

                IIocContainer iocContainer = new IocContainer();
                iocContainer.RegisterMessageService(isSilentMode);
                iocContainer.RegisterSettingsProvider(isSilentMode);
                // Must run before InstallationInfo is constructed, because it registers the mode
                // settings provider on the same container and fills the tracker properties.
                ProcessCommandLineOptions(args, iocContainer);

                info = new InstallationInfo(iocContainer);
                // A critical failure ends the run with -3, and an aborted initialization dialog
                // ends it with 0; both release the mutex first.
                if (info.CriticalFailure)
                {
                    mutex.ReleaseMutex();
                    return -3;
                }
                if (info.InitializeExit == DialogExitType.ABORT)
                {
                    mutex.ReleaseMutex();
                    return 0;
                }

                // Resolved only after initialization succeeds, so an exception thrown earlier
                // leaves logger null and LogLastError writes nothing.
                logger = iocContainer.ResolveDefaultLogger();

                BusinessLogic logic = new BusinessLogic(info);
                exitCode = ProcessBusinessLogicFeatures(args, info, logic);

                info.Close();
                logic.Close();

                // The log file is uploaded only when the process runs as the system account on a
                // workstation configured as such.
                if (iocContainer.ResolveSystemHelper().IsRunningAsSystem() && iocContainer.ResolveSettingsProvider().IsRallatoWorkstation)
                {
                    UploadLogFileToServer(logger, iocContainer);
                }

                mutex.ReleaseMutex();
            }
            catch (Exception ex)
            {
                LogLastError(logger, ex);
                exitCode = -3;
                // info is null if the failure happened before or inside its constructor; in that
                // case no error dialog is shown and no failure flag is recorded.
                if (info != null)
                {
                    info.IocContainer.ResolveMessageService().ShowError($"Error occurred: {ex.Message}\n{ex.StackTrace}");
                    info.SetInstallFailedFlag("N/A", "N/A", $"Rallato.UpdaterEXE.Program catched the following error: {ex.Message}\nStack Trace: {ex.StackTrace}");
                }
            }

            return exitCode;
        }

        /// <summary>
        /// Picks exactly one action, checked in priority order: an undetermined product state
        /// first, then the explicit switches, then the parsed mode. DoDownloadsOnly,
        /// DoDownloadsAndInstalls and the tracker upload all leave the exit code at 0.
        /// </summary>
        private static int ProcessBusinessLogicFeatures(string[] args, InstallationInfo info, BusinessLogic BL)
        {
            int exitCode = 0;
            bool verifyFilesFlag = args.Any(x => x.Contains("/verify_files"));
            bool queryUpdateFlag = args.Any(x => x.Contains("/update_ver"));
            bool sendFileToTrackerFlag = args.Any(x => x.Contains("/sendFileToTracker:"));

            // This state wins over every switch and returns -3 without doing any work.
            if (BL.PelneroInUndeterminedState)
            {
                exitCode = -3;
            }
            else if (verifyFilesFlag)
            {
                exitCode = BL.VFwithDialog();
            }
            else if (queryUpdateFlag)
            {
                exitCode = BL.QUEwithDialog();
            }
            else if (sendFileToTrackerFlag)
            {
                // Uses the values that ProcessTrackerParameter stored during option parsing; if
                // that parsing failed, both values are empty strings.
                BL.SendFileToTracker(TrackerEventType, FileToSend);
            }
            else if (info.Mode == InstallationInfoMode.SettingsDialog)
            {
                BL.ProcessDownloads();
                exitCode = BL.SettingsDialog();
            }
            else if (info.Mode == InstallationInfoMode.UiMode || info.Mode == InstallationInfoMode.UiModeFromCd)
            {
                BL.ProcessDownloads();
            }
            else if (info.Mode == InstallationInfoMode.CheckForMustInstallOnly)
            {
                exitCode = BL.CheckForUpdatesThatNeedToBeInstalledNow();
            }
            else if (info.Mode == InstallationInfoMode.DoMustInstallOnly)
            {
                exitCode = BL.LaunchUpdatesThatNeedToBeInstalledNow();
            }
            else if (info.Mode == InstallationInfoMode.MustInstallFromService)
            {
                exitCode = BL.ProcessCheckForMustInstallUpdatesByService();
            }
            else if (info.Mode == InstallationInfoMode.AutoInstallFromService)
            {
                // Only relevant in service auto-install mode; when absent, the call passes false.
                bool criticalOnly = args.Any(x => x.Contains("/critical_only"));
                BL.ProcessInstallAutoUpdates(criticalOnly);
            }

            return exitCode;
        }

        /// <summary>
        /// Each argument is tested against the switches in this order, and only the first match
        /// counts for that argument. Because a later argument overwrites the mode, the last
        /// matching argument decides it. With no mode switch, the mode stays UiMode.
        /// </summary>
        private static void ProcessCommandLineOptions(string[] args, IIocContainer container)
        {
            bool automaticFlag = args.Any(x => x.Contains("/automatic"));
            bool restartingServiceFlag = args.Any(x => x.Contains("/restarting"));

            InstallationInfoMode mode = InstallationInfoMode.UiMode;
            string packageLocation = string.Empty;

            foreach (string arg in args)
            {
                if (arg.Contains("/settings"))
                {
                    mode = InstallationInfoMode.SettingsDialog;
                }
                else if (arg.Contains("/mustinstall"))
                {
                    mode = InstallationInfoMode.DoMustInstallOnly;
                }
                else if (arg.Contains("/service_mustinstall"))
                {
                    mode = InstallationInfoMode.MustInstallFromService;
                }
                else if (arg.Contains("/checkforinstall"))
                {
                    mode = InstallationInfoMode.CheckForMustInstallOnly;
                }
                else if (arg.Contains("/downloads"))
                {
                    mode = InstallationInfoMode.DoDownloadsOnly;
                }
                else if (arg.Contains("/all"))
                {
                    mode = InstallationInfoMode.DoDownloadsAndInstalls;
                }
                else if (arg.Contains("/service_autoinstall"))
                {
                    mode = InstallationInfoMode.AutoInstallFromService;
                }
                else if (arg.Contains("/from_CD"))
                {
                    // Any argument containing /from_CD selects UiModeFromCd, whether or not a
                    // location follows the colon.
                    mode = ProcessFromCDParameter(ref packageLocation, arg);
                }
                else if (arg.Contains("/sendFileToTracker:"))
                {
                    ProcessTrackerParameter(arg);
                }
            }

            container.RegisterAppModeSettingsProvider(mode, automaticFlag, restartingServiceFlag, packageLocation);
        }

        /// <summary>
        /// For "/from_CD:D:\pkg", the first colon is at index 8, so packageLocation becomes
        /// "D:\pkg" and any later colons are kept. Without a colon, packageLocation stays empty.
        /// </summary>
        private static InstallationInfoMode ProcessFromCDParameter(ref string packageLocation, string cmdLineParam)
        {
            InstallationInfoMode result = InstallationInfoMode.UiModeFromCd;

            try
            {
                if (cmdLineParam.Contains("/from_CD:"))
                {
                    packageLocation = cmdLineParam.Substring(cmdLineParam.IndexOf(":", StringComparison.InvariantCulture) + 1);
                }
            }
            catch
            {
                // Nothing to do here.
            }

            return result;
        }

        private static void ProcessTrackerParameter(string cmdLineParam)
        {
            try
            {
                int numPosCol = cmdLineParam.IndexOf(":", StringComparison.InvariantCulture);
                // The search starts at the colon, so a semicolon inside the file path after the
                // first one stays part of FileToSend.
                int numPosSemicolon = cmdLineParam.IndexOf(";", numPosCol, StringComparison.InvariantCulture);

                // A missing semicolon makes numPosSemicolon -1, so the length passed to Substring
                // is negative and it throws. The catch below then leaves both properties empty.
                TrackerEventType = cmdLineParam.Substring(numPosCol + 1, numPosSemicolon - numPosCol - 1);
                FileToSend = cmdLineParam.Substring(numPosSemicolon + 1);
            }
            catch
            {
                // Nothing to do here.
            }
        }

        private static void UploadLogFileToServer(ILogger logger, IIocContainer container)
        {
            // Skips the upload silently when there is no logger, no log file name, or no file on
            // disk.
            if (logger != null && !string.IsNullOrWhiteSpace(logger.LogFileName) && File.Exists(logger.LogFileName))
            {
                try
                {
                    var updaterServiceClient = container.ResolveUpdaterServiceClient();
                    var settingsProvider = container.ResolveSettingsProvider();
                    var fileSystemHelper = container.ResolveFileSystemHelper();

                    // Sends the workstation name together with a read stream on the log file; any
                    // failure here is written to the same log file instead of being thrown.
                    updaterServiceClient.UploadLogFile(
                        new Updater.UpdaterServiceClient.UploadLogFileMessage(
                            settingsProvider.WSName,
                            fileSystemHelper.FileOpenRead(logger.LogFileName)
                        )
                    );
                }
                catch (Exception e)
                {
                    LogLastError(logger, e);
                }
            }
        }

        /// <summary>
        /// Swallows its own failures so that logging from Main's catch block or from the upload
        /// path cannot throw a second exception.
        /// </summary>
        private static void LogLastError(ILogger logger, Exception e)
        {
            if (logger != null)
            {
                try
                {
                    File.AppendAllText(logger.LogFileName, $"Error occurred: {e.Message}\n{e.StackTrace}");
                }
                catch
                {
                    // Nothing to do.
                }
            }
        }
    }
}
