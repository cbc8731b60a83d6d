using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DrataLin.WindowsInterop
{
    internal static class User32
    {
        /// <summary>
        /// Called once per top-level window; return nonzero to go on enumerating.
        /// </summary>
        public delegate int EnumWindowsProc( IntPtr windowHandle, IntPtr longParam );

        [DllImport( "user32.dll" )]
        public static extern bool EnumWindows( EnumWindowsProc callback, IntPtr longParam );

        [DllImport( "user32.dll", CharSet = CharSet.Auto )]
        public static extern int GetWindowTextLength( IntPtr windowHandle );

        [DllImport( "user32.dll", CharSet = CharSet.Auto )]
        public static extern int GetWindowText( IntPtr windowHandle, StringBuilder text, int maxCount );

        [DllImport( "user32.dll" )]
        public static extern bool IsIconic( IntPtr windowHandle );

        [DllImport( "user32.dll" )]
        public static extern bool ShowWindowAsync( IntPtr windowHandle, int command );

        [DllImport( "user32.dll" )]
        public static extern IntPtr GetLastActivePopup( IntPtr windowHandle );

        [DllImport( "user32.dll" )]
        public static extern bool SetForegroundWindow( IntPtr windowHandle );

        [DllImport( "user32.dll", CharSet = CharSet.Auto )]
        public static extern IntPtr SendMessage( IntPtr windowHandle, int message, IntPtr wordParam, IntPtr longParam );
    }
}
