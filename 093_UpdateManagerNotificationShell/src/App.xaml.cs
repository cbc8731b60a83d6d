/*
 * Runs a per-user tray notifier that exits at once under the SYSTEM account or in tutor mode. It
 * then holds a per-user named mutex so only one instance keeps running, registers pipe, event and
 * UDP channels, and subscribes to their messages. Text, command, process-info and close-request
 * messages become toast notifications, most of them only after the broadcasting server name
 * matches the one the core updater proxy reports. A dispatcher timer drives periodic update checks
 * through that proxy. The timer is switched off while a check runs and back on when the result is
 * handled or the check fails.
 */
using Rallato.Updater;
using Rallato.Updater.Core.Proxy;

using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Communication.Registrations;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Settings;
using UpdateManager.Core.SystemTray;
using UpdateManager.Core.Utils;
using UpdateManager.Notification.Shell.Utils;
using UpdateManager.Notification.Shell.View;
using ProcessHelper = UpdateManager.Core.Utils.ProcessHelper;

namespace UpdateManager.Notification.Shell
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : IDisposable
    {
        /// <summary>
        /// Disabled at the start of every update check and re-enabled when the update list is
        /// handled, when a "HideUpdate" command arrives, or when the core updater returns a
        /// negative result or throws.
        /// </summary>
        DispatcherTimer _checkUpdatesTimer;

        /// <summary>
        /// The one toast window currently or last shown. ShowNotification replaces it only when it
        /// reports CanShow. Hide and ForceHide commands and HandleGettingUpdatesList read it so
        /// that a second updates toast is not stacked on a visible one.
        /// </summary>
        ToastNotificationContainer _container;

        /// <summary>
        /// Created in IsAnotherInstanceRunning and kept for the life of the process. Dispose and
        /// DisposeMutex both release it and set it to null, so a repeated call does nothing.
        /// </summary>
        Mutex _mutex;

        public App()
        {
            // Subscribed in the constructor so that an unhandled exception on any thread, even
            // before OnStartup runs, is logged and ends in ForceClose.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
        }

        public void Dispose()
        {
            _mutex?.Dispose();
            _mutex = null;
        }
        protected override void OnStartup(StartupEventArgs e)
        {
            // The SYSTEM and tutor-mode checks come before everything else. Environment.Exit ends
            // the process on the spot, so no channel, tray icon or mutex is created in those
            // cases.
            base.OnStartup(e);

            // we exit right away if we are running as SYSTEM
            if (IsRunningAsSystem())
            {
                Environment.Exit(0);
            }
            // we exit right away if we are running on Tutor Mode
            if (IsInTutorMode())
            {
                LogExt.TraceLog(this, "Tutor mode detected. We will not launch notifier app in tutor mode.");
                Environment.Exit(0);
            }

            var args = e.Args;
            new NotificationLogInitializer().InitFileLogger();

            // The switch matches case-insensitively as a substring anywhere in an argument, so
            // "/FirstTime" and "x/firsttimey" both match.
            if (args.Any(a => a.ToLowerInvariant().Contains("/firsttime")))
            {
                ProcessHelper.FindProcess("UMNotification", true, LogManager.Inst);
                LogExt.TraceLog(this, "Notification Application called from the check for update at first time per day");
            }

            LogExt.TraceLog(this, "Notification with New UI Started Version:" + GetType().Assembly.GetName().Version);
            // IsAnotherInstanceRunning returns true only when this process created the mutex. This
            // branch therefore covers both a mutex already owned by another instance and a mutex
            // that could not be created.
            if (!IsAnotherInstanceRunning())
            {
                LogExt.TraceLog(this, "Notification Another Instance exists or cannot create mutex");

                // ForceClose only queues the shutdown on the dispatcher. The return is what stops
                // this duplicate instance from registering channels, the tray icon or the timer
                // before it exits.
                ForceClose();

                return;
            }

            // The icon comes from an application pack resource and the context menu from the
            // "NotifierContextMenu" resource. A double-click hands off to OnIconDoubleClick, which
            // launches UpdateManager.exe.
            TrayIconInitializer.Inst.InitTrayIcon(GetResourceStream(new Uri("pack://application:,,,/Resources/Icons/window.ico")), "Update Manager Notifier", (System.Windows.Controls.ContextMenu)FindResource("NotifierContextMenu"), OnIconDoubleClick);

            // Both servers listen on the same pipe name with the user name appended. For example,
            // with the default name and user "user", the pipe is "RallatoUpdater_user", so each
            // signed-in user gets a separate pipe.
            NamedPipes.RegisterServer(
                $"{AppSettingsService.Inst.GetString("PipeName", "RallatoUpdater")}_{Environment.UserName}",
                "UMServer");
            // Same per-user pipe name as the registration above, with a second registration name,
            // "ServicesServer".
            NamedPipes.RegisterServer($"{AppSettingsService.Inst.GetString("PipeName", "RallatoUpdater")}_{Environment.UserName}", "ServicesServer");
            EventMessages.Register("NEvents");
            UdpClient.Register(AppSettingsService.Inst.GetString("BroadcastIP", "255.255.255.255"),
                               AppSettingsService.Inst.GetInt("BroadcastPort", 6600));
            LogExt.TraceLog(this, "MessageHandlerChannel Register  Successfully");

            // PC and internal messages share one handler. Network messages go to a separate
            // handler that only answers server-discovery requests.
            MessageManager.Inst.PcMessageReceived += Inst_MessageReceived;
            MessageManager.Inst.InternalMessageReceived += Inst_MessageReceived;

            MessageManager.Inst.NetworkMessageReceived += Inst_NetworkMessageReceived;
            CoreUpdateManagerProxy.Inst.ShowOldForm = false;
            // From here on, form events from the core updater arrive through
            // Inst_FormShowDialogFired. That handler is the normal path by which a successful
            // check ends up re-enabling the timer.
            CoreUpdateManagerProxy.Inst.FormShowDialogFired += Inst_FormShowDialogFired;

            _checkUpdatesTimer = new DispatcherTimer();
            _checkUpdatesTimer.Tick += CheckUpdates_Tick;
            // TimeSpan(hours, minutes, seconds) is used here, so the minute is always added. The
            // default 24 gives 24:01:00, and a setting of 6 gives 06:01:00.
            _checkUpdatesTimer.Interval = new TimeSpan(AppSettingsService.Inst.GetInt("CheckUpdateTimerDuration", 24), 1, 0);
            _checkUpdatesTimer.Start();

            // The timer is already running at this point. An instance started with "/um" still
            // checks periodically and only skips the immediate check. The match is again a
            // case-insensitive substring test.
            if (args.Any(a => a.ToLowerInvariant().Contains("/um")))
            {
                LogExt.TraceLog(this, "Notification is started by Update manager we will not run the Check Updates now");
                return;
            }

            LogExt.TraceLog(this, "Check Updates now");
            // The first check is queued on a thread-pool thread so that OnStartup returns without
            // waiting for the core updater.
            ThreadPool.QueueUserWorkItem(s => CheckUpdates(args));
        }

        void ShowAutoUpdatesEnabledNotification()
        {
            // When the proxy reports a change, the toast is marshalled to the UI thread and the
            // proxy is told it was shown. The toast is closable, uses outer content and is not
            // pinned.
            if (CoreUpdateManagerProxy.Inst.NeedToShowAutoUpdateSettingsWereModified())
            {
                DispatcherExt.Invoke(this, () =>
                {
                    ShowNotification(new NotifyAutoUpdatesEnabled(), true, true, false);
                });

                CoreUpdateManagerProxy.Inst.UpdateAutoUpdateSettingsShown();
            }
        }

        void OnIconDoubleClick()
        {
            ProcessHelper.LaunchApplication("UpdateManager.exe", LogManager.Inst);
        }

        /// <summary>
        /// Answers server-discovery broadcasts. A reply goes out only for a ComputerExtraInfo body
        /// from the matching server that has an empty ComputerId and whose FromComputerId is not
        /// this machine's ID, compared case-insensitively. The reply fills in the OS name and sets
        /// both IDs to this machine's ID. An echo of that reply therefore fails the
        /// empty-ComputerId test and is not answered again.
        /// </summary>
        void Inst_NetworkMessageReceived(object sender, ChannelEventArgs e)
        {
            LogExt.TraceLog(this, "Message received at notification shell.");
            if ((e.Message != null) &&
                (e.Message.MessageBodyType == typeof(GenericMessage<ComputerExtraInfo>)) &&
                e.Message.Body is GenericMessage<ComputerExtraInfo> message &&
                IsCorrectServer(message) &&
                (string.IsNullOrWhiteSpace(message.Data.ComputerId)) &&
                (string.Compare(message.Data.FromComputerId, ComputerInformationHelper.GetUniqueID(), StringComparison.InvariantCultureIgnoreCase) != 0))
            {
                LogExt.TraceLog(this, "Server Name - " + message.Data.ServerName);
                LogExt.TraceLog(this, "OS Name - " + ComputerInformationHelper.GetOsFriendlyName());
                message.Data.OperatingSystem = ComputerInformationHelper.GetOsFriendlyName();
                message.Data.FromComputerId = message.Data.ComputerId = ComputerInformationHelper.GetUniqueID();
                // sending reply about detect server
                MessageManager.Inst.Send(new NetworkEnvelope((IMessageBody)message, typeof(GenericMessage<ComputerExtraInfo>)));
            }
        }


        void Inst_FormShowDialogFired(object sender, UpdateManagerFormsEventArgs e)
        {
            LogExt.TraceLog(this, "Inst_FormShowDialogFired- Fired with - " + e.FormID);
            // The progress-bar form starts the proxy's update check. The other handled form ID
            // processes the update list and turns periodic checking back on. Any other form ID is
            // ignored.
            switch (e.FormID)
            {
                case EFormIDs.CheckingUpdateProgressbar:
                    CoreUpdateManagerProxy.Inst.CheckUpdates();
                    break;
                case EFormIDs.PelneroUpdater:
                    HandleGettingUpdatesList();
                    _checkUpdatesTimer.IsEnabled = true;
                    break;
            }
        }

        void HandleGettingUpdatesList()
        {
            LogExt.TraceLog(this, "HandleGettingUpdatesList- Started");
            try
            {
                // The list is fetched before the serial and connection test, so GetUpdatesList
                // runs even when the test then stops processing. Any exception in this method is
                // logged and swallowed.
                var updatesList = CoreUpdateManagerProxy.Inst.GetUpdatesList();
                if (IsUnableToCheckForUpdates())
                {
                    return;
                }

                // Processing continues only if at least one update is neither installed nor
                // suspended. An empty list returns here as well.
                if (!updatesList.Any(x => !x.IsInstalled && !x.IsSuspended))
                {
                    LogExt.TraceLog(this, "HandleGettingUpdatesList- all Updates are installed or suspended");
                    return;
                }

                // A new updates toast is shown when there is no container or the existing one is
                // hidden. A visible container is left as it is.
                if (_container == null)
                {
                    LogExt.TraceLog(this, "HandleGettingUpdatesList- _container is Null");
                    ShowUpdateNotification(updatesList);
                }
                else if (!_container.IsVisible)
                {
                    LogExt.TraceLog(this, "HandleGettingUpdatesList- _container is Not Visible");
                    ShowUpdateNotification(updatesList);
                }
            }
            catch (Exception ex)
            {
                LogExt.ErrorLog(this, ex);
            }
        }

        /// <summary>
        /// Returns true and queues a closable, non-outer text toast when the proxy reports an
        /// invalid serial number or no internet connection. Otherwise it returns false and shows
        /// nothing.
        /// </summary>
        bool IsUnableToCheckForUpdates()
        {
            var isUnablelToCheck = false;
            if (!CoreUpdateManagerProxy.Inst.ValidSerialNumber || !CoreUpdateManagerProxy.Inst.HasInternetConnection)
            {
                isUnablelToCheck = true;
                LogExt.TraceLog(this, "HandleGettingUpdatesList- no Internet or Invalid Serial#");
                DispatcherExt.Invoke(this, () =>
                {
                    var message = new TextMessage("Unable to check for updates. Open Pelnero Update Manager for details.");
                    ShowNotification(new TextMessageNotification(message), true, false);
                });
            }
            return isUnablelToCheck;
        }

        void ShowUpdateNotification(System.Collections.Generic.List<UpdateItem> updates)
        {
            // Marshalled through DispatcherExt because this can run on a thread-pool thread, as it
            // does during the first check that OnStartup queues.
            DispatcherExt.Invoke(this, () =>
            {
                ShowNotification(new UpdatesNotification(updates), true, true);
            });
        }

        void CheckUpdates_Tick(object sender, EventArgs e)
        {
            CheckUpdates();
        }

        void CheckUpdates(string[] args = null)
        {
            // Timer ticks and the "CheckUpdate" command pass no arguments. Those calls reach
            // CoreUpdater_Main with an empty array, and only the startup call forwards the
            // command-line arguments.
            args = args ?? new string[0];
            _checkUpdatesTimer.IsEnabled = false;
            LogExt.TraceLog(this, "Check Updates CoreUpdater_Main called with args=" + string.Join(" ", args));
            try
            {
                // A negative result is logged and turns periodic checking back on. The
                // auto-update notice and Close still run afterwards.
                var res = CoreUpdateManagerProxy.Inst.CoreUpdater_Main(args);

                // On a zero or positive result the timer stays off here. It is turned back on by
                // the form-event path or a "HideUpdate" command.
                if (res < 0)
                {
                    LogExt.TraceLog(this, $"Application Failed to Init the CoreUpdater_Main with Error Number : {res}");
                    _checkUpdatesTimer.IsEnabled = true;
                }

                ShowAutoUpdatesEnabledNotification();
                CoreUpdateManagerProxy.Inst.Close();
            }
            catch (Exception ex)
            {
                LogExt.ErrorLog(this, ex);
                // A thrown check skips ShowAutoUpdatesEnabledNotification and Close, and only
                // turns periodic checking back on.
                _checkUpdatesTimer.IsEnabled = true;
            }
        }

        void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // The "as" cast yields null when the thrown object is not an Exception, and ForceClose
            // still runs in that case.
            var ex = unhandledExceptionEventArgs.ExceptionObject as Exception;
            LogExt.ErrorLog(this, ex);

            ForceClose();
        }

        void Inst_MessageReceived(object sender, ChannelEventArgs e)
        {
            // Bodies are routed by their exact MessageBodyType. A null message, a null type or any
            // unlisted type is ignored.
            if ((e.Message != null) && (e.Message.MessageBodyType != null))
            {
                LogExt.TraceLog(this, $"Inst_MessageReceived - {e.Message.Body}");
                if (e.Message.MessageBodyType == typeof(TextMessage))
                {
                    DispatcherExt.Invoke(this, () =>
                    {
                        var message = e.Message.Body as TextMessage;
                        ShowNotification(new TextMessageNotification(message), true, false);
                    });
                }
                else if (e.Message.MessageBodyType == typeof(CommandMessage))
                {
                    ProcessCommandMessage(e);
                }
                else if (e.Message.MessageBodyType == typeof(GenericMessage<UpdatingProcessInfo>))
                {
                    if (e.Message.Body is GenericMessage<UpdatingProcessInfo> message)
                    {
                        ProcessGenericMessage(message);
                    }
                }
                else if (e.Message.MessageBodyType == typeof(GenericMessage<CloseModulesRequest>))
                {
                    if (e.Message.Body is GenericMessage<CloseModulesRequest> message)
                    {
                        ProcessCloseMessage(message);
                    }
                }
            }
        }
        /// <summary>
        /// Shows a pinned, non-closable toast with outer content, but only when the request names
        /// the server the proxy reports. Otherwise it just logs both names.
        /// </summary>
        void ProcessCloseMessage(GenericMessage<CloseModulesRequest> closeModulesMessage)
        {
            var currentServer = CoreUpdateManagerProxy.Inst.GetServerMachineName();
            var broadcastingServer = closeModulesMessage.Data.ServerName;
            if (ServerNameValidationHelper.IsCorrectServer(currentServer, broadcastingServer))
            {
                DispatcherExt.Invoke(this, () =>
                {
                    LogExt.TraceLog(this, "Broadcast from our server: Current Server - " + currentServer + " - now we should show to user the [postpone/Apply now] notification");
                    ShowNotification(new AutoUpdateNotification(closeModulesMessage), false, true, true);
                });
            }
            else
            {
                LogExt.TraceLog(this, "Broadcast from another server: Current Server - " + currentServer + "; Broadcasting Server - " + broadcastingServer);
            }
        }
        /// <summary>
        /// Same server check and pinned toast as ProcessCloseMessage, built from process-info data
        /// instead.
        /// </summary>
        void ProcessGenericMessage(GenericMessage<UpdatingProcessInfo> message)
        {
            var currentServer = CoreUpdateManagerProxy.Inst.GetServerMachineName();
            var broadcastingServer = message.Data.ServerName;
            if (ServerNameValidationHelper.IsCorrectServer(currentServer, broadcastingServer))
            {
                DispatcherExt.Invoke(this, () =>
                {
                    LogExt.TraceLog(this, "Broadcast from our server: Current Server - " + currentServer + " - now we should show to user the [postpone/Apply now] notification");
                    ShowNotification(new AutoUpdateNotification(message), false, true, true);
                });
            }
            else
            {
                LogExt.TraceLog(this, "Broadcast from another server: Current Server - " + currentServer + "; Broadcasting Server - " + broadcastingServer);
            }
        }
        /// <summary>
        /// Used only by the discovery handler. It compares the proxy's server name with the one
        /// carried in the request.
        /// </summary>
        bool IsCorrectServer(GenericMessage<ComputerExtraInfo> message)
        {
            return ServerNameValidationHelper.IsCorrectServer(CoreUpdateManagerProxy.Inst.GetServerMachineName(), message.Data.ServerName);
        }

        void ProcessCommandMessage(ChannelEventArgs e)
        {
            // If the body is not a CommandMessage, the command is null, matches no case, and
            // nothing happens. Unknown commands are ignored in the same way.
            var cmdMessage = e.Message.Body as CommandMessage;
            var command = cmdMessage?.Command;
            switch (command)
            {
                case "Hide":

                    LogExt.TraceLog(this, "Inst_MessageReceived - Start Hide Message");
                    DispatcherExt.Invoke(this, () =>
                    {
                        _container?.Hide();
                    });
                    LogExt.TraceLog(this, "Inst_MessageReceived - Finish Hide Message");
                    break;
                case "ForceHide":
                    ForceHide(cmdMessage);
                    break;
                case "Close":
                    LogExt.TraceLog(this, "Inst_MessageReceived - ForceClose");
                    DispatcherExt.Invoke(this, ForceClose);
                    break;
                case "Loading":
                    DispatcherExt.Invoke(this, () =>
                    {
                        var exitCmdMessage = e.Message.Body as CommandMessage;
                        ShowNotification(new CommandMessageNotification(exitCmdMessage), true, false);
                        LogExt.TraceLog(this, "Inst_MessageReceived -" + exitCmdMessage?.Command);
                    });
                    break;
                // Unlike "Hide", this also turns periodic checking back on after hiding the toast.
                case "HideUpdate":
                    DispatcherExt.Invoke(this, () =>
                    {
                        _container?.Hide();
                    });
                    _checkUpdatesTimer.IsEnabled = true;
                    break;
                case "CheckUpdate":
                    // The check runs on the thread that delivered the message, not on the thread
                    // pool.
                    CheckUpdates();
                    break;
                case "UpdateNotification":
                    // Expects a List<string> of exactly three items: title, text, server name. For
                    // example, ["Title", "Done", "SRV1"] shows the title "Title" with the text
                    // "Done" only when the current server matches "SRV1". Any other count is
                    // ignored.
                    DispatcherExt.Invoke(this, () =>
                    {
                        if (cmdMessage.ExtraObjectType == typeof(System.Collections.Generic.List<string>))
                        {
                            var extraObjs = cmdMessage.ExtaObject as System.Collections.Generic.List<string>;
                            if (extraObjs != null && extraObjs.Count == 3)
                            {
                                var currentServer = CoreUpdateManagerProxy.Inst.GetServerMachineName();
                                var broadcastingServer = extraObjs[2];
                                if (ServerNameValidationHelper.IsCorrectServer(currentServer, broadcastingServer))
                                {
                                    ShowNotification(new TextMessageNotification(new TextMessage(extraObjs[1])), true, false, false, extraObjs[0]);
                                }
                            }
                        }
                    });
                    break;
            }
        }

        /// <summary>
        /// Without a List&lt;string&gt; payload the toast is hidden unconditionally. A one-item
        /// list hides it only when that item matches the current server. A list of any other length
        /// does nothing.
        /// </summary>
        void ForceHide(CommandMessage cmdMessage)
        {
            if (cmdMessage.ExtraObjectType != typeof(System.Collections.Generic.List<string>))
            {
                LogExt.TraceLog(this, "Inst_MessageReceived - Start Force Hide Message");
                DispatcherExt.Invoke(this, () =>
                {
                    _container?.ForceHide();
                });
                LogExt.TraceLog(this, "Inst_MessageReceived - Finish Force Hide Message");
            }

            var extraObjs = cmdMessage.ExtaObject as System.Collections.Generic.List<string>;
            if (extraObjs != null && extraObjs.Count == 1)
            {
                var currentServer = CoreUpdateManagerProxy.Inst.GetServerMachineName();
                var broadcastingServer = extraObjs[0];
                if (ServerNameValidationHelper.IsCorrectServer(currentServer, broadcastingServer))
                {
                    LogExt.TraceLog(this, "Inst_MessageReceived - Start Force Hide Message");
                    DispatcherExt.Invoke(this, () => { _container?.ForceHide(); });
                    LogExt.TraceLog(this, "Inst_MessageReceived - Finish Force Hide Message");
                }
            }
        }

        /// <summary>
        /// Chains to the full overload with the toast not pinned and the default title.
        /// </summary>
        void ShowNotification(UIElement notificationElement, bool enableClosing, bool isOuterContent)
        {
            ShowNotification(notificationElement, enableClosing, isOuterContent, false);
        }

        void ShowNotification(UIElement notificationElement, bool enableClosing, bool isOuterContent, bool isPinned)
        {
            ShowNotification(notificationElement, enableClosing, isOuterContent, isPinned, "RALLATO Update Manager");
        }

        /// <summary>
        /// When a container exists but reports CanShow false, the new notification is dropped, not
        /// queued. A container is created unconditionally only when none exists yet.
        /// </summary>
        void ShowNotification(UIElement notificationElement, bool enableClosing, bool isOuterContent, bool isPinned,
                              string notificationTitle)
        {
            if (_container != null)
            {
                if (_container.CanShow)
                {
                    _container = new ToastNotificationContainer(notificationElement, enableClosing, isOuterContent, notificationTitle, isPinned);
                    _container.Show();
                }

                return;
            }
            _container = new ToastNotificationContainer(notificationElement, enableClosing, isOuterContent, notificationTitle, isPinned);
            _container.Show();
        }

        void DisposeMutex()
        {
            _mutex?.Dispose();
            _mutex = null;
        }

        bool IsAnotherInstanceRunning()
        {
            bool res;
            try
            {
                var userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                userName = userName.Split('\\').LastOrDefault();
                var appname = "Global\\Rallato_Pelnero_UpdateManagerNotification_Mutex_" + userName;
                LogExt.TraceLog(this, "Mutex name - " + appname);

                // The mutex is requested as initially owned. It is stored even when createdNew is
                // false, and is released only by Dispose or DisposeMutex.
                _mutex = new Mutex(true, appname, out var createdNew);
                res = createdNew;
            }
            catch (Exception ex)
            {
                LogExt.ErrorLog(this, "Unable to create mutex: " + ex.Message);
                res = false;
            }

            return res;
        }

        bool IsRunningAsSystem()
        {
            try
            {
                var windowsIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
                // Any failure reading the identity counts as not SYSTEM, so startup continues.
                return windowsIdentity?.IsSystem == true;
            }
            catch
            {
                return false;
            }
        }

        public bool IsInTutorMode()
        {
            // A new IoC container is built for each call to resolve the helper.
            var passHelper = new IocContainer().ResolvePasswordSecurityHelper();
            return passHelper.IsTutorMode();
        }

        protected override void
                    OnExit(ExitEventArgs e)
        {
            try
            {
                // we need to close all the logging stream before process exit
                CoreUpdateManagerProxy.Inst.InfoObj.Close();
                CoreUpdateManagerProxy.Inst.BusinessLogicObj.Close();

                // The log file is uploaded only when the proxy's system helper reports SYSTEM and
                // the settings provider marks this as a workstation.
                if (CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveSystemHelper().IsRunningAsSystem()
                 && CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveSettingsProvider().IsRallatoWorkstation)
                {
                    CoreUpdateManagerProxy.UploadLogFileToServer(CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveDefaultLogger(),
                                                                 CoreUpdateManagerProxy.Inst.InfoObj.IocContainer);
                }
            }
            catch
            {
                // we don't care if this fails
            }

            MessageManager.Inst?.Dispose();
            DisposeMutex();
        }

        void ForceClose()
        {
            // Queued with BeginInvoke, so it can be called from any thread and returns at once.
            // The same cleanup as OnExit then runs on the UI thread.
            this.Dispatcher?.BeginInvoke(new Action(() =>
            {
                try
                {
                    // we need to close all the logging stream before process exit
                    CoreUpdateManagerProxy.Inst.InfoObj.Close();
                    CoreUpdateManagerProxy.Inst.BusinessLogicObj.Close();

                    if (CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveSystemHelper().IsRunningAsSystem()
                     && CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveSettingsProvider().IsRallatoWorkstation)
                    {
                        CoreUpdateManagerProxy.UploadLogFileToServer(CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveDefaultLogger(),
                                                                     CoreUpdateManagerProxy.Inst.InfoObj.IocContainer);
                    }
                }
                catch
                {
                    // we don't care if this fails
                }

                MessageManager.Inst?.Dispose();
                Application.Current.Shutdown();
                _checkUpdatesTimer?.Stop();
                // Ends the process directly after requesting Shutdown, so nothing queued after
                // this point runs.
                Environment.Exit(0);
            }));
        }

        /// <summary>
        /// A menu click ends the whole notifier through ForceClose, the same path the "Close"
        /// command takes.
        /// </summary>
        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            ForceClose();
        }
    }
}
