/*
 * Reads and writes values under a fixed product key in the 32-bit registry view. Reads try the
 * current user hive first, then the local machine hive, then a caller default. Writes walk the
 * path one subkey at a time and create any that are missing. A missing key or value surfaces as
 * null on read, while write failures are logged to the console and reported as false.
 */
using System;
using System.ServiceProcess;
using System.Web.SessionState;
using Microsoft.Win32;

namespace CertValidator
{
    enum ERegistryHive
    {
        LocalMachine,
        CurrentUser,
        Classes,
        Users,
        CurrentConfig,
    }

    static class CertRegistryHelper
    {
        /// <summary>
        /// Maps the local enum onto RegistryHive. An undefined value throws ArgumentException,
        /// which SetRegistryValue catches and turns into false.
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
                    throw new ArgumentException("Invalid hive specified");
            }
        }

        public const String RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        /// <summary>
        /// Example: if key ExePath in section General is set in both hives, the current user value
        /// wins. The default comes back only when neither hive has the value.
        /// </summary>
        public static String GetPelneroRegistryString(String section, String key, String defaultValue = "")
        {
            return GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key)
                   ?? GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key)
                   ?? defaultValue;
        }

        public static int GetPelneroRegistryInt(String section, String key, int defaultValue = 0)
        {
            // The default goes in as text so a missing value parses back to itself. A stored
            // non-numeric value such as abc also yields the default.
            if (Int32.TryParse(GetPelneroRegistryString(section, key, defaultValue.ToString()), out var result))
            {
                return result;
            }

            return defaultValue;
        }

        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue(
                useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser,
                RallatoRegistryBase + section,
                key,
                value);
        }

        public static String GetRegistryString(ERegistryHive hive, string path, string key)
        {
            String result = null;

            // Registry32 makes reads and writes use the same 32-bit view even on 64-bit Windows,
            // so values written here are read back here.
            var baseKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
            if (baseKey != null)
            {
                baseKey = baseKey.OpenSubKey(path);
                if (baseKey != null)
                {
                    // Non-string values come back through ToString, and a missing value gives
                    // null.
                    result = baseKey.GetValue(key)?.ToString();
                }
            }
            return result;
        }

        public static Boolean SetRegistryValue(ERegistryHive hive, String path, String key, Object value)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            try
            {
                var baseKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
                if (baseKey != null)
                {
                    // go to each subkey
                    foreach (var subKey in path.Split('\\'))
                    {
                        // Skips empty parts left by leading, trailing or doubled backslashes.
                        if (!String.IsNullOrWhiteSpace(subKey))
                        {
                            // Opens each level writable and creates it when absent, so the final
                            // key can take SetValue.
                            var newBaseKey = baseKey?.OpenSubKey(subKey, true) ??
                                             baseKey?.CreateSubKey(subKey, true);
                            baseKey = newBaseKey;
                        }
                    }

                    if (baseKey != null)
                    {
                        baseKey.SetValue(key, value);
                        return true;
                    }
                    else
                    {
                        // Caught by the handler below, so callers get false instead of this
                        // exception.
                        throw new Exception("Could not create registry path");
                    }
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
