using System;
using System.Text;

namespace DrataLin.WindowsInterop
{
    #region ActivateInstance class

    internal static class ActivateInstance
    {
        /// <summary>
        /// Win32 ShowWindow command that restores a minimized window.
        /// </summary>
        private const int SwRestore = 9;
        /// <summary>
        /// Default message number, used until Activate sets _message.
        /// </summary>
        private const int Wm = 0x8000;

        /// <summary>
        /// The callback reads these statics because EnumWindows is given no state; two overlapping
        /// calls to Activate would overwrite each other's values.
        /// </summary>
        private static string _windowCaption = String.Empty;
        private static int _message = Wm;

        public static void Activate(string windowCaption, int message)
        {
            _windowCaption = windowCaption;
            _message = message;

            // Visits every top-level window synchronously; the matching happens in
            // EnumCallbackActivate.
            User32.EnumWindows(EnumCallbackActivate, IntPtr.Zero);
        }

        private static int EnumCallbackActivate(IntPtr windowHandle, IntPtr longParam)
        {
            // One extra character of room for the terminating null that GetWindowText writes.
            var windowCaption = new StringBuilder(User32.GetWindowTextLength(windowHandle) + 1);
            User32.GetWindowText(windowHandle, windowCaption, windowCaption.Capacity);


            // Look for a window whose caption contains the specified caption
            if (windowCaption.ToString().IndexOf(_windowCaption, StringComparison.Ordinal) >= 0)
            {
                // Check the window is not iconic
                if (User32.IsIconic(windowHandle))
                {
                    // It is, so first restore it
                    User32.ShowWindowAsync(windowHandle, SwRestore);
                }
                else
                {
                    // Find the most recently active (child) window
                    var activeWindowHandle = User32.GetLastActivePopup(windowHandle);

                    // Make it the foreground window
                    User32.SetForegroundWindow((activeWindowHandle != IntPtr.Zero) ? activeWindowHandle : windowHandle);
                }

                // Activate the instance
                User32.SendMessage(windowHandle, _message, IntPtr.Zero, IntPtr.Zero);
            }

            // Continue the enumeration
            return 1;
        }
    }

    #endregion ActivateInstance class
}
