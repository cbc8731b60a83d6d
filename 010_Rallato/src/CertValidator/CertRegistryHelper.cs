/*
 * Reads and writes string registry values under a fixed base path in the 32-bit registry view.
 * Reads check HKCU first and then HKLM, and fall back to a default. The int reader goes through
 * the string reader. Writes create missing subkeys one segment at a time and report failure as
 * false instead of throwing. Only null arguments and invalid hives can escape as exceptions.
 */
using System;
using Microsoft.Win32;

namespace CertValidator
{
    enum ERegistryHive
    {
        LocalMachine = 0,
        CurrentUser,
        Classes,
        Users,
        CurrentConfig,
    }

    static class CertRegistryHelper
    {
        /// <summary>
        /// The base path ends with a backslash, so a section name is appended directly to it.
        /// </summary>
        public const string RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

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
                    // Reached only by a value cast from an int outside the enum. In
                    // GetRegistryString this exception is not caught and reaches the caller.
                    throw new ArgumentException("Invalid hive specified");
            }
        }

        /// <summary>
        /// Gets a registry value, first checking HKCU, then HKLM.
        /// </summary>
        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            // The ?? operator moves on to HKLM only when the HKCU value is missing. A value that
            // exists in HKCU, even an empty one, wins.
            string ourValue =
                GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key) ??
                GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key);
            if (ourValue == null)
                ourValue = defaultValue;
            return ourValue;
        }

        /// <summary>
        /// Gets a registry value, first checking HKCU, then HKLM.
        /// </summary>
        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            // The default is passed as text so a missing value parses back to it. With
            // defaultValue 5, a missing value gives "5" and returns 5, and a stored "abc" fails to
            // parse and also returns 5.
            if (int.TryParse(GetPelneroRegistryString(section, key, defaultValue.ToString()), out int result))
                return result;
            else
                return defaultValue;
        }

        /// <summary>
        /// Sets a registry value.
        /// </summary>
        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, RallatoRegistryBase + section, key, value);
        }


        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string val = null;

            // Registry32 makes a 64-bit process see the same 32-bit view that reads and writes in
            // this class use.
            RegistryKey rootKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
            if (rootKey != null)
            {
                RegistryKey key2 = rootKey.OpenSubKey(path);
                if (key2 != null)
                    val = key2.GetValue(key)?.ToString();
            }

            return val;
        }

        /// <summary>
        /// Sets the specified registry value.
        /// </summary>
        /// <returns>True if succeeded, false otherwise</returns>
        public static bool SetRegistryValue(ERegistryHive hive, string path, string key, object value)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            if (key == null)
                throw new ArgumentNullException("key");

            try
            {
                RegistryKey hiveKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
                if (hiveKey != null)
                {
                    // Empty or whitespace segments, such as one left by a trailing or doubled
                    // backslash, are skipped by the loop below.
                    string[] dirs = path.Split('\\');
                    RegistryKey currentKey = hiveKey;
                    foreach (string dir in dirs)
                    {
                        if (!string.IsNullOrWhiteSpace(dir))
                            currentKey = currentKey?.OpenSubKey(dir, true) ?? currentKey?.CreateSubKey(dir, true);
                    }

                    if (currentKey != null)
                    {
                        currentKey.SetValue(key, value);
                        return true;
                    }

                    // This exception is caught below, logged, and turned into a false return.
                    throw new Exception("Could not create registry path");
                }
            }
            catch (Exception ex)
            {
                // Failures such as denied access to HKLM are only written to the console. The
                // argument checks above sit outside the try, so they still throw.
                Console.WriteLine($"Failed to write registry value: {ex}");
            }

            // Also reached when the hive could not be opened.
            return false;
        }
    }
}
