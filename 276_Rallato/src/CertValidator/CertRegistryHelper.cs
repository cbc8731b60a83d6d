using System;
using Microsoft.Win32;

namespace CertValidator
{
    /// <summary>
    /// Reads and writes go to the 32-bit registry view, so on 64-bit Windows the values live under
    /// the WOW6432Node redirection.
    /// </summary>
    internal static class CertRegistryHelper
    {
        public const string RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        /// <summary>Convert enum-specified hive to RegistryHive value</summary>
        /// <param name="hive">The enum value of the hive to use</param>
        /// <returns>RegistryHive version of the enum parameter</returns>
        private static RegistryHive GetHiveFromEnum(ERegistryHive hive)
        {
            switch (hive)
            {
                case ERegistryHive.LocalMachine:
                    return RegistryHive.LocalMachine;
                case ERegistryHive.CurrentUser:
                    return RegistryHive.CurrentUser;
                case ERegistryHive.Users:
                    return RegistryHive.Users;
                case ERegistryHive.Classes:
                    return RegistryHive.ClassesRoot;
                case ERegistryHive.CurrentConfig:
                    return RegistryHive.CurrentConfig;
                default:
                    throw new ArgumentException("Invalid hive specified");
            }
        }

        /// <summary>Get registry HKCU\SOFTWARE\Pelnero Dental Systems, Inc\Pelnero, falling back to HKLM</summary>
        /// <param name="section">The Pelnero registry section to read from</param>
        /// <param name="key">The key to read</param>
        /// <returns>The value from the registry or null</returns>
        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            // The current user's value takes priority; the machine-wide value is used only when
            // the user's is absent.
            var value = CertRegistryHelper.GetRegistryString(ERegistryHive.CurrentUser, CertRegistryHelper.RallatoRegistryBase + section, key)
                        ?? CertRegistryHelper.GetRegistryString(ERegistryHive.LocalMachine, CertRegistryHelper.RallatoRegistryBase + section, key);
            return value ?? defaultValue;
        }

        /// <summary>Get registry HKCU\SOFTWARE\Pelnero Dental Systems, Inc\Pelnero, falling back to HKLM, parsed to int</summary>
        /// <param name="section">The Pelnero registry section to read from</param>
        /// <param name="key">The key to read</param>
        /// <param name="defaultValue">The default int value</param>
        /// <returns>The value from the registry or default</returns>
        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            var value = GetPelneroRegistryString(section, key, defaultValue.ToString());
            // A value present but not an integer also falls back to defaultValue.
            return int.TryParse(value, out int parsed) ? parsed : defaultValue;
        }

        /// <summary>Set registry value to HKCU\SOFTWARE\Pelnero Dental Systems, Inc\Pelnero</summary>
        /// <param name="useHKLM">Set value in HKLM instead</param>
        /// <param name="section">The Pelnero registry section to read from</param>
        /// <param name="key">The key to read</param>
        /// <param name="value">The value to set.</param>
        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, CertRegistryHelper.RallatoRegistryBase + section, key, value);
        }

        /// <summary>Get registry value from the 32bit registry</summary>
        /// <param name="hive">The registry hive to read from</param>
        /// <param name="path">The path to the wanted registry value</param>
        /// <param name="key">The value to read</param>
        /// <returns>The registry value or null</returns>
        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string returnValue = null;

            // The base and sub keys opened here are never disposed, and a missing key returns null
            // instead of throwing.
            RegistryKey openKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

            if (openKey != null)
            {
                openKey = openKey.OpenSubKey(path);

                if (openKey != null)
                {
                    // A value that is present but empty is returned as an empty string, which does
                    // not trigger the HKLM fallback.
                    returnValue = openKey.GetValue(key)?.ToString();
                }
            }

            return returnValue;
        }

        /// <summary>Write registry value to the 32bit registry. Create registry directories if needed</summary>
        /// <param name="hive">The registry hive to write to</param>
        /// <param name="path">The path to the registry value</param>
        /// <param name="key">The registry key..</param>
        /// <param name="value">The value to write into the key.</param>
        /// <returns>True if written, false if write failed</returns>
        public static bool SetRegistryValue(ERegistryHive hive, string path, string key, object value)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            try
            {
                RegistryKey openKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

                if (openKey != null)
                {
                    // Walks the path one segment at a time, creating missing keys with write
                    // access; empty segments from doubled or trailing backslashes are skipped.
                    foreach (var curPath in path.Split('\\'))
                    {
                        if (!string.IsNullOrWhiteSpace(curPath))
                        {
                            var newKey = openKey?.OpenSubKey(curPath, true);
                            if (newKey == null)
                            {
                                newKey = openKey?.CreateSubKey(curPath, true);
                            }
                            openKey = newKey;
                        }
                    }

                    if (openKey != null)
                    {
                        openKey.SetValue(key, value);
                        return true;
                    }

                    // this would be really bad if this case happens.
                    throw new Exception("Could not create registry path");
                }
            }
            catch (Exception ex)
            {
                // Write failures, such as no permission for HKLM, are swallowed and reported only
                // as false.
                Console.WriteLine($"Failed to write registry value: {ex}");
            }

            return false;
        }
    }
}
