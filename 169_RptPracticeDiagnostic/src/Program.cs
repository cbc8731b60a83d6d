/*
 * Keeps a single running instance through a named mutex. A second launch brings the first
 * instance's window to the front, may start the advisor executable once its signature checks out,
 * and then exits. The first instance needs command-line arguments, a usable database session and a
 * permission before it runs the diagnostic form, and it disposes the session when the form closes.
 */
using System;
using System.Windows.Forms;
using Rallato.Common.Legacy;
using Rallato.Shared.Legacy;
using Rallato.Common.Security;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace RptPracticeDiagnostic
{
  static class Program
  {
    /// <summary>
    /// These three window calls are used together on the handle found for the other running
    /// instance, to bring its window to the front.
    /// </summary>
    [DllImport("user32.dll")]
    static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern IntPtr SetFocus(IntPtr hWnd);

    [DllImport("user32.dll", SetLastError = true)]
    static extern IntPtr SetActiveWindow(IntPtr hWnd);

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // The mutex is created without initial ownership, so the 500 ms WaitOne below is what claims
      // it; failing to claim it means another instance holds it.
      Mutex mutexPracDiag = new Mutex(false, "RptPracticeDiagnosticMutex");
      if (!mutexPracDiag.WaitOne(500, false))
      {
        // The handle is IntPtr.Zero when no matching process has a main window, and the three
        // calls then receive that zero handle.
        IntPtr wPtr = GetCurrentInstanceWindowHandle();
        SetForegroundWindow(wPtr);
        SetFocus(wPtr);
        SetActiveWindow(wPtr);

        ///--- Rallato Practice Advisor -------
        /// Start the Practice Advisor application (which causes it to reestablish a connections
        ///    if it was accidentaly closed)
        Mutex mutexAdvisor = new Mutex(false, "RptAdvisorMutex");
        // The advisor is launched with the argument "run" only when its mutex cannot be claimed
        // within 500 ms; when it can be claimed, it is released at once.
        if (!mutexAdvisor.WaitOne(500, false))
        {
          System.Diagnostics.Process process = new System.Diagnostics.Process();
          process.StartInfo.FileName = "RptAdvisor.exe";
          process.StartInfo.Arguments = "run";

          // The process is started only when the signature check on the executable passes;
          // otherwise nothing is launched.
          if (CertValidator.CertificateChecker.EnsureFileIsProperlySigned("RptAdvisor.exe", false))
            process.Start();
        }
        else mutexAdvisor.ReleaseMutex();
        // This path returns without releasing mutexPracDiag, which this process never acquired.
        return;
      }
      else
      {
        // The arguments are passed unchanged to the form.
        if (args.Length == 0)
        {
          MessageBox.Show("Practice Advisor cannot be run outside of Pelnero.", "Practice Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Rallato.Splash.OpenDummySession session = new Rallato.Splash.OpenDummySession();
        if (session != null && session.IsViable)
        {
          try
          {
            if (Password.CheckRights(EPermission.PrintPAReports))
            {
              Mutex mutex = new Mutex(false, "RptPracticeDiagnosticMutexPassword");
              Application.Run(new PracticeDiagnosticForm(args));
            }
          }
          finally
          {
            // The finally disposes the session whether the rights check fails, the form closes
            // normally or an exception escapes.
            session.Dispose();
          }
        } else
        {
          MessageBox.Show("Unable to Create Database Session");
        }
      }

      // Releases the mutex claimed at startup; only the first-instance path reaches this line.
      mutexPracDiag.ReleaseMutex();
    }

    /// <summary>
    /// Scans processes that share this process's name, skips this process's own Id, and requires
    /// the same executable path and a non-zero main window; it returns the first match or
    /// IntPtr.Zero.
    /// </summary>
    private static IntPtr GetCurrentInstanceWindowHandle()
    {
      IntPtr hWnd = IntPtr.Zero;
      Process currentProcess = Process.GetCurrentProcess();
      foreach (Process process in Process.GetProcessesByName(currentProcess.ProcessName))
      {
        if (process.Id != currentProcess.Id && process.MainModule.FileName == currentProcess.MainModule.FileName && process.MainWindowHandle != IntPtr.Zero)
        {
          hWnd = process.MainWindowHandle;
          break;
        }
      }
      return hWnd;
    }
  }

}
