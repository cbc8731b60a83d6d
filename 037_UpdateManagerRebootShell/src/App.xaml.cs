/*
 * Runs the post-reboot update step. It first sets up file logging. If the legacy switch is on, it
 * hands off to a separate executable with the same arguments and exits. Otherwise it closes any
 * running notifier process, shows a tray icon and a wait toast, and runs the reboot work on a
 * dedicated STA thread. That thread calls the core proxy, shows a success or failure toast, and
 * schedules exit three seconds later. Every exit path goes through ForceClose, including unhandled
 * exceptions.
 */
using OnReboot.Core.Proxy;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using UpdateManager.Close.Shell.Core.Utils;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Logging;
using UpdateManager.Core.SystemTray;
using UpdateManager.Core.Utils;
using UpdateManager.Reboot.Shell.View;
using UpdateManager.Reboot.Shell.Settings;
using System.Reflection;
using UpdateManager.Core.Settings;

namespace UpdateManager.Reboot.Shell
{
    /// <summary>
    ///  In App.xaml: removed the StartupUri="MainWindow.xaml" so that it does not poped up the main window
    /// </summary>
    public partial class App
    {
        private DispatcherTimer _closeTimer;

        private Thread _thread;

        public App()
        {
            // Subscribing here, before startup, means exceptions on any thread, including the
            // worker thread, are logged and end the process.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
        }

        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            Exception ex = unhandledExceptionEventArgs.ExceptionObject as Exception;
            this.ErrorLog(ex);
            ForceClose();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var args = e.Args;
            //Add trace log for OnReboot
            new UpdaterLogInitializer().InitFileLogger(AppSettingsConst.LoggerFileName, AppSettingsConst.TraceEnabled);
            this.TraceLog("OnReboot with New UI Starting with Version:" + Assembly.GetExecutingAssembly().GetName().Version);

            // The legacy switch defaults to false when the setting is absent.
            if (AppSettingsService.Inst.GetBool(AppSettingsConst.ShowOldUi, false))
            {
                // This is way to just run the old onreboot logic
                this.TraceLog("OnReboot old UI should Start");
                Process.Start("OnRebootCore.exe", string.Join(" ", args));
                ForceClose();
                // ForceClose only queues the shutdown, so without this return the new UI would
                // still start.
                return;
            }

            //Mark Show Old UI Flag as false
            OnRebootCoreProxy.Inst.ShowOldForm = false;

            // Tries to get the notifier out of the way before this shell adds its own tray icon;
            // startup continues even if it keeps running.
            TryCloseNotifier();

            //   Also Start UI  Logic

            this.TraceLog("OnReboot New UI should Start");
            TrayIconInitializer.Inst.InitTrayIcon(GetResourceStream(new Uri("pack://application:,,,/Resources/Icons/system-shutdown.ico")), "Update Manager OnReboot");

            // Display User Notification first
            var notifierToast = new ToastNotificationContainer(new FinalizingNotification("Please wait while Update Manager finishes..."));
            notifierToast.Show();

            this.TraceLog("OnReboot StartOnRebootProcess Start");
            _thread = new Thread(DoOnRebootWork);
            _thread.IsBackground = true;
            _thread.Name = "OnReboot Logic";
            _thread.Priority = ThreadPriority.Highest;
            // STA is needed because the worker thread creates WPF toast windows of its own.
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start(args);
        }

        private void DoOnRebootWork(object args)
        {
            Thread.Sleep(3000);
            var arguments = args as string[];
            // Flags match by substring anywhere in any argument; null or empty arguments give
            // false.
            bool isSilent = (args as string[])?.Any(x => x.Contains("/silent")) ?? false;
            bool verify_files = arguments?.Any(x => x.Contains("/verify_files")) ?? false;
            OnRebootCoreProxy.Inst.StartOnRebootProcess(isSilent, verify_files);
            this.TraceLog("OnReboot StartOnRebootProcess Finished");

            if (OnRebootCoreProxy.Inst.IsOnRebootFailed)
            {
                var failureMessageNotification = new ToastNotificationContainer(new FinalizingNotification("Pelnero installation was unable to replace necessary files. Please contact support."));
                failureMessageNotification.Show();
            }
            else
            {
                var notifierToast = new ToastNotificationContainer(new FinalizingNotification("Pelnero installation completed successfully."));
                notifierToast.Show();
            }
            // The timer binds to this worker thread's dispatcher, so it ticks only once
            // Dispatcher.Run below starts that thread's loop.
            _closeTimer = new DispatcherTimer();
            _closeTimer.Tick += CloseTimer_Tick;
            _closeTimer.Interval = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 3);
            _closeTimer.Start();

            // Blocks, pumping messages for the toasts and the timer created on this thread, until
            // ForceClose ends the process.
            Dispatcher.Run();
        }
        
        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the close request run once.
            _closeTimer.Stop();
            ForceClose();
        }

        private void TryCloseNotifier()
        {
            if (CheckNotificationRunning())
            {
                ProcessHelper.FindProcess("UMNotification", true);
                // A notifier that survives the close attempt is only logged.
                if (CheckNotificationRunning())
                {
                    this.ErrorLog("UMNotification.exe Still Running. On Reboot will try again in Old core logic");
                }
            }
        }

        private bool CheckNotificationRunning()
        {
            return Process.GetProcessesByName("UMNotification").Any();
        }

        #region Dispatch Close Thread and Force Close and Launcher Loader

        private void ForceClose()
        {
            // Dispatcher is the application's UI dispatcher, so calls from the worker thread or
            // the handler still run shutdown there; if it is null, nothing is queued.
            Dispatcher?.BeginInvoke(new Action(() =>
            {
                MessageManager.Inst.Dispose();
                Current.Shutdown();
                Environment.Exit(0);
                return;
            }));
        }
        #endregion

    }
}
