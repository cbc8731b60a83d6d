/*
 * Activates the main window of the first running process whose window title contains a given
 * module name, and restores that window if it is minimized.
 */
#region

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Rallato.Common.WinInvoke;

#endregion

namespace Rallato.Common.Helpers
{
    public class PelneroBringToFront
    {
        private const int Alt = 0xa4;
        private const int ExtendedKey = 0x1;
        private const int KeyUp = 0x2;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, int dwExtraInfo);

        public void ReliableSetWindowToForeground(string fromModuleName)
        {
            foreach (Process proc in Process.GetProcesses())
            {
                // Processes without a titled main window are skipped; the title match is
                // case-sensitive, and the loop stops at the first hit.
                if (proc.MainWindowTitle.Length <= 0 || !ProcessIsDesiredPelneroModule(proc, fromModuleName))
                {
                    continue;
                }

                ActivateWindow(proc.MainWindowHandle);
                break;
            }
        }

        public bool ProcessIsDesiredPelneroModule(Process proc, string fromModuleName)
        {
            return proc.MainWindowTitle.Contains(fromModuleName);
        }

        public static void ActivateWindow(IntPtr mainWindowHandle)
        {
            if (mainWindowHandle == User32.GetForegroundWindow())
            {
                return;
            }

            // A synthesized Alt press and release makes this process the source of the last input
            // event, which is one of the conditions under which Windows lets SetForegroundWindow
            // take effect.
            keybd_event(Alt, 0x45, ExtendedKey, 0);
            keybd_event(Alt, 0x45, ExtendedKey | KeyUp, 0);
            if (Win32.IsIconic(mainWindowHandle))
            {
                Win32.ShowWindow(mainWindowHandle, 9);
            }

            User32.SetForegroundWindow(mainWindowHandle);
        }
    }
}
