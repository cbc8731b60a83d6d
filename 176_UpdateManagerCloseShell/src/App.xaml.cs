namespace UpdateManager.Close.Shell
{
   using System;
   using System.CodeDom.Compiler;
   using System.Diagnostics;
   using System.Linq;
   using System.Threading;
   using System.Windows;
   using System.Windows.Threading;

   using UpdateManager.Close.Shell.Core.Utils;
   using UpdateManager.Close.Shell.Settings;
   using UpdateManager.Close.Shell.View;
   using UpdateManager.Core.Communication;
   using UpdateManager.Core.Logging;
   using UpdateManager.Core.Settings;
   using UpdateManager.Core.SystemTray;
   using UpdateManager.Core.Utils;

   using Updater_OnWorkComplete.Core.Proxy;

   /// <summary>
   /// Interaction logic for App.xaml
   /// </summary>
   public class App : Application
   {
      private DispatcherTimer _closeTimer;

      private Thread _thread;

      public App()
      {
         AppDomain.CurrentDomain.UnhandledException += this.UnhandledExceptionHandler;
      }

      #region Main

      /// <summary>
      ///    Application Entry Point.
      /// </summary>
      [STAThread]
      [DebuggerNonUserCode]
      [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
      public static void Main()
      {
         var app = new App();
         app.Run();
      }

      #endregion

      private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
      {
         var e = unhandledExceptionEventArgs.ExceptionObject as Exception;
         this.ErrorLog(e);
         this.ForceClose();
      }

      protected override void OnStartup(StartupEventArgs e)
      {
         base.OnStartup(e);
         var startUpArgs = e.Args;

         new UpdaterLogInitializer().InitFileLogger(AppSettingsConst.LoggerFileName, AppSettingsConst.TraceEnabled);

         this.TraceLog("OnClose with New UI Starting with Version:" + typeof(App).Assembly.GetName().Version);

         if (AppSettingsService.Inst.GetBool(AppSettingsConst.ShowOldUi))
         {
            this.TraceLog("OnClose old UI should Start");
            Process.Start("OnCloseCore.exe", string.Join(" ", startUpArgs));
            this.ForceClose();
            return;
         }

         OnCloseCoreProxy.Inst.ShowOldForm = false;

         this.TraceLog("Init Listener to Proxy Logs");
         OnCloseCoreProxy.Inst.LogRequestEvent += this.Inst_LogRequestEvent;

         this.TraceLog("OnClose with New UI Started");
         TrayIconInitializer.Inst.InitTrayIcon(GetResourceStream(new Uri("pack://application:,,,/Resources/Icons/system-shutdown.ico")), "Update Manager OnClose");
         new ToastNotificationContainer(new FinalizingNotification("Please wait while Update Manager finishes...")).Show();

         this.TraceLog("OnReboot StartOnCloseProcess Start");
         this._thread = new Thread(this.DoOnCloseWork) { IsBackground = true, Name = "OnClose Logic", Priority = ThreadPriority.Highest };
         this._thread.SetApartmentState(ApartmentState.STA);
         this._thread.Start(startUpArgs);
      }

      private void DoOnCloseWork(object args)
      {
         this.TryCloseNotifier();

         var providedArgs = args as string[];
         var asAdmin = (args as string[])?.Any(x => x.Contains("ADMIN"));
         var silentMode = providedArgs?.Any(x => x.Contains("/silent"));
         var verifyFiles = providedArgs?.Any(x => x.Contains("/verify_files"));

         Thread.Sleep(2000);
         this.TraceLog("Waiting Update manager to be closed");
         OnCloseCoreProxy.Inst.WaitForUpdateManagerProcessFinished();

         this.TraceLog("Start  StartOnCloseProcess");
         OnCloseCoreProxy.Inst.StartOnCloseProcess(asAdmin.GetValueOrDefault(), silentMode.GetValueOrDefault(), verifyFiles.GetValueOrDefault());

         if (OnCloseCoreProxy.Inst.AnyInstructionsRemaining)
         {
            this.ForceClose();
            return;
         }

         new ToastNotificationContainer(new FinalizingNotification("Pelnero installation completed successfully.")).Show();

         this._closeTimer = new DispatcherTimer();
         this._closeTimer.Tick += this.CloseTimer_Tick;
         this._closeTimer.Interval = new TimeSpan(0, 0, 0, 3);

         this._closeTimer.Start();

         Dispatcher.Run();
      }

      private void CloseTimer_Tick(object sender, EventArgs e)
      {
         this._closeTimer.Stop();
         this.ForceClose();
      }

      private void Inst_LogRequestEvent(object sender, LogMessageEventArgs e)
      {
         this.TraceLog(e.Message);
      }

      private void TryCloseNotifier()
      {
         this.TraceLog("OnClose wants to close Notifier");
         ProcessHelper.FindProcess("UMNotification", true);
      }

      private void ForceClose()
      {
         this.Dispatcher?.BeginInvoke(
            (Action)(() =>
               {
                  this.TraceLog("OnClose Application will Exit");
                  MessageManager.Inst.Dispose();
                  Current.Shutdown();
                  Environment.Exit(0);
               }));
      }
   }
}
