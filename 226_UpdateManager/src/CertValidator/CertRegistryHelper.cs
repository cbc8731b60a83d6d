/*
 * Reads and writes registry values in the 32-bit registry view, mapping its own ERegistryHive enum
 * onto the platform's RegistryHive. The legacy methods prefix a section with RallatoRegistryBase,
 * and when reading they try the current user's hive before the local machine hive, so a per-user
 * value overrides a machine-wide one. Reads return null when the key or value is absent. Writes
 * create each missing subkey along the path and report failure by returning false.
 */
using System;
using Microsoft.Win32;

namespace CertValidator
{
    /// <summary>
    /// Registry wrapper that simplifies commonly use registry calls.
    /// </summary>
    internal static class CertRegistryHelper
    {
        public const string RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        /// <summary>
        /// Any ERegistryHive value outside the five listed cases, such as a cast integer, falls
        /// through to the ArgumentException.
        /// </summary>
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
            }

            throw new ArgumentException("Invalid hive specified");
        }

        #region legacy methods

        // legacy methods
        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            // check user mode first
            var ret = GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key) ??
                              GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key);
            // When neither hive holds the value, the caller's default is returned, so with the
            // default empty string a missing value reads as empty rather than null.
            ret = ret ?? defaultValue;

            return ret;
        }

        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            // The default is passed as a string so that a missing value parses back to it. A
            // stored value that is not numeric also fails TryParse and yields the default: stored
            // "abc" with default 7 returns 7.
            if(int.TryParse(GetPelneroRegistryString(section, key, defaultValue.ToString()), out var ret))
            {
                return ret;
            }

            return defaultValue;
        }

        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, RallatoRegistryBase + section, key, value);
        }

        #endregion legacy methods
        #region methods

        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string ret = null;
            // Registry32 selects the 32-bit view of the hive, so on a 64-bit system reads and
            // writes use that view whatever the bitness of the process.
            var regKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
            if (regKey != null)
            {
                regKey = regKey.OpenSubKey(path);

                if (regKey != null)
                {
                    ret = regKey.GetValue(key)?.ToString();
                }
            }

            return ret;
        }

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
                var baseKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
                if (baseKey != null)
                {

                    // The path is walked one segment at a time, opening each subkey writable or
                    // creating it. Empty segments from doubled or trailing backslashes are
                    // skipped: "Software\X\" visits Software, then X.
                    foreach (var sub in path.Split('\\'))
                    {
                        if (string.IsNullOrWhiteSpace(sub))
                        {
                            continue;
                        }

                        var subKey = baseKey?.OpenSubKey(sub, true);

                        if (subKey == null)
                        {
                            subKey = baseKey?.CreateSubKey(sub, true);
                        }

                        baseKey = subKey;
                    }

                    if (baseKey != null)
                    {
                        baseKey.SetValue(key, value);
                    }
                    else
                    {
                        throw new Exception("Could not create registry path");
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure, including the path error thrown above, is written to the console
                // and becomes a false result.
                Console.WriteLine($"Failed to write registry value: {e}");
                // Key may be protected, so we silently swallow the error.
            }

            return false;
        }
        #endregion
    }
    #region enums
    internal enum ERegistryHive
    {
        LocalMachine,
        CurrentUser,
        Classes,
        Users,
        CurrentConfig
    }
    #endregion
}
