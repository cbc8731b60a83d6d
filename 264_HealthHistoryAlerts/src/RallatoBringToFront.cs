using System;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Rallato.Common.WinInvoke;

namespace HealthHistoryAlerts
{
    /// <summary>
    /// Brings the window of the calling module to the front before the modal dialog opens, so the
    /// dialog appears over it.
    /// </summary>
    public class RallatoBringToFront
    {
        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, int dwExtraInfo);

        private const int ALT = 0xA4;
        private const int EXTENDEDKEY = 0x1;
        private const int KEYUP = 0x2;

        /// <summary>
        /// Sets a window to the foreground
        /// wrapper to SetForegroundWindow
        /// </summary>
        /// <param name="fromModuleName"></param>
        public void ReliableSetWindowToForeground(string fromModuleName)
        {
            Process[] allProcesses = Process.GetProcesses();
            foreach (Process proc in allProcesses)
            {
                // Activates only the first process whose visible title contains the module name.
                // Processes without a main window have empty titles and are skipped.
                if ((proc.MainWindowTitle.Length > 0) && ProcessIsDesiredPelneroModule(proc, fromModuleName))
                {
                    ActivateWindow(proc.MainWindowHandle);
                    break;
                }
            }
        }

        public bool ProcessIsDesiredPelneroModule(Process proc, string fromModuleName)
        {
            return proc.MainWindowTitle.Contains(fromModuleName);
        }

        /// <summary>
        /// A tap of the Alt key just before SetForegroundWindow. Windows often refuses to change
        /// the foreground window for a process that did not receive the last input, and the
        /// synthetic key event gets past that.
        /// </summary>
        public static void ActivateWindow(IntPtr mainWindowHandle)
        {
            // If window handle is already active, don't need to do anything.
            if (mainWindowHandle == User32.GetForegroundWindow())
            {
                return;
            }
            // avoid display issues
            keybd_event(ALT, 0x45, EXTENDEDKEY, 0);
            // The key-up must follow the key-down, or Alt is left held down for the user.
            keybd_event(ALT, 0x45,  (EXTENDEDKEY | KEYUP), 0);
            // end of solution to workaround Microsoft restrictions
            User32.SetForegroundWindow(mainWindowHandle);
        }
    }
}
