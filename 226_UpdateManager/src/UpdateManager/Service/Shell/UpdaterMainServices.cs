/*
 * Runs as a Windows service that drives automatic and mandatory product updates: at start it
 * registers named-pipe, UDP broadcast and event channels, subscribes to the message manager and
 * hands two callbacks to the core service proxy. Auto-update preparation checks registry install
 * status and the number of pending updates, starts a network node check and arms a one-shot
 * countdown timer. Timer expiry posts an internal ProceedUpdate command and a refusing node posts
 * AbortUpdate; the internal message handler then runs the update or cancels it. Updates run a
 * signature-checked updatemanager.exe, and registry flags written by it select the result
 * notification.
 */
using TallaZa.Core.Proxy;
using Rallato.Updater.Core.Proxy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Timers;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Communication.Registrations;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Settings;
using UpdateManager.Core.Utils;
using UpdateManager.Service.Shell.Utils;

namespace UpdateManager.Service.Shell
{
    public class UpdaterMainServices : ServiceBase
    {
        /// <summary>
        /// Arguments for the full automatic install, joined with spaces when updatemanager.exe is
        /// launched by the ProceedUpdate command.
        /// </summary>
        private readonly string[] _runAutoInstallCmd = new[] { "/automatic", "/service_autoinstall" };

        /// <summary>
        /// Same as the full automatic install with an extra critical-only switch; ProceedUpdate
        /// picks it while isCheckForCriticalOnlyUpdatesNow is true.
        /// </summary>
        private readonly string[] _runAutoInstallCriticalCmd = new[] { "/automatic", "/service_autoinstall", "/critical_only" };

        /// <summary>
        /// Arguments for the mandatory install path started from RunMustInstallUpdate.
        /// </summary>
        private readonly string[] _runMustInstallCmd = new[] { "/automatic", "/service_mustinstall" };


        /// <summary>
        /// Upper bound applied in GetDaysToWaitForAutoUpdates to the retry wait after a failed
        /// install, whatever the setting says.
        /// </summary>
        public const int MaximumNumberOfDaysToWaitBeforeRetryingAutoUpdates = 28;

        /// <summary>
        /// One-shot timer that gives users and network nodes a window to object before the update
        /// proceeds; it is only created when the new UI is in use.
        /// </summary>
        private readonly Timer countdownTimer;
        /// <summary>
        /// Shared between the preparation step, which sets it from its argument, and the internal
        /// handler, which reads it for ProceedUpdate and resets it to true after both ProceedUpdate
        /// and AbortUpdate, so the critical-only path is the default.
        /// </summary>
        private bool isCheckForCriticalOnlyUpdatesNow = true;
        private IContainer components;

        /// <summary>
        /// Builds the service; all channel and message wiring is left to OnStart.
        /// </summary>
        public UpdaterMainServices()
        {
            InitializeComponent();
            // Settings are saved before being read, so the ShowOldUI and AskUserWaitTime reads
            // below come from the saved settings.
            AppSettingsService.Inst.Save();
            // With ShowOldUI set, none of the new-UI setup runs and countdownTimer stays
            // unassigned.
            if (!AppSettingsService.Inst.GetBool("ShowOldUI", false))
            {
                try
                {
                    // Special exception handling for Service. Any unhandled exception thrown inside a Service will cause it
                    // to crash without any error/warning. Log the error message in this case.
                    AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;

                    // Register the event log writer
                    new UpdaterServicesLogInitializer().InitEventLogger();

                    // Initialize service
                    RallatoUpdaterServiceCoreProxy.Inst.RallatoUpdaterService_Init();
                    // The setting is used as a count of minutes: the timer below waits that many
                    // minutes plus one.
                    int seconds = AppSettingsService.Inst.GetInt("AskUserWaitTime", 5);
                    LogExt.TraceLog(this, "Init Services Successfully");

                    // Interval is 60000 ms times (setting + 1); with the default of 5 it is 360000
                    // ms, six minutes. AutoReset false makes it fire once per Start, and it stays
                    // disabled until StartAutoUpdateProcessPreparation starts it.
                    countdownTimer = new Timer(60000 * (seconds + 1))
                    {
                        AutoReset = false,
                        Enabled = false
                    };
                    countdownTimer.Elapsed += CountdownTimer_Elapsed;
                }
                catch (Exception e)
                {
                    // Any failure here is only logged, so the service can still be constructed
                    // with a partly initialized state.
                    LogExt.ErrorLog(this, e);
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread when the waiting window ends without an abort; the update itself
        /// is started indirectly through the internal message channel so it is handled in
        /// Inst_MessageReceived like any other command.
        /// </summary>
        private void CountdownTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is already one-shot; stopping it again keeps it idle until the next
            // preparation.
            countdownTimer.Stop();
            LogExt.TraceLog(this, "CheckNodes-> finished checking all nodes attached to this server");
            // The second command argument is only descriptive text; Inst_MessageReceived switches
            // on the command name alone.
            MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("ProceedUpdate", "BroadCAST Approach"), typeof(CommandMessage)));
        }

