using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// Machine-wide settings, the common (shared data) folder, and the INI and INF files kept there.
    /// </summary>
    public partial class RegFuncs
    {
        private const string INF_FILE_NAME = "RallatoData.inf";

        /// <summary>
        /// localMachine writes to the machine's hive, for settings shared by every user.
        /// </summary>
        public static void WriteAppSettings(string section, string valueName, object value, bool localMachine)
        {
            if (!localMachine)
            {
                WriteAppSettings(section, valueName, value);
                return;
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PELNERO_SUBKEYPATH + section))
            {
                key.SetValue(valueName, value);
            }
        }

        /// <summary>
        /// General\CommonPath, with a trailing separator; the suite's folder when it is not set.
        /// </summary>
        public static string GetCommonPath()
        {
            string path = GetAppSettingsString("General", "CommonPath", GetPelneroExePath());
            return path.EndsWith("\\") || path.EndsWith("/") ? path : path + Path.DirectorySeparatorChar;
        }

        private static string GetInfFileName()
        {
            return Path.Combine(GetCommonPath(), "Data", INF_FILE_NAME);
        }

        public static string GetInfString(string section, string key, string defaultValue)
        {
            return GetIniString(section, key, defaultValue, GetInfFileName());
        }

        public static int WriteInfString(string section, string key, string value)
        {
            return WriteIniString(section, key, value, GetInfFileName());
        }

        public static string GetIniString(string section, string key, string defaultValue, string fileName)
        {
            if (!File.Exists(fileName))
                return defaultValue;
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                    inSection = string.Equals(line.Trim('[', ']'), section, StringComparison.OrdinalIgnoreCase);
                else if (inSection && line.Contains("=") &&
                         string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return defaultValue;
        }

        /// <summary>
        /// As WritePrivateProfileString: a null value removes the key; returns 1 on success, 0 on failure.
        /// </summary>
        public static int WriteIniString(string section, string key, string value, string fileName)
        {
            try
            {
                var lines = File.Exists(fileName) ? File.ReadAllLines(fileName).ToList() : new System.Collections.Generic.List<string>();
                int start = lines.FindIndex(l => l.Trim().StartsWith("[") &&
                    string.Equals(l.Trim().Trim('[', ']'), section, StringComparison.OrdinalIgnoreCase));
                if (start < 0)
                {
                    if (value == null)
                        return 1;
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
                if (end < 0)
                    end = lines.Count;
                int at = lines.FindIndex(start + 1, end - start - 1, l => l.Contains("=") &&
                    string.Equals(l.Substring(0, l.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase));
                if (at >= 0)
                    lines.RemoveAt(at);
                if (value != null)
                    lines.Insert(at >= 0 ? at : end, key + "=" + value);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                File.WriteAllLines(fileName, lines);
                return 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine("there was a problem writing an ini setting : " + ex.Message);
                return 0;
            }
        }
    }
}
