/*
 * Wraps Win32 calls for INI-file access and raw memory copy. GetKeys reads a whole INI section
 * through GetPrivateProfileSection and returns only the key names, in file order.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System;

namespace Automator.Utility
{
    public static class Kernel32
    {
        [DllImport("kernel32.dll")] public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
        [DllImport("kernel32.dll")] public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);
        [DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory")] public static extern void MoveMemory(IntPtr dest, IntPtr src, int size);
        [DllImport("kernel32.dll")] public static extern int GetPrivateProfileSection(string lpAppName, byte[] lpszReturnBuffer, int nSize, string lpFileName);

        public static string[] GetKeys(string category, string iniFile)
        {
            // A section longer than this 2048-byte buffer comes back cut short, so keys past the
            // limit are missing from the result.
            var buffer = new byte[2048];
            GetPrivateProfileSection(category, buffer, buffer.Length, iniFile);
            // The API returns entries of the form "key=value", each ended by a null byte. Trimming
            // the trailing nulls and splitting on null yields one string per entry.
            string[] tmp = System.Text.Encoding.ASCII.GetString(buffer).Trim('\0').Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new List<string>();
            foreach (string entry in tmp)
            {
                int index = entry.IndexOf("=", StringComparison.InvariantCulture);
                // For example, "Port=80" yields "Port". An entry without '=' is kept whole.
                result.Add(index == -1 ? entry : entry.Substring(0, index));
            }
            return result.ToArray();
        }
    }
}
