/*
 * Hosts the updater as a Windows service. The constructor creates an event log source and an
 * IocContainer, and every later helper, setting and worker comes from that container. It also
 * starts a background check that may relaunch OnReboot.exe after a restart. OnStart opens up to
 * two net.tcp WCF endpoints and starts a two-minute timer whose handler runs one worker pass at a
 * time. It also runs the system-requirements and serial-number refresh once and then on a daily
 * timer, and can register an auto-install scheduler. OnStop closes the timers and the scheduler,
 * cancels the shared CancellationTokenSource handed to workers, waits briefly for a running pass
 * and clears the fields.
 */
using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using TallaZa.BusinessLogic;
using TallaZa.Interfaces;
using TallaZa.WcfService;
using Microsoft.Win32;

namespace TallaZa
{
    public class PelneroUpdaterWindowsService : System.ServiceProcess.ServiceBase
    {
        #region Fields

        /// <summary>
        /// Built in the constructor and shared by all methods; settings, registry access and
        /// helpers are resolved from it at each use rather than kept in fields.
        /// </summary>
        private readonly IocContainer container;
        /// <summary>
        /// Hosts for the primary and alternate endpoints, assigned through the ref parameter of
        /// StartWcfUpdaterService; they stay null when the machine is not a Rallato server.
        /// </summary>
        private ServiceHost wcfServiceHost;
        private ServiceHost altWcfServiceHost;
        private readonly ILogger logger;
        /// <summary>
        /// Fires every two minutes. Its handler stops it while a worker pass runs and WorkCompleted
        /// restarts it, so one pass ends before the next is scheduled.
        /// </summary>
        private System.Timers.Timer serviceMainTimer;
        private System.Timers.Timer serviceOncePerDayTimer;
        private IServiceTaskScheduler autoCheckForUpdatesTaskScheduler;
        /// <summary>
        /// Created in OnStart and cancelled in OnStop; its token is handed to each worker so that a
        /// stop request can end a pass.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// The current worker pass, or null when none is running; OnStop waits on it before
        /// finishing.
        /// </summary>
        private Task workTask;
        private IContainer components;

