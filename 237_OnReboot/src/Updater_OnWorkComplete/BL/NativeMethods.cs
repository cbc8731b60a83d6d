/*
 * Kernel32 declarations: MoveFileEx renames or moves files using MoveFileFlags, and GetLastError
 * reads the thread's last error code.
 */
namespace Updater_OnWorkComplete.BL
{
    using System.Runtime.InteropServices;
    using Updater_OnWorkComplete.Enums;

    internal static class NativeMethods
    {
        #region Methods

        // http://msdn.microsoft.com/en-us/library/aa365240(VS.85).aspx
        // for renaming files that are in use
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        /// <summary>
        /// Because MoveFileEx sets SetLastError, its error code is also saved for
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetLastError();

        #endregion //Methods
    }  
}
