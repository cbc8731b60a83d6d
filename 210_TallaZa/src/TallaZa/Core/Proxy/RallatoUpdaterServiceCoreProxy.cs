/*
 * Runs the updater Windows service's lifecycle through one shared instance. Init sets up the event
 * log, container, logger and settings provider, and checks for a pending OnReboot launch on a
 * background task; it must run before OnStart, which uses those fields. OnStart opens the WCF
 * endpoints on a server, applies the auto-update defaults, and starts a two-minute work timer and
 * a daily maintenance timer. On a server with auto-install on, it also starts a scheduler. OnStop
 * tears these down. The timer handlers run work on thread-pool tasks that share the cancellation
 * source and work-task fields.
 */
using CertValidator;
using TallaZa.BusinessLogic;
using TallaZa.Interfaces;
using TallaZa.WcfService;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.IO;
using Timer = System.Timers.Timer;

namespace TallaZa.Core.Proxy
{
    /// <summary>
    /// Proxy for the updater service.
    /// This class contains the code that manages starting and stopping a Windows service
    /// and can be used by any executable that needs to run as a service.
    /// </summary>
    public class RallatoUpdaterServiceCoreProxy
    {
        #region Constants
        /// <summary>
        /// Passed to OnReboot.exe when it is launched, and searched for, ignoring case, in the
        /// RunOnce value to decide whether to launch it.
        /// </summary>
        private const string ON_REBOOT_SILENT_PARAMETER = "/silent";
        /// <summary>
        /// The RunOnce key under HKEY_LOCAL_MACHINE in which a value named "OnReboot" is looked for
        /// at startup.
        /// </summary>
        private const string RUN_ONCE_REGISTRY_SUBKEY = @"Software\Microsoft\Windows\CurrentVersion\RunOnce\";
        #endregion Constants

        #region Fields
        /// <summary>
        /// Backing field for Inst, created on the first access of the property.
        /// </summary>
        private static RallatoUpdaterServiceCoreProxy _inst;
        private IServiceTaskScheduler autoCheckForUpdatesTaskScheduler;
        private ISettingsProvider settingsProvider;
        /// <summary>
        /// Created in OnStart and canceled in OnStop; each worker resolved on a main-timer tick
        /// receives its token.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private IocContainer container;
        private ILogger logger;
        private Timer serviceMainTimer;
        private Timer serviceOncePerDayTimer;
        private ServiceHost wcfServiceHost;
        private ServiceHost altWcfServiceHost;
        /// <summary>
        /// The continuation task of the current main-timer run; OnStop waits on it and
        /// WorkCompleted clears it.
        /// </summary>
        private Task workTask;
        /// <summary>
        /// Stored in OnStart so that each main-timer tick can hand it to the worker.
        /// </summary>
        private Func<int> _runMustInstallUpdatesAction;
        #endregion Fields

        #region Properties
        /// <summary>
        /// The instance is built on first read and reused after that, so every caller shares the
        /// same fields.
        /// </summary>
        public static RallatoUpdaterServiceCoreProxy Inst => _inst ?? (_inst = new RallatoUpdaterServiceCoreProxy());
        #endregion Properties

