/*
 * Instance wrapper over the Win32 GetPrivateProfileString import, so INI values can be read
 * through an object instead of a static extern.
 */
using System.Runtime.InteropServices;

namespace Pelnero.Tracing.EventTracking.Pelnero
{
    public class NativeApiHelper
    {
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", SetLastError = true)]
        private static extern int GetPrivateProfileString(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File);

        /// <summary>
        /// Copies the key's value, or Default when the key is absent, into ReturnedString as ANSI
        /// bytes, and returns the number of characters copied, not counting the terminating null.
        /// </summary>
        public int GetIniValue(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File)
        {
            return GetPrivateProfileString(Section, Key, Default, ReturnedString, Size, File);
        }
    }
}
