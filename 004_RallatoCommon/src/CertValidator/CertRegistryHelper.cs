using Microsoft.Win32;
using System;

namespace CertValidator
{
    /// <summary>
    /// Names the registry hives the helper accepts. GetHiveFromEnum maps each one to the
    /// framework's RegistryHive.
    /// </summary>
    internal enum ERegistryHive
    {
        LocalMachine = 0,
        CurrentUser = 1,
        Classes = 2,
        Users = 3,
        CurrentConfig = 4
    }

    /// <summary>
    /// Reads and writes values under the product's registry base key in the 32-bit registry view.
    /// The Pelnero getters try the current user's hive, then the local machine hive, then the
    /// caller's default. The setter writes to one hive chosen by a flag. CertificateChecker reads
    /// its ExePath and CommonPath folders through GetPelneroRegistryString.
    /// </summary>
    internal static class CertRegistryHelper
    {
        /// <summary>
        /// The base ends in a backslash, so a section such as "General" is appended directly.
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
            }
            // Reached only for a value outside the named members, such as a cast integer 9.
            throw new ArgumentException("Invalid hive specified");
        }

        public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
        {
            var regValue = GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key);

            // A user-level value hides the machine-level one. The default is used only when both
            // hives lack the value.
            return regValue ?? GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key) ?? defaultValue;
        }

        public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
        {
            int iVal;
            // The default travels as a string, so a missing value parses back to it. Stored text
            // that is not an integer, such as "abc", also yields the default.
            if (int.TryParse(GetPelneroRegistryString(section, key, defaultValue.ToString()), out iVal))
            {
                return iVal;
            }
            return defaultValue;
        }

        public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
        {
            return SetRegistryValue((useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser), RallatoRegistryBase + section, key, value);
        }

        public static string GetRegistryString(ERegistryHive hive, string path, string key)
        {
            string rVal = null;
            // The 32-bit view is opened explicitly, so a 64-bit process sees the same keys as a
            // 32-bit one.
            RegistryKey baseKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

            if (baseKey != null)
            {
                baseKey = baseKey.OpenSubKey(path);
                if (baseKey != null)
                {
                    // Returns null if the path or the value is absent. Any value type is converted
                    // with ToString.
                    rVal = baseKey.GetValue(key)?.ToString();
                }
            }

            return rVal;
        }

        public static bool SetRegistryValue(ERegistryHive hive, string path, string key, object value)
        {
            // Null arguments throw before the try block, so they are not turned into a false
            // result.
            if (path == null) { throw new ArgumentNullException("path"); }
            if (key == null) { throw new ArgumentNullException("key"); }

            try
            {
                RegistryKey baseKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
                if (baseKey != null)
                {
                    // Empty pieces from leading, trailing or doubled backslashes are skipped.
                    // "A\\B\\" opens A and then B.
                    var pathPieces = path.Split('\\');
                    foreach (var piece in pathPieces)
                    {
                        if (!string.IsNullOrWhiteSpace(piece))
                        {
                            var curKey = baseKey?.OpenSubKey(piece, true);
                            // Each missing level is created writable, so the whole path exists
                            // after the loop.
                            if (curKey == null) { curKey = baseKey?.CreateSubKey(piece, true); }
                            baseKey = curKey;
                        }
                    }
                    if (baseKey != null)
                    {
                        baseKey.SetValue(key, value);
                        return true;
                    }
                    else
                    {
                        throw new Exception("Could not create registry path");
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures such as missing write access are logged to the console and reported as
                // false rather than thrown.
                Console.WriteLine($"Failed to write registry value: {ex}");
            }

            return false;
        }
    }
}