        /// <summary>
        /// Handler attached in the constructor for exceptions no code catches; it logs and does not
        /// stop the process from terminating.
        /// </summary>
        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // Any unhandled exception thrown inside a Service will cause it
            // to crash without any error/warning. Log the error message in this case.
            var exception = (e.ExceptionObject as Exception);
            // The as-cast gives null when the thrown object is not an Exception.
            LogExt.ErrorLog(this, exception);
        }

        /// <summary>
        /// Order matters: channels are registered and handlers attached before the core proxy
        /// starts, so messages raised by the callbacks it may invoke already have routes and
        /// listeners.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                RegisterChannels();
                MessageManager.Inst.InternalMessageReceived += Inst_MessageReceived;
                MessageManager.Inst.PcMessageReceived += Inst_PcMessageReceived;
                MessageManager.Inst.NetworkMessageReceived += Inst_NetworkMessageReceived;

                // The proxy receives the auto-update preparation callback, which takes a
                // critical-only flag, and the mandatory-install callback, which returns the update
                // manager exit code.
                RallatoUpdaterServiceCoreProxy.Inst.RallatoUpdaterService_OnStart(StartAutoUpdateProcessPreparation, RunMustInstallUpdate);
            }
            catch (Exception e)
            {
                LogExt.ErrorLog(this, e);
            }
        }

        /// <summary>
        /// Handles messages from the local notifier arriving over named pipes: progress and
        /// close-module replies are stamped with this computer's unique id and forwarded to the
        /// network.
        /// </summary>
        private void Inst_PcMessageReceived(object sender, ChannelEventArgs e)
        {
            // Add Unique Id to the message
            if (e.Message.MessageBodyType == typeof(GenericMessage<UpdatingProcessInfo>))
            {
                // The as-cast guards against a body whose type does not match the declared
                // MessageBodyType; a null result skips the message.
                var message = e.Message.Body as GenericMessage<UpdatingProcessInfo>;
                if (message != null)
                {
                    LogExt.TraceLog(this, "Message received - ServerName: '" + message.Data.ServerName + "'");
                    // Stamping FromComputerId marks the forwarded message as a reply, which
                    // receivers use in Inst_NetworkMessageReceived to avoid showing it as a
                    // prompt.
                    message.Data.FromComputerId = ComputerInformationHelper.GetUniqueID();
                    LogExt.TraceLog(this, "Message received - FromComputerId: '" + message.Data.FromComputerId + "'");
                    MessageManager.Inst.Send(new NetworkEnvelope(message, typeof(GenericMessage<UpdatingProcessInfo>)));
                    // Returning here prevents the CloseModulesRequest check from running for an
                    // already forwarded progress message.
                    return;
                }
            }
            if (e.Message.MessageBodyType == typeof(GenericMessage<CloseModulesRequest>))  // CloseModulesRequest
            {
                var message = e.Message.Body as GenericMessage<CloseModulesRequest>;
                if (message != null)
                {
                    LogExt.TraceLog(this, "Message received - ServerName: '" + message.Data.ServerName + "'");
                    message.Data.FromComputerId = ComputerInformationHelper.GetUniqueID();
                    LogExt.TraceLog(this, "Message received - FromComputerId: '" + message.Data.FromComputerId + "'");
                    MessageManager.Inst.Send(new NetworkEnvelope(message, typeof(GenericMessage<CloseModulesRequest>)));
                }
            }
        }

        /// <summary>
        /// Handles messages from other machines; prompts are passed to the local notifier only when
        /// they are addressed to this server, are not replies and a notifier process is running.
        /// </summary>
        private void Inst_NetworkMessageReceived(object sender, ChannelEventArgs e)
        {
            LogExt.TraceLog(this, "Main services Inst_NetworkMessageReceived: " + e.Message.Body.Content);
            if (e.Message.MessageBodyType == typeof(GenericMessage<UpdatingProcessInfo>))
            {
                var message = e.Message.Body as GenericMessage<UpdatingProcessInfo>;
                if (message != null)
                {
                    LogExt.TraceLog(this, "Message received - ServerName: '" + message.Data.ServerName + "'");
                    LogExt.TraceLog(this, "Message received - FromComputerId: '" + message.Data.FromComputerId + "'");
                    // All four conditions must hold: status AskingUser, matching server name,
                    // empty FromComputerId (an original request, not a reply stamped by
                    // Inst_PcMessageReceived) and a running UMNotification process.
                    if (message.Data.ComputerStatus == EUpdateProgressStatus.AskingUser
                        && IsCorrectServer(message)
                        && string.IsNullOrEmpty(message.Data.FromComputerId)
                        && ProcessHelper.FindProcess("UMNotification", false, LogManager.Inst))
                    {
                        LogExt.TraceLog(this, "RALLATO Application is Open - we should a message to warn user");
                        ShowNotification(message);
                    }
                    else {
                        LogExt.TraceLog(this, "No need to show notification: Status is not asking user or wrong server or reply message or notifier app is not launched.");
                    }
                }
            }
            else if (e.Message.MessageBodyType == typeof(GenericMessage<CloseModulesRequest>))
            {
                // Same filtering as for progress messages, applied to requests asking users to
                // close modules.
                var message = e.Message.Body as GenericMessage<CloseModulesRequest>;
                if (message != null)
                {
                    LogExt.TraceLog(this, "Close Modules Message received - ServerName: '" + message.Data.ServerName + "'");
                    LogExt.TraceLog(this, "Close Modules Message received - FromComputerId: '" + message.Data.FromComputerId + "'");
                    if (message.Data.ComputerStatus == EUpdateProgressStatus.AskingUser
                        && IsCorrectServer(message)
                        && string.IsNullOrEmpty(message.Data.FromComputerId)
                        && ProcessHelper.FindProcess("UMNotification", false, LogManager.Inst))
                    {
                        LogExt.TraceLog(this, "RALLATO Application is Open - we should show Close Modules message.");
                        ShowNotification(message);
                    }
                    else
                    {
                        LogExt.TraceLog(this, "No need to show Close Modules notification: Status is not asking user or wrong server or reply message or notifier app is not launched.");
                    }
                }
            }
            else if (e.Message.MessageBodyType == typeof(CommandMessage))
            {
                LogExt.TraceLog(this, "Main services Inst_NetworkMessageReceived:->Command Message " + e.Message.Body.Content);
                // The pipe list is rescanned before forwarding so a notifier pipe created after
                // start is found.
                RegisterNamedPipeChannel();
                // Command messages from the network are relayed unchanged to the local notifier,
                // with no server filtering.
                MessageManager.Inst.Send(
                    new PcMessageEnvelope("UpdateManager", "Notifier", e.Message.Body, typeof(CommandMessage)));
            }
        }

        /// <summary>
        /// Compares this service's configured server name with the one carried in the message,
        /// using the shared validation helper.
        /// </summary>
        private bool IsCorrectServer(GenericMessage<CloseModulesRequest> message)
        {
            return ServerNameValidationHelper.IsCorrectServer(RallatoUpdaterServiceCoreProxy.Inst.GetServerName(), message.Data.ServerName);
        }

        private bool IsCorrectServer(GenericMessage<UpdatingProcessInfo> message)
        {
            return ServerNameValidationHelper.IsCorrectServer(RallatoUpdaterServiceCoreProxy.Inst.GetServerName(), message.Data.ServerName);
        }

        /// <summary>
        /// Sets up the three channels used at start: local named pipes, UDP broadcast and the named
        /// event channel.
        /// </summary>
        private void RegisterChannels()
        {
            RegisterNamedPipeChannel();

            UdpClient.Register(AppSettingsService.Inst.GetString("BroadcastIP", "255.255.255.255"), AppSettingsService.Inst.GetInt("BroadcastPort", 6600));
            LogExt.TraceLog(this, "MessageHandlerChannel Register  Successfully");
            EventMessages.Register("RALLATOUpdateServicesEvents");
            LogExt.TraceLog(this, "MessageHandlerChannel Register  Successfully");
        }

        /// <summary>
        /// Scans the local pipe namespace for every pipe whose name contains RallatoUpdater and
        /// registers a client for each, with the pipe name used as both channel and pipe name. Each
        /// call rescans, so it is repeated before every local send.
        /// </summary>
        private void RegisterNamedPipeChannel()
        {
            LogExt.TraceLog(this, "Trying to connect to named pipes");
            var namedPipes = Directory.GetFiles(@"\\.\pipe\").Where(x=>x.Contains("RallatoUpdater")).ToList();
            if (namedPipes.Any())
            {
                foreach (var namedPipe in namedPipes)
                {
                    var pipeName = Path.GetFileName(namedPipe);
                    LogExt.TraceLog(this, $"Trying To Connect to Name pipe Server {pipeName}");
                    NamedPipes.RegisterClient(
                        AppSettingsService.Inst.GetString("PipeServerName", "."), pipeName, pipeName);
                }
            }
            else
            {
                // With no matching pipe nothing is registered, and later local notifications have
                // no pipe to go to.
                LogExt.ErrorLog(this, "No named pipe created, services can't send any notification ");
            }
        }

        /// <summary>
        /// Launches updatemanager.exe with the given switches and blocks until it exits, returning
        /// its exit code; 0 is returned when the install-status check blocks the run, the signature
        /// check fails or launching throws.
        /// </summary>
        private int RunUpdateManager(string[] cmd)
        {
            LogExt.TraceLog(this, "RunUpdateManager -> We are going to launch Update Manager -> checking the install status.");
            int ret = 0;

            // First check the registry to see if we should launch the update manager
            string installStatusError = AutoUpdates.CheckForCurrentInstallStatus(
                        RegistryHelper.GetProductRegistryValue("Install", "InstallStatus", ""),
                        RegistryHelper.GetProductRegistryValue("Install", "InstallStatusFailedDt", DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
                        GetDaysToWaitForAutoUpdates());
            // A non-empty string means the last install failed too recently to retry; the run is
            // skipped.
            if (installStatusError != "")
            {
                string logString = "RunUpdateManager -> " + installStatusError;
                LogExt.ErrorLog(this, logString);
                return 0;
            }
            else
            {
                LogExt.TraceLog(this, "RunUpdateManager -> CheckForCurrentInstallStatus returned no errors");

                // The trailing backslash is trimmed before combining so the working directory has
                // no trailing separator.
                string exePath = RallatoUpdaterServiceCoreProxy.Inst.GetExePath().TrimEnd('\\');
                string updateManagerFullPath = Path.Combine(exePath, "updatemanager.exe");
                string message;
                bool warning;
                // The executable is only started when its signature check passes; a passing check
                // with warning set still runs, after logging the message.
                if (!CertValidator.CertificateChecker.EnsureFileIsProperlySigned(updateManagerFullPath, false, out message, out warning))
                {
                    LogExt.ErrorLog(this, "Update Manager assembly is not trusted!");
                }
                else
                {
                    if (warning)
                    {
                        LogExt.ErrorLog(this, message);
                    }

                    try
                    {
                        ProcessStartInfo info = new ProcessStartInfo
                        {
                            FileName = updateManagerFullPath,
                            Arguments = string.Join(" ", cmd),
                            WorkingDirectory = exePath,
                            CreateNoWindow = true // run as non-interactive 
                        };
                        LogExt.TraceLog(this,
                            "RunUpdateManager -> Launching the update manager from path - '" + updateManagerFullPath +
                            "' with args - '" + info.Arguments + "'.");
                        var process = Process.Start(info);
                        // The calling thread is held until the update manager exits, so the result
                        // check that follows sees the registry it wrote.
                        process.WaitForExit();
                        ret = process.ExitCode;
                        LogExt.TraceLog(this, $"Launch UpdateManager success: Process Exit code - {ret}");
                    }
                    catch (Exception e)
                    {
                        LogExt.ErrorLog(this, "Launch UpdateManager failed.  Error: " + e.Message);
                        return ret;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Mandatory-install callback: when the update manager proxy reports at least one
        /// must-install update, it shows a local "being updated" notice, runs the update manager
        /// and reports the outcome.
        /// </summary>
        private int RunMustInstallUpdate()
        {
            int ret = 0;
            int numberOfUpdates = CoreUpdateManagerProxy.Inst.CheckMustInstallUpdates();
            if (numberOfUpdates > 0)
            {
                LogExt.TraceLog(this, $"RunMustInstallUpdate -> number of updates = {numberOfUpdates}");
                var commandMessages = new List<string>
                {
                    GetNotificationTitle("is being updated"),
                    "Pelnero is being updated on this workstation.",
                    RallatoUpdaterServiceCoreProxy.Inst.GetServerName() + "|RALLATO"
                };
                // The true argument keeps this notice on the local notifier only, with no network
                // broadcast.
                ShowNotification("UpdateNotification", commandMessages, true);

                ret = RunUpdateManager(_runMustInstallCmd);
                CheckIfAnyUpdatesInstalled();
            }
            return ret;
        }

        /// <summary>
        /// Returns how many days to wait before retrying after a failed install: servers use the
        /// NumberOfDaysToWaitBeforeRetryingAutoUpdates setting (default 15), every other machine
        /// waits 1 day. A configured 40 is cut to 28.
        /// </summary>
        private int GetDaysToWaitForAutoUpdates()
        {
            // if is server use the configured setting, else you always want to wait only one day
            int days = RallatoUpdaterServiceCoreProxy.Inst.IsServer() == true ? AppSettingsService.Inst.GetInt("NumberOfDaysToWaitBeforeRetryingAutoUpdates", 15) : 1;

            // just to make sure we will not accidentally set this value larger than 28
            if (days > MaximumNumberOfDaysToWaitBeforeRetryingAutoUpdates)
            {
                days = MaximumNumberOfDaysToWaitBeforeRetryingAutoUpdates; // 4 weeks
            }
            return days;
        }

        /// <summary>
        /// Auto-update callback. Returns without doing anything when the install-status check
        /// blocks a retry or no auto-install update is available; otherwise it asks network nodes
        /// and starts the countdown that ends in ProceedUpdate.
        /// </summary>
        private void StartAutoUpdateProcessPreparation(bool isCriticalOnly)
        {
            LogExt.TraceLog(this, "StartAutoUpdateProcessPreparation -> Starting");

            // Step 1: First check the registry to see if we should launch the update manager
            string installStatusError = AutoUpdates.CheckForCurrentInstallStatus(
                        RegistryHelper.GetProductRegistryValue("Install", "InstallStatus", ""),
                        RegistryHelper.GetProductRegistryValue("Install", "InstallStatusFailedDt", DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
                        GetDaysToWaitForAutoUpdates());
            if (installStatusError != "")
            {
                string logString = "StartAutoUpdateProcessPreparation -> " + installStatusError;
                LogExt.ErrorLog(this, logString);
                return;
            }
            else
            {
                LogExt.TraceLog(this, "StartAutoUpdateProcessPreparation -> CheckForCurrentInstallStatus returned no errors");

                // Step 2: Check if there are any updates available
                int numberOfUpdates = CoreUpdateManagerProxy.Inst.CheckAutoInstallUpdates(isCriticalOnly);
                LogExt.TraceLog(this, $"StartAutoUpdateProcessPreparation -> number of updates = {numberOfUpdates}");

                // Zero or a negative count both count as no updates.
                if (numberOfUpdates <= 0)
                {
                    LogExt.TraceLog(this, "StartAutoUpdateProcessPreparation -> NO auto update for this client");
                    return;
                }

                // if we have updates let ask the users to close RALLATO
                RegisterNamedPipeChannel();

                // A new node object is used each time; CheckNodes subscribes to its completion
                // event and OnCheckFinishedEvent unsubscribes.
                CheckNodes(new NetworkNode());
                // The flag must be set before the timer starts, since the elapsed path reads it
                // when choosing the install switches.
                isCheckForCriticalOnlyUpdatesNow = isCriticalOnly;
                countdownTimer.Start();
                LogExt.TraceLog(this, "StartAutoUpdateProcessPreparation ->CheckNodes Started");
            }
        }

        /// <summary>
        /// Subscribes before starting the check so a completion raised during StartCheck is not
        /// missed.
        /// </summary>
        private void CheckNodes(INode networkNode)
        {
            networkNode.OnCheckFinished += OnCheckFinishedEvent;
            networkNode.StartCheck();
        }

        /// <summary>
        /// Node check completion: only a Refusing status acts, posting AbortUpdate internally; any
        /// other status lets the running countdown proceed.
        /// </summary>
        private void OnCheckFinishedEvent(object e, NodeCheckFinishedEventArgs s)
        {
            LogExt.TraceLog(this, "OnCheckFinishedEvent->Started");
            ((INode)e).OnCheckFinished -= OnCheckFinishedEvent;

            // Detaching uses the sender cast to INode, so the sender must be the node passed to
            // CheckNodes.
            if (s.Status == EUpdateProgressStatus.Refusing)
            {
                LogExt.TraceLog(this, "CheckNodes-> abortUpdateProcess is fired ");
                MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("AbortUpdate", string.Empty), typeof(CommandMessage)));
            }
            LogExt.TraceLog(this, "OnCheckFinishedEvent->Finished");
        }

        /// <summary>
        /// Reads the result flags left in the registry after an update run and sends one
        /// notification: success or failure from NotificationMessage, or a problems notice when
        /// PendingMessages is "1". Workstations notify locally only; servers also broadcast.
        /// </summary>
        private void CheckIfAnyUpdatesInstalled()
        {
            LogExt.TraceLog(this, "CheckIfAnyUpdatesInstalled->Started");
            var finalComputerType = RallatoUpdaterServiceCoreProxy.Inst.IsServer() ? "the server" : "this workstation";

            string notMessage = RegistryHelper.GetProductRegistryValue("Install", "NotificationMessage", "");
            if (notMessage != string.Empty)
            {
                // Comparison is case-insensitive; any other value shows nothing but the key is
                // still removed below.
                switch (notMessage.ToLowerInvariant())
                {
                    case "success":
                        LogExt.TraceLog(this, "CheckIfAnyUpdatesInstalled->Success");

                        string builBeNumber = RegistryHelper.GetProductRegistryValue("General", "Installed Version", "");

                        var commandMessages = new List<string>
                        {
                            GetNotificationTitle("updated successfully"),
                            $"Pelnero Updated to build {builBeNumber} on {finalComputerType}.",
                            RallatoUpdaterServiceCoreProxy.Inst.GetServerName() + "|RALLATO"
                        };
                        // A success clears the stored Failed status and its date, so the retry
                        // delay from GetDaysToWaitForAutoUpdates no longer applies.
                        if (string.Compare(RegistryHelper.GetProductRegistryValue("Install", "InstallStatus", ""), "Failed", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            // the last process failed, remove the continue failing flag so we can try again 
                            RegistryHelper.RemoveRegistryKey("Install", "InstallStatus");
                            RegistryHelper.RemoveRegistryKey("Install", "InstallStatusFailedDt");
                        }

                        ShowNotification("UpdateNotification", commandMessages, isLocalOnlyNotification: !RallatoUpdaterServiceCoreProxy.Inst.IsServer());
                        break;
                    case "failed":
                        LogExt.TraceLog(this, "CheckIfAnyUpdatesInstalled->Failed");

                        string phone = GetSupportPhoneNumber();

                        var commandMessagesFailed = new List<string>
                        {
                            GetNotificationTitle("failed to update"),
                            $"Pelnero could not automatically update on {finalComputerType}. Please contact support at {phone}.",
                            RallatoUpdaterServiceCoreProxy.Inst.GetServerName() + "|RALLATO"
                        };
                        ShowNotification("UpdateNotification", commandMessagesFailed, isLocalOnlyNotification: !RallatoUpdaterServiceCoreProxy.Inst.IsServer());
                        break;
                        // if the value is anything else don't worry about it
                }

                // Removing the key makes each result notified once; a later call falls through to
                // the PendingMessages check.
                RegistryHelper.RemoveRegistryKey("Install", "NotificationMessage");
                return;
            }

            // Only reached when NotificationMessage is absent or empty.
            if (RegistryHelper.GetProductRegistryValue("Install", "PendingMessages", "").ToLowerInvariant() == "1")
            {
                LogExt.TraceLog(this, "CheckIfAnyUpdatesInstalled->Pending message this means that no update was installed but requires user interaction");
                string phone = GetSupportPhoneNumber();

                var commandMessages = new List<string>
                {
                    GetNotificationTitle("problems applying update"),
                    $"There were problems applying some updates through the automatic update process on {finalComputerType}. Please contact support at {phone}.",
                    RallatoUpdaterServiceCoreProxy.Inst.GetServerName() + "|RALLATO"
                };
                ShowNotification("UpdateNotification", commandMessages, isLocalOnlyNotification: !RallatoUpdaterServiceCoreProxy.Inst.IsServer());
                return;
            }
            LogExt.TraceLog(this, "CheckIfAnyUpdatesInstalled->notification message not exists in the registry, this means that no updates run on this machine");
        }

        /// <summary>
        /// Starts from the phone number held by the service proxy and replaces it with the update
        /// manager proxy's value when reading that succeeds; any exception keeps the first value.
        /// </summary>
        private static string GetSupportPhoneNumber()
        {
            var phone = RallatoUpdaterServiceCoreProxy.Inst.GetPhone();
            try
            {
                phone = CoreUpdateManagerProxy.Inst.Phone;
            }
            catch
            {
                // ignored
            }

            return phone;
        }

        /// <summary>
        /// Builds the notification title from the installed version, for example "15.2.3" with
        /// "updated successfully" gives "RALLATO 15.2 updated successfully". An unparsable or empty
        /// version leaves "RALLATO updated successfully".
        /// </summary>
        private string GetNotificationTitle(string postMessage)
        {
            string uMvers = RegistryHelper.GetProductRegistryValue("General", "Installed Version", "", true);

            string title = $"RALLATO {postMessage}";

            // for installing setup version 15.0 and above notification title must be in this format RALLATO x.y is being/failed to/updated successfully ...
            if (Version.TryParse(uMvers, out var oldversion))
            {
                title = $"RALLATO {oldversion.Major}.{oldversion.Minor} {postMessage}";
            } 

            return title;
        }

        /// <summary>
        /// Handles internal commands posted by the countdown timer and the node check; other body
        /// types and unknown commands are ignored.
        /// </summary>
        private void Inst_MessageReceived(object sender, ChannelEventArgs e)
        {
            LogExt.TraceLog(this, "Main Services->InternalMessageReceived");
            if (e.Message.MessageBodyType == typeof(CommandMessage))
            {
                var message = e.Message.Body as CommandMessage;
                string[] cmd;
                switch (message?.Command)
                {
                    case "AbortUpdate":
                        LogExt.TraceLog(this, "ABORT Update message is called");
                        // Stopping the timer prevents a later ProceedUpdate for the cancelled run.
                        countdownTimer.Stop();
                        // ForceHide is sent before the postponed notice to close any notification
                        // already showing for this server.
                        ShowNotification("ForceHide", new List<string> { $"{RallatoUpdaterServiceCoreProxy.Inst.GetServerName()}|RALLATO" });
                        var commandMessages = new List<string>
                        {
                            GetNotificationTitle("update postponed"),
                            "Pelnero Update was postponed by a network user.",
                            $"{RallatoUpdaterServiceCoreProxy.Inst.GetServerName()}|RALLATO"
                        };
                        // This overload passes false for local-only, so the postponed notice is
                        // also broadcast on the network.
                        ShowNotification("UpdateNotification", commandMessages);
                        isCheckForCriticalOnlyUpdatesNow = true;
                        break;

                    case "ProceedUpdate":
                        LogExt.TraceLog(this, "RunUpdateManager message is called");
                        // Critical-only switches are used unless the last preparation set the flag
                        // to false.
                        cmd = isCheckForCriticalOnlyUpdatesNow ? this._runAutoInstallCriticalCmd : this._runAutoInstallCmd;

                        // The exit code is not used here; the result is read from the registry by
                        // CheckIfAnyUpdatesInstalled.
                        RunUpdateManager(cmd);
                        CheckIfAnyUpdatesInstalled();
                        isCheckForCriticalOnlyUpdatesNow = true; // set the flag back to true to be ready for the next update process.
                        break;
                }
            }
        }

        /// <summary>
        /// Passes a progress prompt received from the network to the local notifier, rescanning
        /// pipes first.
        /// </summary>
        private void ShowNotification(GenericMessage<UpdatingProcessInfo> message)
        {
            RegisterNamedPipeChannel();
            MessageManager.Inst.Send(
                new PcMessageEnvelope("UpdateManager", "Notifier", message, typeof(GenericMessage<UpdatingProcessInfo>))); // UDP client is Broadcast to all client machine to show Notifier For User, Named pipe is local message
        }

        /// <summary>
        /// Passes a close-modules prompt to the local notifier, rescanning pipes first.
        /// </summary>
        private void ShowNotification(GenericMessage<CloseModulesRequest> message)
        {
            RegisterNamedPipeChannel();
            MessageManager.Inst.Send(
                new PcMessageEnvelope("UpdateManager", "Notifier", message, typeof(GenericMessage<CloseModulesRequest>))); // UDP client is Broadcast to all client machine to show Notifier For User, Named pipe is local message
        }

        /// <summary>
        /// Defaults to sending both locally and over the network.
        /// </summary>
        private void ShowNotification(string command, List<string> commandMessages)
        {
            ShowNotification(command, commandMessages, false);
        }

        /// <summary>
        /// Always sends the command to the local notifier; unless isLocalOnlyNotification is true,
        /// a second, separately built copy goes out as a network envelope, which other services
        /// relay to their own notifiers.
        /// </summary>
        private void ShowNotification(string command, List<string> commandMessages, bool isLocalOnlyNotification)
        {
            RegisterNamedPipeChannel();
            MessageManager.Inst.Send(
                new PcMessageEnvelope("UpdateManager", "Notifier", new CommandMessage(command, commandMessages, typeof(List<string>)), typeof(CommandMessage))); // UDP client is Broadcast to all client machine to show Notifier For User, Named pipe is local message
            if (!isLocalOnlyNotification)
            {
                MessageManager.Inst.Send(
                    new NetworkEnvelope(new CommandMessage(command, commandMessages, typeof(List<string>)), typeof(CommandMessage)));
            }
        }

        /// <summary>
        /// Stops the core service before disposing the message manager; any error is logged and not
        /// rethrown.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                RallatoUpdaterServiceCoreProxy.Inst.RallatoUpdaterService_OnStop();
                MessageManager.Inst.Dispose();
            }
            catch (Exception e)
            {
                LogExt.ErrorLog(this, e);
            }
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose rather than a finalizer,
        /// then lets the base service clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container disposed in Dispose and sets the service name to "Service1".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }
}
