/*
 * Runs the WPF application as a single instance and turns unhandled exceptions into a message box
 * followed by shutdown. OnStartup first looks for another process with the same name. If it finds
 * one, it restores and focuses that process's main window through user32 calls and ends this
 * process before any handler or window exists. Otherwise it hooks the dispatcher and app-domain
 * exception events, creates an error log named after the entry assembly, and lets the base class
 * continue startup. Both exception handlers end in the shared shutdown helper.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using Rallato.Shared.Nondb;
using Rallato.TcDiagnostics;

namespace CalnoVan
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        GenericErrorLog _g;
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetFocus(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// Win32 show command that restores a minimized window to its earlier size and position.
        /// </summary>
        private const int SW_RESTORE = 9;

        public const int HWND_BROADCAST = 0xFFFF;
        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);


        protected override void OnStartup(StartupEventArgs e)
        {
            // Runs first so that a second copy exits before it registers handlers or creates a
            // window.
            CheckIfAppIsAlreadyRunning();
            Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            _g = new GenericErrorLog(Assembly.GetEntryAssembly().GetName().Name, false);
            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

        }

        private void CheckIfAppIsAlreadyRunning()
        {
            Process currentProcess = Process.GetCurrentProcess();

            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);

            // Matching is by process name only, so any running process with the same name counts
            // as another instance.
            if (processes.Length > 1)
            {
                //get another the process
                int index = 0;
                // Picks the other process. For [current, other] the index becomes 1, and for
                // [other, current] it stays 0. With three or more matches, only the first two
                // entries are considered.
                if (processes[0].Id == currentProcess.Id)
                    index = 1;

                //get the window handle
                IntPtr hWnd = processes[index].MainWindowHandle;

                //if iconic, we need to restore the window
                if (IsIconic(hWnd))
                {
                    // SetForegroundWindow alone does not un-minimize a window, so a minimized one
                    // is restored first.
                    ShowWindowAsync(hWnd, SW_RESTORE);
                }

                //bring it to the foreground
                SetForegroundWindow(hWnd);

                //quit the application
                Environment.Exit(1);
            }
        }



        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Console.Write(e.Exception.ToString());
            // Marking the exception handled keeps the dispatcher from crashing the app, so the
            // message box can show and the app then closes through Shutdown.
            e.Handled = true;
            MessageBox.Show("CalnoVan has stopped his work due to unhandled exception. Please check log file for more details.", "Unhandled exception");
            ShutDownApplication();
        }


        /// <summary>
        /// App-domain exceptions cannot be marked handled, so this handler only reports the
        /// exception and asks the application to shut down.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Console.Write(e.ExceptionObject.ToString());
            MessageBox.Show("CalnoVan has stopped his work due to unhandled exception. Please check log file for more details.", "Unhandled exception");
            ShutDownApplication();
        }

        private static void ShutDownApplication()
        {
            // Current is null when no Application object exists, and the shutdown call is skipped
            // in that case.
            if (Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