        #region methods
        #region Private
        /// <summary>
        /// Two cases launch OnReboot.exe from the exe folder. The first is a RunOnce "OnReboot"
        /// value containing "/silent", after which that value is deleted. Failing that, on a
        /// server, a Logs\OnReboot.txt file in the exe folder also triggers a launch, and the file
        /// is left in place. Exceptions from either launch are logged as errors; in the first case
        /// they also skip the delete.
        /// </summary>
        private void StartPendingRebootUtility()
        {
            var registryHelper = container.ResolveRegistryHelper();
            string onRebootValue = registryHelper.GetRegistryString(Registry.LocalMachine, RUN_ONCE_REGISTRY_SUBKEY, "OnReboot");
            string exePath = settingsProvider.GetExePath();
            string onRebootPath = Path.Combine(exePath, "OnReboot.exe");
            if (!string.IsNullOrWhiteSpace(onRebootValue) &&
                onRebootValue.ToUpperInvariant().Contains(ON_REBOOT_SILENT_PARAMETER.ToUpperInvariant()))
            {
                try
                {
                    // RunOnReboot can return without launching when the signature check fails or a
                    // matching process is running; the registry value is still deleted in that
                    // case.
                    RunOnReboot(onRebootPath, exePath);

                    registryHelper.DeleteRegistryObject(Registry.LocalMachine, RUN_ONCE_REGISTRY_SUBKEY, "OnReboot");
                }
                catch (Exception ex)
                {
                    logger.WriteEntry($"Launch OnReboot failed.  Error: {ex.Message}", EventLogEntryType.Error);
                }
            }
            else if (settingsProvider.IsRallatoServer && File.Exists(Path.Combine(exePath, "Logs", "OnReboot.txt")))
            {
                try
                {
                    logger.WriteEntry("OnReboot file is exists-may be from previous install", EventLogEntryType.Warning);

                    RunOnReboot(onRebootPath, exePath);
                }
                catch (Exception ex)
                {
                    logger.WriteEntry($"Launch OnReboot failed.  Error: {ex.Message}", EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// The signature check runs before anything else. A bit-width mismatch does not block the
        /// launch and is only logged as a warning. The process is started without waiting for it to
        /// finish.
        /// </summary>
        private void RunOnReboot(string onRebootPath, string exePath)
        {
            string errorInfo;
            bool bitMismatch;

            /*verify OnReboot assembly signature*/
            if (!CertificateChecker.EnsureFileIsProperlySigned(
                onRebootPath, true, out errorInfo, out bitMismatch))
            {
                logger.WriteEntry("OnReboot assembly is not trusted!", EventLogEntryType.Warning);
                return;
            }

            if (CanLaunchOnReboot())
            {
                if (bitMismatch)
                {
                    logger.WriteEntry(errorInfo, EventLogEntryType.Warning);
                }

                Process.Start(new ProcessStartInfo
                {
                    FileName = onRebootPath,
                    Arguments = ON_REBOOT_SILENT_PARAMETER,
                    WorkingDirectory = exePath,
                    CreateNoWindow = true
                });
            }
        }

        public void RallatoUpdaterService_Init()
        {
            // The event source and log are created only when the source does not exist yet; the
            // logger registered in the container writes to this EventLog.
            EventLog eventLog = new EventLog();
            if (!EventLog.SourceExists("TallaZaLogSource"))
            {
                EventLog.CreateEventSource("TallaZaLogSource", "TallaZaLog");
            }
            eventLog.Source = "TallaZaLogSource";
            eventLog.Log = "TallaZaLog";

            // Each Init call builds a fresh container, replacing any earlier one along with the
            // logger and settings provider resolved from it.
            container = new IocContainer();
            container.RegisterLogger(eventLog);
            logger = container.ResolveLogger();

            settingsProvider = container.ResolveSettingsProvider();

            // Runs on a thread-pool task, so Init returns without waiting for the signature check
            // or the process scan.
            Task.Run(() =>
            {
                StartPendingRebootUtility();
            });
        }

        public void RallatoUpdaterService_OnStart(Action<bool> runAutoInstallUpdatesAction, Func<int> runMustInstallUpdatesAction)
        {
            var sysHelper = container.ResolveSystemHelper();
            string hostName = sysHelper.GetWorkStationName();
            var settingsProvider = container.ResolveSettingsProvider();

            // Both calls do nothing on a workstation. On a server they open the same service on
            // the default and the alternate port, each with its own endpoint path.
            StartWcfUpdaterService(ref wcfServiceHost, hostName, settingsProvider.GetUpdaterServicePortNumber(false), "UpdaterService");
            StartWcfUpdaterService(ref altWcfServiceHost, hostName, settingsProvider.GetUpdaterServicePortNumber(true), "RALLATO/UpdaterService");

            _runMustInstallUpdatesAction = runMustInstallUpdatesAction;

            // Must exist before the main timer starts, since StartWorkMethod reads its token on
            // each tick.
            cancellationTokenSource = new System.Threading.CancellationTokenSource();

            // Runs on the calling thread before any timer starts, so the defaults are applied
            // before the first work run.
            UpdateAutoUpdateSettings();

            serviceMainTimer = new Timer(120000); // 2 minutes interval
            serviceMainTimer.Elapsed += ServiceMainTimer_Elapsed;
            serviceMainTimer.Start();

            /*run system requirements data check right away...but do this in it's own thread*/
            Task.Run(() =>
            {
                // UpdateSystemRequirementsInfo logs its own failures, and the serial-number
                // continuation runs after it however it finishes.
                UpdateSystemRequirementsInfo();
            })
            .ContinueWith((_) =>
            {
                /*run serial number check right away...but do in own thread after requirements data update is done*/
                UpdateSerialNumberInAutoDlSetings();
            });

            //run once per 24 hours method
            double onceAdayTimerInterval = TimeSpan.FromDays(1).TotalMilliseconds;
            // In debug mode the daily work runs every 5 minutes (300000 ms) instead of every
            // 86400000 ms.
            if (settingsProvider.IsDebugMode())
            {
                onceAdayTimerInterval = TimeSpan.FromMinutes(5).TotalMilliseconds;
            }
            serviceOncePerDayTimer = new Timer(onceAdayTimerInterval);
            serviceOncePerDayTimer.Elapsed += ServiceOncePerDayTimer_Elapsed;
            serviceOncePerDayTimer.Start();

            logger.WriteEntry($"Service is IsRallatoServer {settingsProvider.IsRallatoServer}", EventLogEntryType.Information);
            logger.WriteEntry($"Service is IsAutoInstallUpdatesEnabled {settingsProvider.IsAutoInstallUpdatesEnabled()}", EventLogEntryType.Information);

            // The scheduler is only registered on a server with auto-install enabled; otherwise
            // autoCheckForUpdatesTaskScheduler stays null, which OnStop checks for.
            if (settingsProvider.IsRallatoServer && settingsProvider.IsAutoInstallUpdatesEnabled())
            {
                logger.WriteEntry("Service is Auto Install for server", EventLogEntryType.Information);
                autoCheckForUpdatesTaskScheduler = container.RegisterAutoCheckForUpdatesScheduler(runAutoInstallUpdatesAction);
                autoCheckForUpdatesTaskScheduler.InitScheduler();
            }

            logger.WriteEntry("Service is Started!", EventLogEntryType.Information);
        }

        /// <summary>
        /// Save auto donwload and isntall settings in AutoDLSetings.ini.
        /// </summary>
        /// <param name="isAutoDownloadEnabled">Enable or disable automatic downloading of updates.</param>
        /// <param name="isAutoInstallEnabled">Enable or disable automatic installing of updates.</param>
        public bool SaveAutoDownloadSettings(bool isAutoDownloadEnabled, bool isAutoInstallEnabled)
        {
            // A new SettingsProvider is built from the container for this call, instead of the one
            // resolved in Init being used.
            var settingsProvider = new SettingsProvider(container);
            return settingsProvider.SaveAutoDownloadSettings(isAutoDownloadEnabled, isAutoInstallEnabled);
        }

        /// <summary>
        /// Update scheduled update time in registry.
        /// </summary>
        /// <param name="scheduledUpdatesTime">Scheduled updates time</param>
        public bool SetScheduledUpdatesTime(TimeSpan scheduledUpdatesTime)
        {
            bool ret = false;
            var settingsProvider = container.ResolveSettingsProvider();
            // On a workstation nothing is written and false is returned.
            if (settingsProvider.IsRallatoServer)
            {
                var scheduledUpdatesTimeValidator = container.ResolveScheduledUpdatesTimeValidator();
                var registryHelper = container.ResolveRegistryHelper();
                // The validator gets the minutes as an invariant-culture string, with "OFF" for
                // its other two arguments. For 2 h 30 min, TotalMinutes is 150 and "150" is
                // written. A zero span is checked as "0" and, if accepted, stored as "OFF".
                if (scheduledUpdatesTimeValidator.ScheduledTimeIsValid(scheduledUpdatesTime.TotalMinutes.ToString(System.Globalization.CultureInfo.InvariantCulture), "OFF", "OFF"))
                {
                    ret = registryHelper.SetProductRegistryValue("Install", "ScheduledUpdatesTime",
                                                                scheduledUpdatesTime.TotalMinutes > 0 ?
                                                                scheduledUpdatesTime.TotalMinutes.ToString(System.Globalization.CultureInfo.InvariantCulture) : "OFF");
                }
            }
            return ret;
        }

        /// <summary>
        /// Get scheduled update time from registry.
        /// </summary>
        public TimeSpan GetScheduledSettings()
        {
            var scheduledUpdatesTimeValidator = container.ResolveScheduledUpdatesTimeValidator();
            var registryHelper = container.ResolveRegistryHelper();
            string scheduledTimeMinutes = registryHelper.GetProductRegistryValue("Install", "ScheduledUpdatesTime");
            TimeSpan ret;
            // A missing value and "OFF" in any case both fall back to the validator's default
            // time; any other text is converted as minutes past midnight.
            if (!string.IsNullOrWhiteSpace(scheduledTimeMinutes) && scheduledTimeMinutes.ToUpperInvariant() != "OFF")
            {
                ret = TimeSpan.FromMinutes(scheduledUpdatesTimeValidator.ConvertMinutesPastMidnightStringToInt(scheduledTimeMinutes));
            }
            else
            {
                ret = TimeSpan.FromMinutes(scheduledUpdatesTimeValidator.GetDefaultUpdateScheduleTime());
            }
            return ret;
        }

        public void RallatoUpdaterService_OnStop()
        {
            logger.WriteEntry("Attempt to stop the service.", EventLogEntryType.Information);

            try
            {
                // The timers are closed first so no new work task starts, then the token is
                // canceled so a running worker can stop, and the stop waits up to 10 seconds for
                // it. Any exception here, such as from fields still null because OnStart never
                // ran, is logged as a warning. The finally block clears the fields either way.
                serviceMainTimer.Close();
                serviceOncePerDayTimer.Close();

                if (autoCheckForUpdatesTaskScheduler != null)
                {
                    autoCheckForUpdatesTaskScheduler.Close();
                }

                cancellationTokenSource.Cancel();
                cancellationTokenSource.Dispose();
                if (workTask != null)
                {
                    workTask.Wait(10 * 1000);
                    workTask.Dispose();
                }

                logger.WriteEntry("Service is stopped.", EventLogEntryType.Information);
            }
            catch
            {
                logger.WriteEntry("Error occurred during stopping the Service.", EventLogEntryType.Warning);
            }
            finally
            {
                serviceMainTimer = null;
                serviceOncePerDayTimer = null;
                autoCheckForUpdatesTaskScheduler = null;
                cancellationTokenSource = null;
                workTask = null;
            }
        }

        public string GetServerName()
        {
            return settingsProvider.ServerMachineName();
        }

        public string GetExePath()
        {
            return settingsProvider.GetExePath();
        }

        /// <summary>
        /// Is Machine Server or Workstation
        /// </summary>
        public bool IsServer()
        {
            return settingsProvider.IsRallatoServer;
        }

        public string GetPhone()
        {
            return settingsProvider.SupportPhone;
        }

        private void StartWcfUpdaterService(ref ServiceHost wcfServiceHost, string hostName, string portNumber, string endpointPath)
        {
            if (!settingsProvider.IsRallatoServer)
            {
                return;
            }

            if (wcfServiceHost != null)
            {
                wcfServiceHost.Close();
            }
            try
            {
                string baseAddress = "net.tcp://" + hostName + ":" + portNumber;
                wcfServiceHost = new WcfServiceHost(container, typeof(UpdaterService), new Uri(baseAddress));

                // Create a NetTcpBinding for a TCP-based WCF service.
                NetTcpBinding tcpBinding = new NetTcpBinding
                {
                    MaxReceivedMessageSize = 4294967296L, // 4GB
                    MaxBufferSize = 65536, // default 65536
                    ReceiveTimeout = TimeSpan.FromMinutes(59),
                    SendTimeout = TimeSpan.FromMinutes(59),
                    TransferMode = TransferMode.Streamed
                };
                tcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
                tcpBinding.Security.Mode = SecurityMode.None;

                // Add the service endpoint with the TCP configuration.
                wcfServiceHost.AddServiceEndpoint(typeof(IUpdaterService), tcpBinding, endpointPath);

                wcfServiceHost.Open();

                logger.WriteEntry($"WCF Service started at address - \"{baseAddress}/{endpointPath}\".", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                logger.WriteEntry(ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// The timer is stopped for the run and restarted by WorkCompleted, so runs never overlap
        /// and the two minutes count from the end of one run to the next tick. workTask holds the
        /// continuation, so OnStop waits for both the work and the restart.
        /// </summary>
        private void ServiceMainTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            serviceMainTimer.Stop();
            workTask = Task.Run(() => StartWorkMethod(_runMustInstallUpdatesAction)).ContinueWith(WorkCompleted);
        }

        /// <summary>
        /// This timer keeps its default auto-reset, so a tick fires each interval even if the
        /// previous run is still going; the serial-number step runs after the requirements step
        /// however that step ended.
        /// </summary>
        private void ServiceOncePerDayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Task.Run(UpdateSystemRequirementsInfo)
                .ContinueWith((_) =>
                {
                    /*run serial number check right away...but do in own thread after requirements data update is done*/
                    UpdateSerialNumberInAutoDlSetings();
                });
        }

        /// <summary>
        /// When the stored flag is not set yet, both major and minor updates are turned on if
        /// either is off, and the flag is then written with whether that change was made. For
        /// example, major on and minor off sets both on and writes true, while both on writes
        /// false.
        /// </summary>
        private void UpdateAutoUpdateSettings()
        {
            var dbAccessHelper = container.ResolveDbAccessHelper();
            if (!dbAccessHelper.IsAutoUpdateSettingsAlreadyEnabled())
            {
                bool autoUpdateSettingsDisabled = false;
                if (!dbAccessHelper.IsMajorUpdatesEnabled() || !dbAccessHelper.IsMinorUpdatesEnabled())
                {
                    dbAccessHelper.SetMajorUpdatesEnabled(true);
                    dbAccessHelper.SetMinorUpdatesEnabled(true);

                    autoUpdateSettingsDisabled = true;
                }

                dbAccessHelper.SetAutoUpdateSettingsEnabled(autoUpdateSettingsDisabled);
            }
        }

        private void UpdateSystemRequirementsInfo()
        {
            try
            {
                var systemRequirementsHelper = container.ResolveSystemRequirementsHelper();
                systemRequirementsHelper.UpdateSystemRequirementsInfo();

                var settingsProvider = container.ResolveSettingsProvider();
                // Old requirements data is only cleared on a server; any exception in this method
                // is logged as a warning and not rethrown.
                if (settingsProvider.IsRallatoServer)
                {
                    systemRequirementsHelper.ClearOldSystemRequirementsData();
                }

                logger.WriteEntry("System requirements info updated.", EventLogEntryType.Information);
            }
            catch
            {
                logger.WriteEntry("Error updating system requirements info!", EventLogEntryType.Warning);
            }
        }

        private void UpdateSerialNumberInAutoDlSetings()
        {
            var settingsProvider = container.ResolveSettingsProvider();
            if (!settingsProvider.IsRallatoServer)
            {
                return; /*this function should only be operational on server*/
            }

            try
            {
                string installsPath = settingsProvider.GetInstallsPath();
                string settingFileName = Path.Combine(installsPath, "AutoDLSettings.ini");
                var serialNumberHelper = container.ResolveSerialNumberHelper(settingFileName);

                string serialNumberFromFile;
                // The bool from the file read is ignored, so a missing or invalid file value still
                // takes part in the comparison below.
                serialNumberHelper.TryGetSerialNumberFromFile(out serialNumberFromFile);
                string serialNumberFromDb;
                // The file is rewritten only when the database serial is valid and differs from
                // the file value, ignoring case. For example, a null file value and a valid
                // database value compare as different, so the database value is written; an
                // invalid database value leaves the file alone.
                if (serialNumberHelper.TryGetSerialNumberFromDB(out serialNumberFromDb) &&
                    string.Compare(serialNumberFromFile, serialNumberFromDb, StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    serialNumberHelper.WriteSerialNumberToAutoDlSettings(serialNumberFromDb);

                    logger.WriteEntry("Serial number updated.", EventLogEntryType.Information);
                }
                else
                {
                    logger.WriteEntry("Serial number is up to date or invalid serial number stored in database.", EventLogEntryType.Information);
                }
            }
            catch
            {
                logger.WriteEntry("Error updating serial number!", EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Runs after the work task however it finished, so a failed or canceled run still restarts
        /// the timer.
        /// </summary>
        private void WorkCompleted(Task completedTask)
        {
            workTask = null;

            serviceMainTimer.Start();
        }

        private void StartWorkMethod(Func<int> runMustInstallUpdates)
        {
            // A worker is resolved on every tick with the current token, so canceling in OnStop
            // reaches the running worker.
            var worker = container.ResolveWorker(cancellationTokenSource.Token);
            worker.StartWork(runMustInstallUpdates);
        }

        private bool CanLaunchOnReboot()
        {
            try
            {
                // Any running process whose name contains "onclose" or "onreboot", ignoring case,
                // blocks the launch; if listing the processes throws, the launch is allowed.
                return !Process.GetProcesses().Any(
                    p =>
                    p.ProcessName.ToLowerInvariant().Contains("onclose") ||
                    p.ProcessName.ToLowerInvariant().Contains("onreboot"));
            }
            catch
            { }

            return true;
        }
        #endregion Private
        #endregion methods
    }
}
