/*
 * Thin instance wrapper over the kernel32 INI profile functions, so callers reach them through an
 * interface.
 */
using TallaZa.Interfaces;
using System.Runtime.InteropServices;

namespace TallaZa.BusinessLogic
{
    public class NativeApiHelper : INativeApiHelper
    {
        /// <summary>
        /// With the default ANSI charset the runtime binds the A variant, so ReturnedString
        /// receives single-byte text and Size counts bytes. The result is the number of characters
        /// copied, not counting the terminator.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", SetLastError = true)]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File);

        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString", SetLastError = true)]
        private static extern int WritePrivateProfileString(string Section, string Key, string Value, string File);

        public int GetIniValue(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File)
        {
            return GetPrivateProfileString(Section, Key, Default, ReturnedString, Size, File);
        }

        public int WriteIniValue(string Section, string Key, string Value, string File)
        {
            return WritePrivateProfileString(Section, Key, Value, File);
        }
    }
}
