/*
 * Reads and writes values under one fixed registry base, always in the 32-bit registry view. The
 * string getter looks in CurrentUser first, then LocalMachine, then falls back to a caller
 * default, and the integer getter parses that string result. Writes go through SetRegistryValue,
 * which creates each missing subkey along the path before storing the value and returns false on
 * failure instead of throwing.
 */
using System;

namespace CertValidator
{
    internal static class CertRegistryHelper
    {
        /// <summary>
        /// Each section argument is appended directly to this base, so the trailing backslash is
        /// what separates the base from the section name.
        /// </summary>
        public const string RallatoRegistryBase = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\";
        private static Microsoft.Win32.RegistryHive GetHiveFromEnum(ERegistryHive hive)
        {
            // Any value outside the five mapped members throws ArgumentException.
            // GetRegistryString lets that exception escape, while SetRegistryValue catches it and
            // returns false.
            switch (hive)
            {
                case ERegistryHive.LocalMachine: return Microsoft.Win32.RegistryHive.LocalMachine;
                case ERegistryHive.CurrentUser: return Microsoft.Win32.RegistryHive.CurrentUser;
                case ERegistryHive.Users: return Microsoft.Win32.RegistryHive.Users;
                case ERegistryHive.Classes: return Microsoft.Win32.RegistryHive.ClassesRoot;
                case ERegistryHive.CurrentConfig: return Microsoft.Win32.RegistryHive.CurrentConfig;
                default: throw new ArgumentException("Invalid hive specified");
            }
        }

        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            // A per-user value wins over a machine-wide one, and LocalMachine is read only when
            // the CurrentUser key or value is absent. Only null falls through, so an empty string
            // stored per-user still wins.
            var value = GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key);
            value = value  ?? GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key);
            value = value ?? defaultValue;
            return value;
        }

        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            int value;
            // The default is passed in as text so that a missing value parses back to it. A stored
            // non-numeric value such as "abc" fails TryParse and also yields defaultValue.
            if (int.TryParse(GetPelneroRegistryString(section, key, $"{defaultValue}"), out value)) return value;
            return defaultValue;
        }

        ///<returns>true if it was successful, false otherwise</returns>
        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, RallatoRegistryBase + section, key, value);
        }


        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string value = null;
            var subKey = Microsoft.Win32.RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), Microsoft.Win32.RegistryView.Registry32);
            if (subKey != null)
            {
                subKey = subKey.OpenSubKey(path);
                // Any stored type is turned into text through ToString, so a DWORD of 5 comes back
                // as "5". A missing path or value leaves null.
                if (subKey != null)
                    value = subKey.GetValue(key)?.ToString();
            }
            return value;
        }

        /// <summary>Set a registry value.</summary>
        ///<returns>true if it was successful, false otherwise</returns>
        public static bool SetRegistryValue(ERegistryHive hive, string path, string key, object value)
        {
            // These checks sit outside the try block, so null arguments reach the caller as
            // exceptions rather than as a false result.
            if (path == null) throw new ArgumentNullException("path");
            if (key == null) throw new ArgumentNullException("key");
            try
            {
                Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), Microsoft.Win32.RegistryView.Registry32);
                if (subKey != null)
                {
                    // Empty segments are skipped, so a doubled or trailing backslash changes
                    // nothing. Each non-empty name is opened writable, or created if it is absent.
                    var paths = path.Split('\\');
                    foreach (string s in paths)
                    {
                        if (!string.IsNullOrWhiteSpace(s))
                        {
                            var tempKey = subKey?.OpenSubKey(s, true);
                            if (tempKey == null) tempKey = subKey?.CreateSubKey(s, true);
                            subKey = tempKey;
                        }
                    }
                    if (subKey != null)
                    {
                        subKey.SetValue(key, value);
                        return true;
                    }
                    else
                    {
                        // This throw lands in the catch below, so a failed path build is logged
                        // and reported as false.
                        throw new Exception("Could not create registry path");
                    }
                }
            }
            catch (Exception ex)
            {                
                Console.WriteLine($"Failed to write registry value: {ex}");
            }

            return false;
        }
    }
}
