using SetStandardPermissions.Classes.Enums;
using System;
using System.Runtime.InteropServices;

namespace SetStandardPermissions.Classes.BusinessLogic
{
    /// <summary>
    /// Turns a privilege of the process token on or off.
    /// </summary>
    public static class WinApiHelper
    {
        private const uint TOKEN_ADJUST_PRIVILEGES = 0x20, TOKEN_QUERY = 0x8, SE_PRIVILEGE_ENABLED = 0x2;

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct TokenPrivileges
        {
            public uint Count;
            public long Luid;
            public uint Attributes;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr process, uint access, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupPrivilegeValue(string system, string name, out long luid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr token, bool disableAll, ref TokenPrivileges state, uint length, IntPtr previous, IntPtr returnLength);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// False when the privilege could not be changed; the steps then run with the rights the
        /// account already has.
        /// </summary>
        public static bool ModifyPrivilege(PrivilegeName privilege, bool enable)
        {
            try
            {
                if (!OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out var token))
                {
                    return false;
                }
                try
                {
                    var state = new TokenPrivileges { Count = 1, Attributes = enable ? SE_PRIVILEGE_ENABLED : 0 };
                    if (!LookupPrivilegeValue(null, privilege.ToString(), out state.Luid))
                    {
                        return false;
                    }
                    return AdjustTokenPrivileges(token, false, ref state, 0, IntPtr.Zero, IntPtr.Zero)
                        && Marshal.GetLastWin32Error() == 0;
                }
                finally
                {
                    CloseHandle(token);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
