using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace BRIVINO.Common
{
    /// <summary>
    /// Reads data from an existing INI file.
    /// </summary>
    public class IniFileAccess
    {
        /// <summary>
        /// Set only after the constructor has confirmed that the file exists.
        /// </summary>
        string fileName;

        /// <summary>
        /// DLL Import for GetPrivateProfileString.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="def"></param>
        /// <param name="retVal"></param>
        /// <param name="size"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// DLL Import for GetPrivateProfileSection.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="lpReturnedString"></param>
        /// <param name="nSize"></param>
        /// <param name="lpFileName"></param>
        /// <returns></returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSection(string section, IntPtr lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        /// <param name="fileName"></param>
        public IniFileAccess(String fileName)
        {
            // Checked once here; a file deleted later is not detected by the read methods.
            if (!File.Exists(fileName))
                throw new FileNotFoundException(fileName + " does not exist", fileName);
            this.fileName = fileName;
        }

        /// <summary>
        /// Read back a string from an INI file.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string ReadString(string section, string key)
        {
            // The value is cut off at 254 characters plus the terminator; a missing key or section
            // gives an empty string.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, fileName);
            return temp.ToString();
        }

        /// <summary>
        /// Read back a section from an INI file.
        /// </summary>
        /// <param name="section">The name of the section in the INI file.</param>
        /// <returns>An array of strings.  Each element is in the form key=value.</returns>
        public String[] ReadSection(string section)
        {
            StringBuilder sb = new StringBuilder();
            // 2048 bytes of unmanaged memory; a larger section is cut off by the API and the
            // result is partial.
            IntPtr pReturnedString = Marshal.AllocCoTaskMem(2048);
            try
            {
                int bytesReturned;
                bytesReturned = GetPrivateProfileSection(section, pReturnedString, 2048, fileName);

                // Reads single bytes as characters, so text beyond single-byte characters does not
                // come back correctly; the last null is dropped.
                for (int i = 0; i < (bytesReturned - 1); ++i)
                    sb.Append((char)Marshal.ReadByte(pReturnedString, i));
            }
            finally
            {
                // Freed in finally so the unmanaged buffer is released even if the read throws.
                Marshal.FreeCoTaskMem(pReturnedString);
            }
            // Entries come back separated by nulls; an empty or missing section gives an array
            // with one empty string.
            return sb.ToString().Split('\0');
        }
    }
}
