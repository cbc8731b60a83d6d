using Microsoft.Win32;
using System;
namespace CertValidator
{
    internal enum ERegistryHive { LocalMachine, CurrentUser, Classes, Users, CurrentConfig }
    internal static class CertRegistryHelper
    {
        public const string RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        /// <summary>
        /// Returns RegistryHive value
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
                default:
                    // Reached only when an out-of-range value is cast to ERegistryHive.
                    throw new ArgumentException("Invalid hive specified");
            }
        }
        /// <summary>
        /// Gets the value of a string key from the Pelnero registry
        /// First attempts to read key from CurrentUser hive, then LocalMachine
        /// </summary>
        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            // A CurrentUser value, even an empty string, overrides LocalMachine; defaultValue is
            // used only when both are missing.
            string value = GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key) ??
                           GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key);
            if (value == null) value = defaultValue;

            return value;
        }
        /// <summary>
        /// Gets the value of an Int key from the Pelnero registry
        /// First attempts to read key from CurrentUser hive, then LocalMachine
        /// </summary>
        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            int retVal;
            // A missing key parses back to defaultValue, and a stored value that is not an integer
            // also yields defaultValue.
            if (int.TryParse(GetPelneroRegistryString(section, key, defaultValue.ToString()), out retVal))
                return retVal;
            else return defaultValue;
        }
        /// <summary>
        /// Sets the value of a key in the Pelnero registry
        /// </summary>
        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, RallatoRegistryBase + section, key, value);
        }


        /// <summary>
        /// Gets the value of a key from the registry, returning null if the key does not exist.
        /// </summary>
        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string result = null;
            // Always read 32-bit registry
            RegistryKey rk = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
            if (rk != null)
            {
                rk = rk.OpenSubKey(path);
                if (rk != null)
                {
                    // Non-string values come back as text, e.g. a DWORD of 5 becomes "5".
                    result = rk.GetValue(key)?.ToString();
                }
            }
            return result;
        }
        /// <summary>
        /// Sets a value in the registry, creating the key if it does not exist.
        /// </summary>
        public static bool SetRegistryValue(ERegistryHive hive, string path, string key, object value)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (key == null) throw new ArgumentNullException("key");
            try
            {
                RegistryKey rk = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
                if (rk != null)
                {
                    // Walks the path one segment at a time, skipping empty segments such as the
                    // one produced by a trailing backslash.
                    foreach (string x in path.Split(new[] { '\\' }))
                    {
                        if (!string.IsNullOrWhiteSpace(x))
                        {
                            // Opens each segment for writing and creates it when it does not
                            // exist.
                            rk = rk?.OpenSubKey(x, true) ??
                                 rk?.CreateSubKey(x, true);
                        }
                    }
                    if (rk != null)
                    {
                        rk.SetValue(key, value);
                        return true;
                    }
                    else throw new Exception("Could not create registry path");
                }
            }
            catch (Exception ex)
            {
                // Write failures, such as missing access to LocalMachine, are logged and reported
                // as false rather than thrown; null arguments still throw.
                Console.WriteLine(string.Format("Failed to write registry value: {0}", ex));
            }
            return false;
        }
    }
}
