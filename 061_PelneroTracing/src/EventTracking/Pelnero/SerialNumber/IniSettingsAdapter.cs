/*
 * Reads string values from an INI file through NativeApiHelper and decodes the returned bytes with
 * the windows-1252 code page.
 */
using System;
using System.Text;

namespace Pelnero.Tracing.EventTracking.Pelnero.SerialNumber
{
    public class IniSettingsAdapter
    {
        private const string DefaultEncoding = "windows-1252";
        private const int BufferSize = 4096;
        private const string INVALID_OPERATION_EXCEPTION_TEXT = "File name cannot be null or empty.";
        private readonly string iniFileName;

        private readonly NativeApiHelper nativeApiHelper;

        public IniSettingsAdapter(string iniFileName)
        {
            this.nativeApiHelper = new NativeApiHelper();
            this.iniFileName = iniFileName;
        }

        public string GetIniStringOrDefault(string Section, string Key, string Default, string FileName)
        {
            // A null, empty or whitespace file name is rejected before any native call is made.
            if (String.IsNullOrWhiteSpace(FileName))
            {
                throw new ArgumentException(INVALID_OPERATION_EXCEPTION_TEXT);
            }

            byte[] buffer = new byte[BufferSize];
            int size = this.nativeApiHelper.GetIniValue(Section, Key, Default, buffer, BufferSize, FileName);

            // size is the count of characters written, so only that part of the 4096-byte buffer
            // is decoded; a longer value comes back already truncated by the native call. Trailing
            // null characters are then trimmed.
            return Encoding.GetEncoding(DefaultEncoding).GetString(buffer, 0, size).TrimEnd('\0') ?? Default;
        }
    }
}
