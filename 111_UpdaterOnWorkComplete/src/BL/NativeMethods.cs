/*
 * Declares kernel32 entry points for moving or renaming files with MoveFileFlags and for reading
 * the last Win32 error code.
 */
using System;
using System.Runtime.InteropServices;
using Updater_OnWorkComplete.Enums;

namespace Updater_OnWorkComplete.BL
{
    static class NativeMethods
    {
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        [DllImport("kernel32.dll")]
        public static extern UInt32 GetLastError();
    }
}
