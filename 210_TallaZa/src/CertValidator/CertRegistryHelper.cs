/*
 * Reads and writes values under a fixed vendor key, always through the 32-bit registry view. Reads
 * try the current user hive, then the local machine hive, then the caller's default; integer reads
 * parse that string. Writes walk the path one segment at a time, opening each subkey writable or
 * creating it, and report most failures as false rather than throwing.
 */
using System;
using Microsoft.Win32;

namespace CertValidator
{
    internal static class CertRegistryHelper
    {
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
            }

            // Any value outside the five cases lands here; GetRegistryString lets this exception
            // escape, while SetRegistryValue catches it and returns false.
            throw new ArgumentException("Invalid hive specified");
        }

        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            // Because of ??, a value in the current user hive wins even when the local machine
            // hive also holds one.
            var result = GetRegistryString(
                             ERegistryHive.CurrentUser,
                             RallatoRegistryBase + section,
                             key) ??
                         GetRegistryString(
                             ERegistryHive.LocalMachine,
                             RallatoRegistryBase + section,
                             key);

            if (result == null)
            {
                result = defaultValue;
            }

            return result;
        }

        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            // The default travels as text, so a missing value parses back to it; a present but
            // non-numeric value such as "abc" fails TryParse and also gives the default.
            if (int.TryParse(GetPelneroRegistryString(section, key, defaultValue.ToString()), out var result))
            {
                return result;
            }

            return defaultValue;
        }

        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser,
                RallatoRegistryBase + section, key, value);
        }

        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string result = null;
            // Registry32 gives a 64-bit process the same redirected view that a 32-bit process
            // sees.
            var registry = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

            if (registry != null)
            {
                registry = registry.OpenSubKey(path);
                if (registry != null)
                {
                    // A missing value yields null, which is what lets GetPelneroRegistryString
                    // fall through to the next hive.
                    result = registry.GetValue(key)?.ToString();
                }
            }

            return result;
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
                var registry = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
                if (registry != null)
                {
                    // Empty segments, from the base path's trailing backslash or from doubled
                    // backslashes, are skipped instead of being opened as unnamed keys.
                    foreach (var subKey in path.Split('\\'))
                    {
                        if (string.IsNullOrWhiteSpace(subKey))
                        {
                            continue;
                        }

                        var newRegKey = registry?.OpenSubKey(subKey, true);

                        if (newRegKey == null)
                        {
                            newRegKey = registry?.CreateSubKey(subKey, true);
                        }

                        registry = newRegKey;
                    }

                    if (registry != null)
                    {
                        registry.SetValue(key, value);
                        return true;
                    }

                    // Thrown only to reach the catch below, so the caller gets false and a console
                    // message.
                    throw new Exception("Could not create registry path");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"Failed to write registry value: {e}");
            }

            return false;
        }
    }
}
