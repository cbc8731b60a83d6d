/*
 * Reads and writes values under a fixed base key in the 32-bit registry view. The application
 * getters prefix the section with RallatoRegistryBase and try the current user first, then the
 * local machine, then the caller's default; the int getter parses that string. Writes go through
 * SetRegistryValue, which walks the path one segment at a time, creates missing keys, and returns
 * false instead of throwing on most failures.
 */
using System;
using Microsoft.Win32;

namespace CertValidator
{
    /// <summary>
    /// GetHiveFromEnum maps each name to a RegistryHive; any other numeric value throws
    /// ArgumentException.
    /// </summary>
    internal enum ERegistryHive
    {
        LocalMachine,
        CurrentUser,
        Classes,
        Users,
        CurrentConfig
    }

    internal static class CertRegistryHelper
    {
        public const string RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        private static RegistryHive GetHiveFromEnum(ERegistryHive hive)
        {
            switch (hive)
            {
                case ERegistryHive.LocalMachine: return RegistryHive.LocalMachine;
                case ERegistryHive.CurrentUser: return RegistryHive.CurrentUser;
                case ERegistryHive.Users: return RegistryHive.Users;
                case ERegistryHive.Classes: return RegistryHive.ClassesRoot;
                case ERegistryHive.CurrentConfig: return RegistryHive.CurrentConfig;
            }
            throw new ArgumentException("Invalid hive specified");
        }

        /// <summary>
        /// The per-user value wins over the machine-wide one. If the key is in both hives, the
        /// CurrentUser value is returned; if it is in neither, defaultValue is returned. A stored
        /// empty string still counts as found.
        /// </summary>
        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            var retVal = GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key) ??
                GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key);
            return retVal ?? defaultValue;
        }

        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            // Passing the default as text makes a missing key parse back to defaultValue; a stored
            // value such as "abc" fails to parse and also yields defaultValue.
            var strVal = GetPelneroRegistryString(section, key, defaultValue.ToString());
            if (int.TryParse(strVal, out var intVal))
            {
                return intVal;
            }
            return defaultValue;
        }

        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, RallatoRegistryBase + section, key, value);
        }

        public static string GetRegistryString(
            ERegistryHive hive,
            string path,
            string key)
        {
            string retVal = null;
            // The Registry32 view is used for both reads and writes, so on 64-bit Windows both go
            // to the 32-bit view.
            var rKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
            if (rKey != null)
            {
                rKey = rKey.OpenSubKey(path);
                if (rKey != null)
                {
                    // Any value kind is turned into text with ToString; a missing value gives
                    // null, so the caller can fall back to the next hive.
                    retVal = rKey.GetValue(key)?.ToString() ?? null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Throws only for a null path or key; any other error, an invalid hive included, is
        /// written to the console and returns false.
        /// </summary>
        public static bool SetRegistryValue(
            ERegistryHive hive,
            string path,
            string key,
            object value
        )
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
                var rKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
                if (rKey != null)
                {
                    // Empty segments from doubled or trailing backslashes are skipped, so "A\B\"
                    // opens or creates A, then B. Each segment is opened writable, or created if
                    // opening returns null.
                    foreach (var keySection in path.Split('\\'))
                    {
                        if (!string.IsNullOrWhiteSpace(keySection))
                        {
                            rKey = rKey?.OpenSubKey(keySection, true) ?? rKey?.CreateSubKey(keySection, true);
                        }
                    }

                    if (rKey == null)
                    {
                        throw new Exception("Could not create registry path");
                    }

                    // RegistryKey.SetValue infers the registry kind from the object, for example
                    // an int becomes a DWORD and a string becomes a string value.
                    rKey.SetValue(key, value);

                    return true;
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
