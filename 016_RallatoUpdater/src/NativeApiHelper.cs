using System;
using System.Runtime.InteropServices;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// The Windows calls the updater makes: the INI functions of kernel32, the process token of
    /// advapi32, and the product's own share error dialog (RallatoUtils_Dll.dll, the native core).
    /// </summary>
    public class NativeApiHelper : INativeApiHelper
    {
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", SetLastError = true)]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File);

        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern int WritePrivateProfileString(string Section, string Key, string Value, string File);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr ProcessHandle, uint DesiredAccess, out IntPtr TokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("RallatoUtils_Dll.dll", EntryPoint = "CommonFolderShareErrorDialog", CharSet = CharSet.Ansi)]
        private static extern bool CommonFolderShareErrorDialogNative(IntPtr hWndParent, string sShareFolderPath);

        public int GetIniValue(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File)
        {
            return GetPrivateProfileString(Section, Key, Default, ReturnedString, Size, File);
        }

        public int WriteIniValue(string Section, string Key, string Value, string File)
        {
            return WritePrivateProfileString(Section, Key, Value, File);
        }

        public bool CommonFolderShareErrorDialog(IntPtr hWndParent, string sShareFolderPath)
        {
            return CommonFolderShareErrorDialogNative(hWndParent, sShareFolderPath);
        }

        public bool GetOpenProcessToken(IntPtr ProcessHandle, uint DesiredAccess, out IntPtr TokenHandle)
        {
            return OpenProcessToken(ProcessHandle, DesiredAccess, out TokenHandle);
        }

        public bool CloseProcessHandle(IntPtr hObject)
        {
            return CloseHandle(hObject);
        }
    }

    /// <summary>
    /// Access rights asked for with OpenProcessToken.
    /// </summary>
    public static class ProcessAccessTokenFilter
    {
        public const uint TOKEN_QUERY = 0x0008;
    }
}