        /// <summary>
        /// Serves both as the argument passed to OnReboot.exe and as the marker searched for in the
        /// RunOnce value.
        /// </summary>
        private const string ON_REBOOT_SILENT_PARAMETER = "/silent";
        /// <summary>
        /// RunOnce key under HKEY_LOCAL_MACHINE where the OnReboot value is read and later deleted.
        /// </summary>
        private const string RUN_ONCE_REGISTRY_SUBKEY = @"Software\Microsoft\Windows\CurrentVersion\RunOnce\";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PelneroUpdaterWindowsService" /> class.
        /// </summary>
        public PelneroUpdaterWindowsService()
        {
            this.InitializeComponent();

            // The source is registered under its own log only on the first run; later starts find
            // it and skip creation.
            EventLog eventLog = new EventLog();
            if (!EventLog.SourceExists("TallaZaLogSource"))
            {
                EventLog.CreateEventSource("TallaZaLogSource", "TallaZaLog");
            }
            eventLog.Source = "TallaZaLogSource";
            eventLog.Log = "TallaZaLog";

            this.container = new IocContainer();
            // The event log must be registered before ResolveLogger is called, because every later
            // entry goes through the resolved logger.
            this.container.RegisterLogger(eventLog);
            this.logger = this.container.ResolveLogger();
            // Runs off the constructor's thread so the OnReboot check does not delay startup. It
            // may run alongside OnStart, so it uses only the container and the logger.
            Task.Run(() => {
                 StartPendingRebootUtility();
            });          
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// When implemented in a derived class, executes when a Start command is sent to the service by the Service Control Manager (SCM) or when the operating system starts (for a service that starts automatically). Specifies actions to take when the service starts.
        /// </summary>
        /// <param name="args">Data passed by the start command.</param>
        protected override void OnStart(string[] args)
        {
            // The workstation name becomes the host part of both net.tcp base addresses.
            string hostName = container.ResolveSystemHelper().GetWorkStationName();
            ISettingsProvider settingsProvider = container.ResolveSettingsProvider();
            // false selects the primary port and true the alternate one, and each endpoint gets
            // its own path. Each call returns early unless the machine is a Rallato server.
            StartWcfUpdaterService(ref wcfServiceHost, hostName, settingsProvider.GetUpdaterServicePortNumber(false), "UpdaterService");
            StartWcfUpdaterService(ref altWcfServiceHost, hostName, settingsProvider.GetUpdaterServicePortNumber(true), "RALLATO/UpdaterService");

            // Must exist before the first timer tick, because StartWorkMethod reads its token.
            this.cancellationTokenSource = new CancellationTokenSource();
            // 120000 ms is two minutes, so the first worker pass starts two minutes after the
            // service starts, not immediately.
            this.serviceMainTimer = new System.Timers.Timer(120000d);
            this.serviceMainTimer.Elapsed += this.ServiceMainTimer_Elapsed;
            this.serviceMainTimer.Start();

            // The serial-number step is chained with an unconditional ContinueWith. It therefore
            // runs after the requirements update finishes, whether that update succeeded or logged
            // an error.
            Task.Run(() =>
            {
                UpdateSystemRequirementsInfo();
            }).ContinueWith((task) =>
            {
                UpdateSerialNumberInAutoDlSetings();
            });

            // 86400000 ms is 24 hours; debug mode shortens it to 5 * 60 * 1000 = 300000 ms, which
            // is five minutes.
            double interval = 86400000d;
            if (settingsProvider.IsDebugMode())
            {
                interval = 5 * 60 * 1000;
            }

            this.serviceOncePerDayTimer = new System.Timers.Timer(interval);
            this.serviceOncePerDayTimer.Elapsed += this.ServiceOncePerDayTimer_Elapsed;
            this.serviceOncePerDayTimer.Start();

            // Both conditions must hold. Otherwise the scheduler field stays null, which is the
            // case OnStop checks for.
            if (settingsProvider.IsRallatoServer && settingsProvider.IsAutoInstallUpdatesEnabled())
            {
                // The callback receives isCriticalOnly from the scheduler and reads InstallStatus
                // from the product registry each time it fires.
                this.autoCheckForUpdatesTaskScheduler = this.container.RegisterAutoCheckForUpdatesScheduler((bool isCriticalOnly) =>
                {
                    string installStatus = this.container.ResolveRegistryHelper().GetProductRegistryValue("Install", "InstallStatus");
                    // InProgress or Failed, in any letter case, blocks the launch. Any other
                    // value, including null or empty, lets RunAutoInstallUpdates proceed.
                    if (string.Compare(installStatus, "InProgress", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        this.logger.WriteEntry("Check for AutoInstall Updates: Another instance of Update Manager is running.",
                            EventLogEntryType.Information);
                    }
                    else if (string.Compare(installStatus, "Failed", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        this.logger.WriteEntry("Check for AutoInstall Updates: An error occurred in previous launches of Update Manager!. User must run Update manager manually!",
                            EventLogEntryType.Information);
                    }
                    else
                    {
                        this.container.ResolveUpdateManagerLauncher().RunAutoInstallUpdates(isCriticalOnly);
                    }
                });
                // The callback is registered first and the scheduler is initialised only
                // afterwards.
                this.autoCheckForUpdatesTaskScheduler.InitScheduler();
            }
            this.logger.WriteEntry("Service is Started!", EventLogEntryType.Information);
        }

        /// <summary>
        /// Either of two paths can launch OnReboot.exe from the install folder. The first needs a
        /// RunOnce OnReboot value that contains /silent; that value is deleted whenever RunOnReboot
        /// returns without throwing, even if it declined to launch. The second needs a Rallato
        /// server and a leftover Logs\OnReboot.txt file.
        /// </summary>
        private void StartPendingRebootUtility()
        {
            ISettingsProvider settingsProvider = container.ResolveSettingsProvider();
            IRegistryHelper registryHelper = container.ResolveRegistryHelper();

            string onRebootRegistryValue = registryHelper.GetRegistryString(Registry.LocalMachine, RUN_ONCE_REGISTRY_SUBKEY, "OnReboot");
            string exePath = settingsProvider.GetExePath();
            string onRebootPath = Path.Combine(exePath, "OnReboot.exe");
            // Upper-casing both sides makes "/SILENT" or "/Silent" in the registry value match as
            // well.
            if (!string.IsNullOrWhiteSpace(onRebootRegistryValue) && onRebootRegistryValue.ToUpperInvariant()
                .Contains(ON_REBOOT_SILENT_PARAMETER.ToUpperInvariant()))
            {
                try
                {
                    RunOnReboot(onRebootPath, exePath);
                    registryHelper.DeleteRegistryObject(Registry.LocalMachine, RUN_ONCE_REGISTRY_SUBKEY, "OnReboot");
                }
                catch (Exception ex)
                {
                    this.logger.WriteEntry(
                        $"Launch OnReboot failed.  Error: {ex.Message}",
                        EventLogEntryType.Error);
                }
                // Returning here stops the file fallback below from launching OnReboot.exe a
                // second time.
                return;
            }

            // The above logic of launching OnReboot.exe relies on clearing the key, seen in the code above.
            // This is purely a fallback check in case a user reboots or shuts down their machine before the updates have fully finished.
            // So we check for the OnReboot.txt file that is created upon launch.
            if (settingsProvider.IsRallatoServer && File.Exists(Path.Combine(exePath, "Logs", "OnReboot.txt")))
            {
                try
                {
                    this.logger.WriteEntry("OnReboot file is exists-may be from previous install", EventLogEntryType.Warning);

                    RunOnReboot(onRebootPath, exePath);
                }
                catch (Exception ex)
                {
                    this.logger.WriteEntry(
                        $"Launch OnReboot failed.  Error: {ex.Message}",
                        EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Launches OnReboot.exe silently, with the install folder as working directory and no
        /// window. It does so only when the signature check passes and CanLaunchOnReboot finds no
        /// conflicting process.
        /// </summary>
        private void RunOnReboot(string onRebootPath, string exePath)
        {
            string errorDetails;
            bool trustedSignature;
            // When the check fails, a fixed warning is logged without errorDetails and nothing is
            // launched.
            if (!CertValidator.CertificateChecker.EnsureFileIsProperlySigned(
                    onRebootPath,
                    false,
                    out errorDetails,
                    out trustedSignature))
            {
                this.logger.WriteEntry(
                    "OnReboot assembly is not trusted!",
                    EventLogEntryType.Warning);
                return;
            }
            if (trustedSignature)
            {
                this.logger.WriteEntry(errorDetails, EventLogEntryType.Warning);
            }

            // Skips the launch while any OnClose or OnReboot process is running, which keeps a
            // second copy from starting.
            if (this.CanLaunchOnReboot())
            {
                Process.Start(
                    new ProcessStartInfo
                    {
                        FileName = onRebootPath,
                        Arguments = ON_REBOOT_SILENT_PARAMETER,
                        WorkingDirectory = exePath,
                        CreateNoWindow = true
                    });
            }
        }

        /// <summary>
        /// Does nothing unless the machine is a Rallato server. A host already in the ref field is
        /// closed first, so calling this again replaces it. Errors are logged and swallowed, so
        /// OnStart carries on even if one endpoint cannot open.
        /// </summary>
        private void StartWcfUpdaterService(
            ref ServiceHost wcfServiceHost,
            string hostName,
            string portNumber,
            string endpointPath)
        {
            ISettingsProvider settingsProvider = this.container.ResolveSettingsProvider();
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
                string baseAddress = $"net.tcp://{hostName}:{portNumber}";
                // The container is passed to WcfServiceHost together with the UpdaterService type.
                wcfServiceHost = new WcfServiceHost(
                    this.container, 
                    typeof(UpdaterService),
                    new Uri[] { new Uri(baseAddress) });
                // Streamed transfer with a 4294967296-byte (4 GiB) message limit allows very large
                // messages. MaxBufferSize caps the buffered part at 65536 bytes, and both send and
                // receive time out after 59 minutes.
                NetTcpBinding netTcpBinding = new NetTcpBinding
                    {
                        MaxReceivedMessageSize = 4294967296L,
                        MaxBufferSize = 65536,
                        ReceiveTimeout = TimeSpan.FromMinutes(59),
                        SendTimeout = TimeSpan.FromMinutes(59),
                        TransferMode = TransferMode.Streamed
                    };
                netTcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
                netTcpBinding.Security.Mode = SecurityMode.None;
                wcfServiceHost.AddServiceEndpoint(
                    typeof(IUpdaterService),
                    netTcpBinding,
                    endpointPath);
                // The host starts listening only when Open returns, and the address is logged only
                // after that.
                wcfServiceHost.Open();
                logger.WriteEntry($"WCF Service started at address - \"{baseAddress}/{endpointPath}\".", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                logger.WriteEntry(ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// When implemented in a derived class, executes when a Stop command is sent to the service by the Service Control Manager (SCM). Specifies actions to take when a service stops running.
        /// </summary>
        protected override void OnStop()
        {
            this.logger.WriteEntry("Attempt to stop the service.", EventLogEntryType.Information);
            try
            {
                // The timers and the scheduler are closed first, and only then is the token
                // cancelled so that a running worker can end.
                this.serviceMainTimer.Close();
                this.serviceOncePerDayTimer.Close();
                if (this.autoCheckForUpdatesTaskScheduler != null)
                {
                    this.autoCheckForUpdatesTaskScheduler.Close();
                }
                this.cancellationTokenSource.Cancel();
                this.cancellationTokenSource.Dispose();

                if (this.workTask != null)
                {
                    // Waits at most 10000 ms, ten seconds, and the stop continues whether or not
                    // the pass has finished.
                    this.workTask.Wait(10000);
                    this.workTask.Dispose();
                }
                this.logger.WriteEntry("Service is stopped.", EventLogEntryType.Information);
            }
            catch
            {
                // Any failure is only logged, so the stop still completes.
                this.logger.WriteEntry("Error occurred during stopping the Service.", EventLogEntryType.Warning);
            }
            finally
            {
                // The fields are cleared even after an error, so nothing from this run carries
                // over into a later OnStart.
                this.serviceMainTimer = null;
                this.serviceOncePerDayTimer = null;
                this.autoCheckForUpdatesTaskScheduler = null;
                this.cancellationTokenSource = null;
                this.workTask = null;
            }
        }

        /// <summary>
        /// Handles periodic execution of the main service logic.
        /// </summary>
        /// <param name="sender">The timer that triggers periodic execution.</param>
        /// <param name="e">Event arguments.</param>
        private void ServiceMainTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping the timer here and restarting it in WorkCompleted means the two-minute gap
            // counts from the end of one pass.
            this.serviceMainTimer.Stop();
            // workTask holds the continuation task, so OnStop's wait also covers WorkCompleted.
            // The continuation runs whether the pass finished, faulted or was cancelled.
            this.workTask = Task.Run(() =>
            {
                this.StartWorkMethod();
            }).ContinueWith(this.WorkCompleted);
        }

        /// <summary>
        /// Runs every 24 hours.
        /// </summary>
        /// <param name="sender">The timer that triggers periodic execution.</param>
        /// <param name="e">Event arguments.</param>
        private void ServiceOncePerDayTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Same requirements-then-serial-number chain as in OnStart, run on a pool thread.
            Task.Run(() =>
            {
                this.UpdateSystemRequirementsInfo();
            }).ContinueWith((task) =>
            {
                this.UpdateSerialNumberInAutoDlSetings();
            });
        }
        
        /// <summary>
        /// Updates system requirements info.
        /// </summary>
        private void UpdateSystemRequirementsInfo()
        {
            // Old data is cleared only on a Rallato server. Any exception is logged as a warning
            // and swallowed, so the chained serial-number step still runs.
            try
            {
                ISystemRequirementsHelper systemRequirementsHelper = this.container.ResolveSystemRequirementsHelper();
                systemRequirementsHelper.UpdateSystemRequirementsInfo();
                if (this.container.ResolveSettingsProvider().IsRallatoServer)
                {
                    systemRequirementsHelper.ClearOldSystemRequirementsData();
                }
                this.logger.WriteEntry("System requirements info updated.", EventLogEntryType.Information);
            }
            catch
            {
                this.logger.WriteEntry("Error updating system requirements info!", EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Updates serial number in autoDL setting file if it's wrong.
        /// </summary>
        private void UpdateSerialNumberInAutoDlSetings()
        {
            var settingsProvider = this.container.ResolveSettingsProvider();
            // Machines that are not a Rallato server skip the AutoDLSettings.ini check entirely.
            if (!settingsProvider.IsRallatoServer)
            {
                return;
            }

            try
            {
                string filePath = Path.Combine(settingsProvider.GetInstallsPath(), "AutoDLSettings.ini");
                ISerialNumberHelper serialNumberHelper = this.container.ResolveSerialNumberHelper(filePath);
                string filePathSerialNumber;
                serialNumberHelper.TryGetSerialNumberFromFile(out filePathSerialNumber);
                string databaseSerialNumber;
                // The file is rewritten only when the lookup into databaseSerialNumber succeeds
                // and that value differs, ignoring case, from filePathSerialNumber. Equal values
                // or a failed lookup fall through to the information entry.
                if (serialNumberHelper.TryGetSerialNumberFromFile(out databaseSerialNumber)
                    && (string.Compare(filePathSerialNumber, databaseSerialNumber, StringComparison.InvariantCultureIgnoreCase) != 0))
                {
                    serialNumberHelper.WriteSerialNumberToAutoDlSettings(databaseSerialNumber);
                    this.logger.WriteEntry("Serial number updated.", EventLogEntryType.Information);
                }
                else
                {
                    this.logger.WriteEntry("Serial number is up to date or invalid serial number stored in database.", EventLogEntryType.Information);
                }
            }
            catch
            {
                this.logger.WriteEntry("Error updating serial number!", EventLogEntryType.Warning);
            }
        }

        /// <summary>
        /// Clearing workTask and restarting the main timer schedules the next pass two minutes from
        /// now.
        /// </summary>
        private void WorkCompleted(Task completedTask)
        {
            this.workTask = null;
            this.serviceMainTimer.Start();
        }

        private void StartWorkMethod()
        {
            // A new worker is resolved for each pass and given the token of the current
            // CancellationTokenSource.
            var worker = this.container.ResolveWorker(this.cancellationTokenSource.Token);
            worker.StartWork();
        }

        /// <summary>
        /// Returns false when any running process name, lower-cased, contains onclose or onreboot.
        /// If the process list cannot be read, it falls back to true and the launch goes ahead.
        /// </summary>
        private bool CanLaunchOnReboot()
        {
            try
            {
                return !Process.GetProcesses().Any(
                    p => p.ProcessName.ToLowerInvariant().Contains("onclose") ||
                         p.ProcessName.ToLowerInvariant().Contains("onreboot"));
            }
            catch
            {
            }
            return true;
        }

        #endregion Methods

        #region Component Designer generated code

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.ServiceProcess.ServiceBase" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The null check matters because InitializeComponent does not create components.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // PelneroUpdaterWindowsService
            // 
            this.ServiceName = "TallaZa";
        }

        #endregion
    }
}
