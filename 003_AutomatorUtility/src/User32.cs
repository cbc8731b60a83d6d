using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Automator.Utility
{
    public static class User32
    {
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int HT_CAPTION = 0x2;

        [DllImport("user32.dll")] static extern bool ReleaseCapture();
        [DllImport("user32.dll")] static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")] public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")] public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// True while one of this process's forms is the active window.
        /// </summary>
        public static bool IsApplicationActivated() => Form.ActiveForm != null;

        /// <summary>
        /// A left-button press on a caption-less form's header starts moving the window, as a
        /// press on a caption bar does.
        /// </summary>
        public static void DoCaptionDrag(MouseEventArgs e, IntPtr handle)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            ReleaseCapture();
            SendMessage(handle, WM_NCLBUTTONDOWN, (IntPtr) HT_CAPTION, IntPtr.Zero);
        }
    }
}
