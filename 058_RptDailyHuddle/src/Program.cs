/*
 * Starts the Daily Huddle report as a single-instance Windows Forms program. A named mutex decides
 * whether this is the only instance. A second copy brings the running window to the front and
 * exits, and a launch with no arguments shows a message and stops. Otherwise the program opens a
 * database session, checks the ReportsOpen right, starts usage tracking and runs the report form.
 * Tracking is stopped and the session disposed afterwards, even when the form throws.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Rallato.Common.Register;
using Rallato.Shared.Legacy;
using Rallato.Common.Tracker;
using Rallato.Splash;

namespace RptDailyHuddle
{
    static class Program
    {
        /// <summary>
        /// These Win32 imports are used only to bring an already running instance's window to the
        /// front and give it focus.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern System.IntPtr SetFocus(System.IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError=true)]
        static extern IntPtr SetActiveWindow(IntPtr hWnd);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The mutex name is shared by every process on the machine, so only one instance can
            // own it.
            Mutex appMutex = new Mutex(false, "RptDailyHuddleMutex");
            // If the mutex cannot be acquired within 500 ms, another instance owns it. This one
            // activates that instance's window and returns without releasing a mutex it never got.
            if (!appMutex.WaitOne(500, false))// give it a chance to startup
            {
                IntPtr hWnd = GetCurrentInstanceWindowHandle();

                SetForegroundWindow(hWnd);
                SetFocus(hWnd);
                SetActiveWindow(hWnd);
                return;
            }
            else if (args.Length == 0)
            {
                // Command-line arguments are required. Without them the program stops before
                // creating a session.
                System.Windows.Forms.MessageBox.Show("Daily Huddle cannot be run outside of Pelnero.", "Daily Huddle", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            else
            {
                bool useMutexPassword = false;
                // This mutex is only probed. If it is acquired, it is released immediately. If
                // another process holds it, useMutexPassword becomes true.
                Mutex rptPracticeDiagnosticPasswordMutex = new Mutex(false, "RptPracticeDiagnosticMutexPassword");

                if (rptPracticeDiagnosticPasswordMutex.WaitOne(500, false))
                {
                    rptPracticeDiagnosticPasswordMutex.ReleaseMutex();
                }
                else
                {
                    useMutexPassword = true;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // The report runs only if the dummy session reports itself viable. Otherwise a
                // message is shown instead.
                OpenDummySession dummySession = new OpenDummySession();

                if (dummySession != null && dummySession.IsViable)
                {
                    try
                    {
                        bool allowed = false;

                        if (!useMutexPassword)
                        {
                            allowed = Password.CheckRights(Rallato.Common.Security.EPermission.ReportsOpen);
                        }
                        else
                        {
                            allowed = Password.CheckRights(Rallato.Common.Security.EPermission.ReportsOpen);
                        }

                        if (allowed)
                        {
                            // Tracking starts only after the right check passes, keyed by the
                            // report name and the serial number.
                            Tracker.Start("DailyHuddle", LegacyFuncs.GetSerialNumber());

                            Tracker.TrackEvent("Open");

                            try
                            {
                                Application.Run(new RptDailyHuddleForm());
                            }
                            catch (Exception exception)
                            {

                                Console.WriteLine(exception.Message);
                                // The event name is the message with spaces removed. For example,
                                // "Object reference not set" becomes "Err_Objectreferencenotset",
                                // and the stack trace is sent with it.
                                Tracker.TrackEvent("Err_" + exception.Message.Replace(" ", string.Empty), exception.StackTrace);
                                throw exception;
                            }
                        }
                    }
                    finally
                    {
                        // This runs whether the right check passed or not, and whether the form
                        // ended normally or threw.
                        Tracker.StopTracking();
                        dummySession.Dispose();
                    }
                }
                else
                {
                    MessageBox.Show("Unable to Create Database Session");
                }
            }
            // The startup mutex is released only after the form has closed and the session has
            // been disposed.
            appMutex.ReleaseMutex();  
        }

        private static IntPtr GetCurrentInstanceWindowHandle()
        {
            // The handle stays IntPtr.Zero when no matching process with a main window is found.
            IntPtr hWnd = IntPtr.Zero;
            Process process = Process.GetCurrentProcess();
            // Candidates are found by process name. The current process is then skipped by Id.
            Process[] processes = Process.GetProcessesByName(process.ProcessName);

            foreach (Process proc in processes)
            {
                if (proc.Id != process.Id)
                {
                    // Matching the executable path as well keeps processes that share the name but
                    // run a different file from being chosen.
                    if (proc.MainModule.FileName == process.MainModule.FileName)
                    {
                        // A process whose main window does not exist yet is skipped. The first
                        // match with a window wins.
                        if (proc.MainWindowHandle != IntPtr.Zero)
                        {
                            hWnd = proc.MainWindowHandle;
                            break;
                        }
                    }
                }
            }
            return hWnd;
        }
    }
}
