using System;
using System.IO;
using Microsoft.Win32;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// The suite's app settings, kept in the registry under
    /// Software\Pelnero Dental Systems, Inc.\Pelnero\&lt;section&gt;: the current user's value wins over
    /// the machine's, and the default is used when neither exists. The class derives from
    /// MarshalByRefObject because the Launcher creates it in its own AppDomain before calling it.
    /// </summary>
    public partial class RegFuncs : MarshalByRefObject
    {
        private const string PELNERO_SUBKEYPATH = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\";

        private static object GetRegistryObject(RegistryKey hiveKey, string section, string valueName)
        {
            try
            {
                using (RegistryKey key = hiveKey.OpenSubKey(PELNERO_SUBKEYPATH + section))
                {
                    return key?.GetValue(valueName);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("there was a problem getting a registry setting : " + ex.Message);
                return null;
            }
        }

        private static object GetAppSettingsObject(string section, string valueName)
        {
            return GetRegistryObject(Registry.CurrentUser, section, valueName) ?? GetRegistryObject(Registry.LocalMachine, section, valueName);
        }

        public static string GetAppSettingsString(string section, string valueName, string defaultValue)
        {
            object value = GetAppSettingsObject(section, valueName);
            return value != null ? value.ToString() : defaultValue;
        }

        /// <summary>
        /// A DWORD is read as unsigned, a string as its number; a value that is no number gives
        /// the default.
        /// </summary>
        public static uint GetAppSettingsInt(string section, string valueName, uint defaultValue)
        {
            object value = GetAppSettingsObject(section, valueName);
            if (value is int dword)
                return unchecked((uint)dword);
            uint parsed;
            return value != null && uint.TryParse(value.ToString(), out parsed) ? parsed : defaultValue;
        }

        /// <summary>
        /// Writes to the current user's hive, creating the section when it is missing.
        /// </summary>
        public static void WriteAppSettings(string section, string valueName, object value)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PELNERO_SUBKEYPATH + section))
                {
                    key.SetValue(valueName, value);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("there was a problem writing a registry setting : " + ex.Message);
            }
        }

        /// <summary>
        /// The suite's folder, with a trailing separator: General\ExePath when it is set, else the
        /// folder of the running program, where the suite's programs sit side by side.
        /// </summary>
        public static string GetPelneroExePath()
        {
            string ownFolder = AppDomain.CurrentDomain.BaseDirectory;
            if (!ownFolder.EndsWith("\\") && !ownFolder.EndsWith("/"))
                ownFolder += Path.DirectorySeparatorChar;
            return GetAppSettingsString("General", "ExePath", ownFolder);
        }

        /// <summary>
        /// The practice's document folder, with a trailing separator: General\DocPath when it is
        /// set, else the Doc folder in the suite's folder.
        /// </summary>
        public static string GetDocPath()
        {
            return GetAppSettingsString("General", "DocPath", GetPelneroExePath() + "Doc" + Path.DirectorySeparatorChar);
        }
    }
}
