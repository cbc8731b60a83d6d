using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// Reads and writes an INI file through the kernel32 INI functions. The calls without a file name
    /// use the file this adapter was made for.
    /// </summary>
    public class IniSettingsAdapter : IIniSettingsAdapter
    {
        private const string DefaultEncoding = "windows-1252";
        private const int BufferSize = 32768;
        private const string INVALID_OPERATION_EXCEPTION_TEXT = "File name cannot be null or empty.";

        private readonly string iniFileName;
        private readonly INativeApiHelper nativeApiHelper;

        public IniSettingsAdapter(string iniFileName, IIocContainer container)
        {
            this.iniFileName = iniFileName;
            this.nativeApiHelper = container.ResolveNativeApiHelper();
        }

        public IEnumerable<string> GetIniSectionKeyNames(string sectionName) => GetIniSectionKeyNames(sectionName, iniFileName);

        /// <summary>
        /// With no section, the section names.
        /// </summary>
        public IEnumerable<string> GetIniSectionKeyNames(string sectionName, string FileName)
        {
            CheckFileName(FileName);
            byte[] buffer = new byte[BufferSize];
            int count = nativeApiHelper.GetIniValue(sectionName, null, null, buffer, BufferSize, FileName);
            return Encoding.GetEncoding(DefaultEncoding).GetString(buffer, 0, count)
                .Split(new[] { (char)0 }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public IEnumerable<string> GetIniSectionNames() => GetIniSectionNames(iniFileName);

        public IEnumerable<string> GetIniSectionNames(string FileName) => GetIniSectionKeyNames(null, FileName);

        public string GetIniStringOrDefault(string Section, string Key, string Default) => GetIniStringOrDefault(Section, Key, Default, iniFileName);

        public string GetIniStringOrDefault(string Section, string Key, string Default, string FileName)
        {
            CheckFileName(FileName);
            byte[] buffer = new byte[BufferSize];
            int count = nativeApiHelper.GetIniValue(Section, Key, Default, buffer, BufferSize, FileName);
            return Encoding.GetEncoding(DefaultEncoding).GetString(buffer, 0, count).TrimEnd((char)0);
        }

        public int RemoveIniValue(string Section, string Key) => RemoveIniValue(Section, Key, iniFileName);

        public int RemoveIniValue(string Section, string Key, string FileName)
        {
            CheckFileName(FileName);
            return nativeApiHelper.WriteIniValue(Section, Key, null, FileName);
        }

        public int WriteIniString(string Section, string Key, string Value) => WriteIniString(Section, Key, Value, iniFileName);

        public int WriteIniString(string Section, string Key, string Value, string FileName)
        {
            CheckFileName(FileName);
            return nativeApiHelper.WriteIniValue(Section, Key, Value, FileName);
        }

        private static void CheckFileName(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentException(INVALID_OPERATION_EXCEPTION_TEXT);
            }
        }
    }
}
