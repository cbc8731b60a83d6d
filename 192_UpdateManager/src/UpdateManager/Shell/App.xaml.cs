/*
 * Runs an update session as a WPF application. At startup it sets up file logging and takes a
 * named mutex so that a second copy exits. It then either launches a separately signed executable
 * and closes, or attaches handlers to the shared CoreUpdateManagerProxy singleton, starts the
 * message channels, optionally shows the main window and runs the proxy's main routine on a
 * thread-pool thread. Proxy events then drive the UI: each form ID is turned into CommandMessage
 * sends, either inside this process or from "UpdateManager" to "Notifier". Most finishing paths
 * end in ForceClose, which waits two seconds and then closes the proxy, disposes the
 * MessageManager and exits through the dispatcher.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using CertValidator;
using Rallato.Shared.Legacy;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Settings;
using UpdateManager.Core.Utils;
using UpdateManager.Shell.Utils;
using UpdateManager.Core.Logging;

namespace UpdateManager.Shell
{
    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public partial class App : IDisposable
    {
        /// <summary>
        /// Status texts for the status bar and the notifier: HandleCheckUpdates picks one of the
        /// first two by updater feature, and the third is shown while updates install or download.
        /// </summary>
        private const string CheckingEligibility = "Checking Eligibility...";
        private const string CheckingUpdate = "Checking Update...";
        private const string ProcessingUpdate = "Processing your update. Please wait.";
        /// <summary>
        /// Named mutex held for the whole process lifetime; IsAnotherInstanceRunning creates it
        /// with initial ownership, and Dispose or OnExit (through DisposeMutex) releases it.
        /// </summary>
        private Mutex _mutex;

        public App()
        {
            // Subscribed in the constructor so exceptions from any thread reach
            // UnhandledExceptionHandler, including the thread-pool work queued in OnStartup and in
            // the form handler; that handler reports the error and force-closes.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
        }

        public void Dispose()
        {
            // Setting the field to null after disposing makes a later call here or in DisposeMutex
            // a no-op.
            _mutex?.Dispose();
            _mutex = null;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var args = e.Args;

            // The file logger is set up before the first TraceLog call so that startup messages
            // are recorded.
            new UpdaterLogInitializer().InitFileLogger();

            LogExt.TraceLog(this, "Update Manger with New UI Started Version:" + typeof(App).Assembly.GetName().Version?.ToString());

            // IsAnotherInstanceRunning returns the mutex's created-new flag, so false here means
            // the named mutex already existed; this copy then shuts down before legacy init or any
            // proxy use.
            if (!IsAnotherInstanceRunning())
            {
                LogExt.TraceLog(this, "Update Manger Another Instance exists");
                ForceClose(); //Should close gracefully if other process is running
                return;
            }

            // Runs only after the single-instance check has passed and before settings are read,
            // so both UI branches depend on it.
            LegacyFuncs.InitRallato32WithoutUIStartup();

            // The setting defaults to false, so the new UI path runs unless ShowOldUI is
            // explicitly enabled.
            if (AppSettingsService.Inst.GetBool("ShowOldUI", false))
            {
                LogExt.TraceLog(this, "Old UI should start");
                // The other executable starts only if it is found and its signature check passes;
                // the original arguments are joined with single spaces and passed on.
                if (FileFinderHelper.TryFindFile("UpdateManagerCore.exe", out var loc) && CertificateChecker.EnsureFileIsProperlySigned(loc, false))
                {
                    Process.Start(loc, string.Join(" ", args));
                }
                ForceClose(); //Should close gracefully whether or not the process is started
            }
            else
            {
                // Flags are matched by substring, so any argument that contains a token counts;
                // for example "/update_ver=5" turns on both silent mode and query-eligibility
                // mode. Every token that selects a special mode also makes the run silent, so none
                // of those modes shows a window or starts the notifier.
                var isSilentMode = args.Any(x => x.Contains("/silent") ||
                                                 x.Contains("/service_mustinstall") ||
                                                 x.Contains("/service_autoinstall") ||
                                                 x.Contains("/update_ver") ||
                                                 x.Contains("/sendFileToTracker:"));
                var isQueryEligibilityMode = args.Any(x => x.Contains("/update_ver"));
                var isSendFileToTrackerMode = args.Any(x => x.Contains("/sendFileToTracker:"));
                var isServiceMode = args.Any(x => x.Contains("/service_mustinstall") || x.Contains("/service_autoinstall"));

                LogExt.TraceLog(this, "New UI should start");
                // The notifier starts only in interactive runs, and only if the file is found and
                // its signature is verified.
                if (FileFinderHelper.TryFindFile("UMNotification.exe", out var notifierLocation) && !isSilentMode)    //here check if notifier is an expected file
                {
                    var isVerified = CertificateChecker.EnsureFileIsProperlySigned(notifierLocation, false); //we need to be sure that we are going to execute proper file

                    if(isVerified)
                    {
                        LogExt.TraceLog(this, "Starting UM Notifications");
                        // The launch is queued on the thread pool so that starting the notifier
                        // process does not hold up the rest of startup on the UI thread.
                        ThreadPool.QueueUserWorkItem(s =>
                        {
                            Process.Start(notifierLocation, "/um");
                        });
                    }
                }

                LogExt.TraceLog(this, "Starting proxy Events Attaching");
                // Handlers are attached before the channels start and before CoreUpdater_Main
                // runs, so events the proxy raises during its main routine are already handled.
                CoreUpdateManagerProxy.Inst.FormShowDialogFired += UpdateManager_FormShowDialogFired;
                CoreUpdateManagerProxy.Inst.MessageShowFired += Inst_MessageShowFired;
                CoreUpdateManagerProxy.Inst.LaunchApplicationFired += Inst_LaunchApplicationFired;
                CoreUpdateManagerProxy.Inst.ShowOldForm = false;

                LogExt.TraceLog(this, "Starting UpdaterChannelInitializer"); //All messages comes from proxy. So starting channels after proxy
                new UpdaterChannelInitializer().Init();

                if (!isSilentMode)
                {
                    LogExt.TraceLog(this, "Show main form");
                    // Created only in interactive runs; as the first window it becomes
                    // Application.Current.MainWindow, which IsTopMost null-checks for silent runs.
                    var mainWindow = new MainWindow();
                    mainWindow.Show();
                }
                // The main routine runs off the UI thread so the window stays responsive while the
                // proxy raises events; handlers that touch the window go through Dispatcher.
                ThreadPool.QueueUserWorkItem(s =>
                {
                    LogExt.TraceLog(this, "Starting CoreUpdateManagerProxy.Inst.CoreUpdater_Main Args=" + string.Join(" ", args));
                    ProcessInit(args, isQueryEligibilityMode, isSendFileToTrackerMode, isServiceMode, isSilentMode);
                });
            }
        }

        /// <summary>
        /// Runs the proxy's main routine with the raw arguments and decides how the session ends.
        /// Checks go in order: negative result, query eligibility, sending to the tracker, service,
        /// abort dialog exit, silent. Each of these ends the process, and all but the first also
        /// tell the notifier to ForceHide. Only an interactive, non-aborted run reaches the help
        /// prompt and the CheckUpdate command, and then the application stays open.
        /// </summary>
        private void ProcessInit(string[] args, bool isQueryEligibilityMode, bool isSendFileToTrackerMode, bool isServiceMode, bool isSilentMode)
        {
            try
            {
                var res = CoreUpdateManagerProxy.Inst.CoreUpdater_Main(args);

                // A negative result ends the run without hiding the notifier; zero and positive
                // results count as success.
                if (res < 0)
                {
                    LogExt.TraceLog(this, $"Application Failed to Init the CoreUpdater_Main with Error Number : {res}");
                    ForceClose();
                    return;
                }

                // The mode flags all imply silent mode, so the later silent check would also catch
                // these cases; the separate branches send the same ForceHide and differ only in
                // the logged message.
                if (isQueryEligibilityMode)
                {
                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                        new CommandMessage("ForceHide", string.Empty), typeof(CommandMessage)));
                    LogExt.TraceLog(this, $"Application finished to check the eligibility: the CoreUpdater_Main back with res= {res}");
                    ForceClose();
                    return;
                }

                if (isSendFileToTrackerMode)
                {
                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                        new CommandMessage("ForceHide", string.Empty), typeof(CommandMessage)));
                    LogExt.TraceLog(this, $"Application finished sending logs to tracker: the CoreUpdater_Main back with res= {res}");
                    ForceClose();
                    return;
                }

                if (isServiceMode)
                {
                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                        new CommandMessage("ForceHide", string.Empty), typeof(CommandMessage)));
                    LogExt.TraceLog(this, $"Application finished Service Request Processing: the CoreUpdater_Main back with res= {res}");
                    ForceClose();
                    return;
                }

                // If the proxy or its InfoObj is null, this comparison is false rather than
                // throwing, and flow continues.
                if (CoreUpdateManagerProxy.Inst?.InfoObj?.DialogExit == Rallato.Updater.Enums.DialogExitType.ABORT)
                {
                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                        new CommandMessage("ForceHide", string.Empty), typeof(CommandMessage)));
                    LogExt.TraceLog(this, $"Application aborted: the CoreUpdater_Main back with res= {res}");
                    ForceClose();
                    return;
                }

                if (isSilentMode)
                {
                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                       new CommandMessage("ForceHide", string.Empty), typeof(CommandMessage)));
                    LogExt.TraceLog(this, "Silent CoreUpdater_Main  back with res= " + res);
                    ForceClose();
                    return;
                }

                // The registry value defaults to "0", so a missing value shows the help; any other
                // stored value, such as "1", skips it.
                var showAutomaticUpdatesHelpValue = CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveRegistryHelper().GetProductRegistryValue("Install", "DontShowAutomaticUpdatesHelpOnStartup", "0");
                if (showAutomaticUpdatesHelpValue == "0")
                {
                    MessageManager.Inst.Send(new InternalMessageEnvelope(
                                  new CommandMessage("ShowAutomaticUpdatesHelp", string.Empty),
                                  typeof(CommandMessage)));
                }

                LogExt.TraceLog(this, "CoreUpdater_Main  back with res= " + res);

                // The notifier is told to check for updates only at the end of a successful
                // interactive run, after the main routine has returned.
                MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                      new CommandMessage("CheckUpdate", string.Empty), typeof(CommandMessage)));
            }

            catch (Exception ex)
            {
                LogExt.ErrorLog(this, ex);
                // In interactive mode a failure is only logged and the window stays open; silent
                // runs have no window, so they are closed.
                if (isSilentMode)
                    ForceClose();
            }
        }

        /// <summary>
        /// Every launch clears Topmost on the main window; the application closes only when
        /// OnClose.exe is launched without waiting for it to finish.
        /// </summary>
        private void Inst_LaunchApplicationFired(object sender, UpdateManagerLaunchApplicationEventArgs e)
        {
            LogExt.TraceLog(this, $"Inst_LaunchApplicationFired started:{ e.ApplicationName}");
            IsTopMost(false);

            if (!e.WaitForProcessToComplete)
            {
                if (e.ApplicationName == "OnClose.exe")
                {
                    LogExt.TraceLog(this, "Inst_LaunchApplicationFired no wait and OnClose is called");
                    ForceClose();
                }
            }
        }

        private void Inst_MessageShowFired(object sender, UpdateManagerMessageEventArgs e)
        {
            // A message box needs both a title and content; if either is null or empty, the event
            // is logged and ignored.
            if (string.IsNullOrEmpty(e.MessageContent) || string.IsNullOrEmpty(e.MessageTitle))
            {
                LogExt.TraceLog(this, "MessageShowFired with - Empty Massage");
                return;
            }

            IsTopMost(false);
            // MessageBox.Show blocks this handler until the box is dismissed; the Topmost reset
            // has already been queued on the dispatcher.
            MessageBox.Show(e.MessageContent, e.MessageTitle);
            LogExt.TraceLog(this, "MessageShowFired with - " + e.MessageContent);
        }

        /// <summary>
        /// Sets Topmost through BeginInvoke because proxy events can arrive on thread-pool threads;
        /// the change is queued and runs after the current dispatcher work. The null check covers
        /// silent runs that have no window.
        /// </summary>
        private void IsTopMost(bool value)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (Application.Current.MainWindow != null)
                    Application.Current.MainWindow.Topmost = value;
            }));
        }

        /// <summary>
        /// Turns each form ID the proxy asks to show into UI and notifier messages; form IDs that
        /// are not listed are ignored.
        /// </summary>
        private void UpdateManager_FormShowDialogFired(object sender, UpdateManagerFormsEventArgs e)
        {
            switch (e.FormID)
            {
                case EFormIDs.PelneroUpdater:
                    // The toolbar gets the count of updates whose IsInstalled is false; for
                    // example, 5 updates with 2 installed sends "3". If fetching the list fails,
                    // the error is logged and the other messages are still sent.
                    try
                    {
                        MessageManager.Inst.Send(new InternalMessageEnvelope(
                            new CommandMessage("LoadToolBar",
                                CoreUpdateManagerProxy.Inst.GetUpdatesList().Count(x => !x.IsInstalled).ToString()),
                            typeof(CommandMessage)));
                    }
                    catch (Exception ex)
                    {
                        LogExt.ErrorLog(this, ex);
                    }

                    MessageManager.Inst.Send(new InternalMessageEnvelope(
                        new CommandMessage("MainPageCheckGeneralError", string.Empty),
                        typeof(CommandMessage)));
                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                            new CommandMessage("Hide", string.Empty), typeof(CommandMessage)));
                    MessageManager.Inst.Send(new InternalMessageEnvelope(
                            new CommandMessage("StatusBarShowText", "Ready"),
                            typeof(CommandMessage)));
                    // After the updater form is shown and the notifier is hidden, the main window
                    // is set topmost.
                    IsTopMost(true);
                    LogExt.TraceLog(this, "FormShowDialogFired with - PelneroUpdater");
                    break;
                case EFormIDs.CheckingUpdateProgressbar:
                    IsTopMost(false);
                    HandleCheckUpdates();
                    LogExt.TraceLog(this, "FormShowDialogFired with - CheckingUpdateProgressbar");
                    break;
                case EFormIDs.UpdateStatusDisplay:
                    LogExt.TraceLog(this, "FormShowDialogFired with - UpdateStatusDisplay");
                    IsTopMost(false);

                    // In the INSTALL or DOWNLOAD state, updates run on the thread pool with
                    // progress reporting, and afterwards the notifier is hidden and the
                    // application closes.
                    if (CoreUpdateManagerProxy.Inst.InfoActionListState == Rallato.Updater.Enums.ActionListStates.INSTALL || CoreUpdateManagerProxy.Inst.InfoActionListState == Rallato.Updater.Enums.ActionListStates.DOWNLOAD)
                    {
                        MessageManager.Inst.Send(new InternalMessageEnvelope(
                                 new CommandMessage("StatusBarShowTextWithLoading", ProcessingUpdate),
                                 typeof(CommandMessage)));
                        MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                            new CommandMessage("Loading", ProcessingUpdate), typeof(CommandMessage)));
                        MessageManager.Inst.Send(new InternalMessageEnvelope(
                                  new CommandMessage("MainPageProcessStarted",
                                      string.Empty),
                                  typeof(CommandMessage)));
                        // Subscribed before ProcessUpdates starts, so progress from its first step
                        // reaches the status bar.
                        CoreUpdateManagerProxy.Inst.UpdateProgressEventFired += UpdateManager_UpdateProgressEventFired;

                        LogExt.TraceLog(this, "FormShowDialogFired with - ProcessUpdates with Mode " + CoreUpdateManagerProxy.Inst.InfoObj.Mode);
                        ThreadPool.QueueUserWorkItem(s =>
                        {
                            LogExt.TraceLog(this, "Start Proxy ProcessUpdates");
                            CoreUpdateManagerProxy.Inst.ProcessUpdates();
                            LogExt.TraceLog(this, "Finish Proxy ProcessUpdates");
                            MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                                new CommandMessage("Hide", string.Empty), typeof(CommandMessage)));
                            ForceClose();
                        });
                    }
                    else
                    {
                        LogExt.TraceLog(this, "FormShowDialogFired with - ProcessUpdates with Mode " + CoreUpdateManagerProxy.Inst.InfoObj.Mode);
                        // Must-install-only mode also processes in the background and closes, but
                        // shows plain status text without loading or progress messages.
                        if (CoreUpdateManagerProxy.Inst.InfoObj.Mode == Rallato.Updater.Enums.InstallationInfoMode.DoMustInstallOnly)
                        {
                            MessageManager.Inst.Send(new InternalMessageEnvelope(
                                 new CommandMessage("StatusBarShowText", ProcessingUpdate),
                                 typeof(CommandMessage)));

                            ThreadPool.QueueUserWorkItem(s =>
                            {
                                LogExt.TraceLog(this, "Start Proxy ProcessUpdates");
                                CoreUpdateManagerProxy.Inst.ProcessUpdates();
                                LogExt.TraceLog(this, "Finish Proxy ProcessUpdates");
                                MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                                    new CommandMessage("Hide", string.Empty), typeof(CommandMessage)));
                                ForceClose();
                            });
                        }
                        else
                        {
                            // Verify-file building follows the same background process-then-close
                            // pattern, with its own status text.
                            if (CoreUpdateManagerProxy.Inst.InfoObj.Feature == Rallato.Updater.Enums.UpdaterFeature.BuildVerifyFilesList)
                            {
                                MessageManager.Inst.Send(new InternalMessageEnvelope(
                                     new CommandMessage("StatusBarShowText", "Build and process verify files."),
                                     typeof(CommandMessage)));

                                ThreadPool.QueueUserWorkItem(s =>
                                {
                                    LogExt.TraceLog(this, "Start Proxy BuildVerifyFilesList");
                                    CoreUpdateManagerProxy.Inst.ProcessUpdates();
                                    LogExt.TraceLog(this, "Finish Proxy BuildVerifyFilesList");
                                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier",
                                        new CommandMessage("Hide", string.Empty), typeof(CommandMessage)));
                                    ForceClose();
                                });
                            }
                            else
                            {
                                // Otherwise ProcessUpdates runs synchronously on whichever thread
                                // raised this event, and the application stays open afterwards.
                                LogExt.TraceLog(this, "Start Proxy ProcessUpdates");
                                CoreUpdateManagerProxy.Inst.ProcessUpdates();
                                LogExt.TraceLog(this, "Finish Proxy ProcessUpdates");
                            }
                        }
                    }
                    break;
                case EFormIDs.Settings:
                    // Unlike the updater form, the toolbar receives the literal "settings" instead
                    // of a count of pending updates.
                    try
                    {
                        MessageManager.Inst.Send(new InternalMessageEnvelope(
                            new CommandMessage("LoadToolBar",
                                "settings"),
                            typeof(CommandMessage)));
                    }
                    catch (Exception ex)
                    {
                        LogExt.ErrorLog(this, ex);
                    }

                    MessageManager.Inst.Send(new InternalMessageEnvelope(
                           new CommandMessage("StatusBarShowText", "Ready"),
                           typeof(CommandMessage)));
                    IsTopMost(false);

                    LogExt.TraceLog(this, "FormShowDialogFired with - Settings");
                    break;
            }
        }

        /// <summary>
        /// Forwards the progress event args themselves as the command payload, together with their
        /// type, so the receiver can handle the typed object.
        /// </summary>
        private void UpdateManager_UpdateProgressEventFired(object sender, UpdateProgressFormEventArgs e)
        {
            MessageManager.Inst.Send(new InternalMessageEnvelope(
              new CommandMessage("StatusBarShowProgress", e, typeof(UpdateProgressFormEventArgs)),
              typeof(CommandMessage)));
        }

        /// <summary>
        /// Only the CheckUpdateList and ValidateEligibility features are handled; both call the
        /// same CheckUpdates and differ only in their status text. Any other feature sends nothing
        /// and does not call CheckUpdates.
        /// </summary>
        private static void HandleCheckUpdates()
        {
            switch (CoreUpdateManagerProxy.Inst.InfoObj.Feature)
            {
                case Rallato.Updater.Enums.UpdaterFeature.CheckUpdateList:
                    MessageManager.Inst.Send(new InternalMessageEnvelope(
                                       new CommandMessage("StatusBarShowTextWithLoading", CheckingUpdate),
                                       typeof(CommandMessage)));
                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier", new TextMessage(CheckingUpdate),
typeof(TextMessage)));
                    CoreUpdateManagerProxy.Inst.CheckUpdates();
                    break;
                case Rallato.Updater.Enums.UpdaterFeature.ValidateEligibility:
                    MessageManager.Inst.Send(new InternalMessageEnvelope(
                                       new CommandMessage("StatusBarShowTextWithLoading", CheckingEligibility),
                                       typeof(CommandMessage)));
                    MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier", new TextMessage(CheckingEligibility),
    typeof(TextMessage)));
                    CoreUpdateManagerProxy.Inst.CheckUpdates();
                    break;
            }
        }

        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            var ex = unhandledExceptionEventArgs.ExceptionObject as Exception;
            // The phone number is read from the proxy when the failure happens and goes into the
            // text sent to the notifier.
            var message = "Error occurred . If this problem persists call " + CoreUpdateManagerProxy.Inst.Phone + ".";
            MessageManager.Inst.Send(new PcMessageEnvelope("UpdateManager", "Notifier", new TextMessage(message),
    typeof(TextMessage)));
            // The exception is logged after the notifier message is sent; a non-Exception object
            // gives a null here.
            LogExt.ErrorLog(this, ex);
            ForceClose();
        }
        /// <summary>
        /// Shared by OnExit; disposing the owned mutex frees the name for the next instance.
        /// </summary>
        private void DisposeMutex()
        {
            _mutex?.Dispose();
            _mutex = null;
        }

        private bool IsAnotherInstanceRunning()
        {
            // Create a new Mutex. The first argument specifies initial ownerwhip
            // of Mutex to current thread. The second argument is the name
            _mutex = new Mutex(true, "Rallato_Pelnero_UpdateManagerNew_Mutex", out var firstMutex);
            // True when this call created the mutex, meaning no other process held the name; the
            // owning Mutex is kept in _mutex so the name stays taken while this process runs.
            return firstMutex;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            LogExt.TraceLog(this, "Exit Updater App");
            // On a normal exit the proxy is closed before the message manager is disposed, and the
            // mutex is released last.
            CoreUpdateManagerProxy.Inst.Close();
            MessageManager.Inst.Dispose();
            DisposeMutex();
        }

        private void ForceClose()
        {
            LogExt.TraceLog(this, "Force Close Updater App");
            // Blocks the calling thread for two seconds before the shutdown work is queued; if
            // called on the UI thread, the window stops responding for that time.
            Thread.Sleep(2000);
            Dispatcher?.BeginInvoke(new Action(() =>
            {
                CoreUpdateManagerProxy.Inst.Close();
                MessageManager.Inst.Dispose();
                Application.Current.Shutdown();
                // Environment.Exit ends the process with code 0 immediately, so thread-pool work
                // still running does not keep it alive.
                Environment.Exit(0);
            }));
        }
    }
}
