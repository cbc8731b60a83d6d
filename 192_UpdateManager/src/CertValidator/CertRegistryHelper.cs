using System;
using Microsoft.Win32;

namespace CertValidator;

/// <summary>
/// Helper class to abstract out registry hives.
/// </summary>
internal enum ERegistryHive
{
    /// <summary>
    /// The HKEY_LOCAL_MACHINE
    /// </summary>
    LocalMachine,
    /// <summary>
    /// The HKEY_CURRENT_USER
    /// </summary>
    CurrentUser,
    /// <summary>
    /// The HKEY_CLASSES_ROOT
    /// </summary>
    Classes,
    /// <summary>
    /// The HKEY_USERS
    /// </summary>
    Users,
    /// <summary>
    /// The HKEY_CURRENT_CONFIG
    /// </summary>
    CurrentConfig
}

/// <summary>
/// A helper class for registry value helpers
/// </summary>
internal static class CertRegistryHelper
{
    /// <summary>
    /// Gets the appropriate HKEY object.
    /// </summary>
    /// <param name="hive">The enumeration of the hive to get.</param>
    /// <returns>The HKEY object corresponding to the enumeration.</returns>
    /// <exception cref="ArgumentException">Invalid hive specified - hive</exception>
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

    public const string RallatoRegistryBase = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

    public static string GetPelneroRegistryString(string section, string key, string defaultValue = "")
    {
        var result = GetRegistryString(ERegistryHive.CurrentUser, RallatoRegistryBase + section, key) ??
                     GetRegistryString(ERegistryHive.LocalMachine, RallatoRegistryBase + section, key)
                     ?? defaultValue;

        return result;
    }

    public static int GetPelneroRegistryInt(string section, string key, int defaultValue = 0)
    {
        string result = GetPelneroRegistryString(section, key, defaultValue.ToString());

        if (int.TryParse(result, out var res))
        {
            return res;
        }

        return defaultValue;
    }

    public static bool SetPelneroRegistryValue(bool useHKLM, string section, string key, object value)
    {
        return SetRegistryValue(useHKLM ? ERegistryHive.LocalMachine : ERegistryHive.CurrentUser, RallatoRegistryBase + section, key, value);
    }

    /// <summary>
    /// Gets a string value from the registry.
    /// </summary>
    /// <param name="hive">The hive to query.</param>
    /// <param name="path">The path within the hive.</param>
    /// <param name="key">The key for the desired value.</param>
    /// <returns>The string store in the specified path.</returns>
    public static string GetRegistryString(ERegistryHive hive, string path, string key)
    {
        string returnValue = null;

        var regKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);
        if (regKey != null)
        {
            regKey = regKey.OpenSubKey(path);
            if (regKey != null)
            {
                returnValue = regKey.GetValue(key)?.ToString();
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Writes a value out to the registry.
    /// </summary>
    /// <param name="hive">The hive to write the value into.</param>
    /// <param name="path">The path within the hive, sections are delimited by back slashes.</param>
    /// <param name="key">The key to add the value as.</param>
    /// <param name="value">The Value to add</param>
    /// <returns>True if successful, otherwise false.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// path
    /// or
    /// key
    /// </exception>
    /// <exception cref="Exception">Could not create registry path</exception>
    public static bool SetRegistryValue(ERegistryHive hive, string path, string key, object value)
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
            var regKey = RegistryKey.OpenBaseKey(GetHiveFromEnum(hive), RegistryView.Registry32);

            if (regKey != null)
            {
                var pathParts = path.Split('\\');
                foreach (var part in pathParts)
                {
                    if (!string.IsNullOrWhiteSpace(part))
                    {
                        //see if we can open the key if we cant create it
                        var subKey = regKey?.OpenSubKey(part, true) ?? regKey?.CreateSubKey(part, true);
                        regKey = subKey;
                    }
                }

                if (regKey != null)
                {
                    regKey.SetValue(key, value);
                    return true;
                }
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
