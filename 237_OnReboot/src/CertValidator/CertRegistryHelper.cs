/*
 * Reads and writes values under a fixed software subkey in the 32-bit registry view. Reads try the
 * current user hive, then the local machine hive, then a caller default. Writes walk the path,
 * opening or creating each segment, then set the value. A bad hive on a read throws, while write
 * failures are logged and returned as false.
 */
namespace CertValidator
{
    using Microsoft.Win32;
    using System;

    /// <summary>
    /// Local hive choice that GetHiveFromEnum maps onto RegistryHive.
    /// </summary>
    internal enum ERegistryHive
    {
        LocalMachine,
        CurrentUser,
        Classes,
        Users,
        CurrentConfig
    }

    static class CertRegistryHelper
    {
        /// <summary>
        /// Any value outside the five names, such as a cast integer, throws ArgumentException.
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

        /// <summary>
        /// Ends with a backslash so a section name can be appended directly.
        /// </summary>
        public const string RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            // Only null falls through, so a value that is present but empty is returned as empty
            // rather than replaced by the default.
            return GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key)
                ?? GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key)
                ?? defaultValue;
        }

        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            // The default is passed as text, so a missing value parses back to it: with default 5,
            // a missing key gives "5" and then 5, and a stored "abc" fails TryParse and also gives
            // 5.
            var strVal = GetPelneroRegistryString(section, key, defaultValue.ToString());

            if (int.TryParse(strVal, out var intVal))
            {
                return intVal;
            }

            return defaultValue;
        }

        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            var hive = useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser;

            return SetRegistryValue(
                hive,
                RallatoRegistryBase + section,
                key,
                value);
        }

        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string ret = null;

            // Registry32 selects the 32-bit view, so on 64-bit Windows the lookup goes to the
            // redirected location.
            var regkey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

            if (regkey != null)
            {
                regkey = regkey.OpenSubKey(path);
                if (regkey != null)
                {
                    // Null when the subkey or value is absent; non-string values are converted
                    // with ToString, so a DWORD 1 becomes "1".
                    ret = regkey.GetValue(key)?.ToString();
                }
            }

            return ret;
        }

        public static bool SetRegistryValue(ERegistryHive hive, string path, string key, object value)
        {
            // These checks sit before the try, so null arguments reach the caller as exceptions
            // instead of a false result.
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
                var regkey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

                if (regkey != null)
                {
                    // Empty or blank segments, such as the one from the base path's trailing
                    // backslash with an empty section, are skipped.
                    foreach (var node in path.Split('\\'))
                    {
                        if (!string.IsNullOrWhiteSpace(node))
                        {
                            // Opens each segment for writing and creates it only when opening
                            // returns null.
                            regkey = regkey?.OpenSubKey(node, true) ?? regkey?.CreateSubKey(node, true);
                        }
                    }

                    if (regkey != null)
                    {
                        regkey.SetValue(key, value);
                        return true;
                    }

                    // Thrown inside the try, so it is caught below and the method returns false.
                    throw new Exception("Could not create registry path");
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try, including a bad hive or denied access, ends up
                // here.
                Console.WriteLine(string.Format("Failed to write registry value: {0}", ex));
            }

            return false;
        }
    }
}
