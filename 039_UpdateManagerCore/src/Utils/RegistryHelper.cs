using System;
using Microsoft.Win32;
using UpdateManager.Core.Settings;

namespace UpdateManager.Core.Utils {
    /// <summary>
    /// <para>
    ///   RegistryHelper is a static class containing a collection of static utility methods to ease
    ///   the interaction with the Windows registry, providing methods to both read and write to the registry.</para>
    /// </summary>
    public static class RegistryHelper {
        /// <summary>
        ///   Reads a product registry value from a key.
        /// </summary>
        /// <returns>
        /// Returns the registry value; if not exists, returns the default value specified to the method.
        /// </returns>
        /// <param name="section">The section (key) where to read the value from.</param>
        /// <param name="value">The value to get.</param>
        /// <param name="defaultValue">Default value in the case the reg value is not found.</param>
        public static string GetProductRegistryValue(string section, string value,
            string defaultValue) {

            return GetProductRegistryValue(section, value, defaultValue, false);
        }

        /// <summary>
        ///   Reads a product registry value from a key.
        /// </summary>
        /// <returns>
        /// Returns the registry value; if not exists, returns the default value specified to the method.
        /// </returns>
        /// <param name="section">The section (key) where to read the value from.</param>
        /// <param name="value">The value to get.</param>
        /// <param name="defaultValue">Default value in the case the reg value is not found.</param>
        /// <param name="hklmOnly">Only read from HKLM and ignore user data</param>
        public static string GetProductRegistryValue(string section, string value,
            string defaultValue, bool hklmOnly) {
            // Lookup order is HKCU, then HKLM. The HKLM step runs only when no user value was
            // found.
            object hiveValue = null;

            var settings = new PelneroDentalSettings();
            // Section is appended directly, e.g. "General" gives "Software\\Pelnero Dental
            // Systems, Inc.\\Pelnero\\General".
            var regSubkey = settings.RegistrySubKey + section;

            // retrieve value from the given section in the user part of the registry
            if (!hklmOnly) {
                hiveValue = GetRegistryObject(Registry.CurrentUser, regSubkey, value);

                if (hiveValue != null)    // if found this only data, use it
                    defaultValue = hiveValue.ToString();
            }

            // With hklmOnly the user hive is never read, so hiveValue is always null here.
            if (hiveValue == null) // if the user part is not found, look for the value in HKLM part of the registry
            {
                hiveValue = GetRegistryObject(Registry.LocalMachine, regSubkey, value);

                if (hiveValue != null)
                    defaultValue = hiveValue.ToString();
            }

            return defaultValue;
        }

        /// <summary>
        ///   Removes a product registry value from a key.
        /// </summary>
        /// <param name="section">The section (key) where to get the value from.</param>
        /// <param name="value">The value to delete.</param>
        public static void RemoveRegistryKey(string section, string value) {
            // Deletes only from HKLM and only when the value exists. The key is opened writable,
            // which needs admin rights, and it is never closed.
            var settings = new PelneroDentalSettings();
            var regSubkey = settings.RegistrySubKey + section;

            var rKey = Registry.LocalMachine.OpenSubKey(regSubkey, true);
            var hiveValue = GetRegistryObject(Registry.LocalMachine, regSubkey, value);

            if (hiveValue != null)
                rKey?.DeleteValue(value);
        }

        /// <summary>
        ///   Retrieves an object from a registry value.
        /// </summary>
        /// <returns>
        ///   Returns the registry value as an object; if not exists, return null.
        /// </returns>
        /// <param name="registryHive">The registry hive to check into.</param>
        /// <param name="subKey">The registry key to read the value from.</param>
        /// <param name="valueName">The value to retrieve.</param>
        private static object GetRegistryObject(RegistryKey registryHive, string subKey, string valueName) {
            object value = null;
            // A missing key gives null rather than an exception.
            var hive = registryHive.OpenSubKey(subKey);
            if (hive != null) {
                value = hive.GetValue(valueName);
                hive.Close();
            }

            return value;
        }

        /// <summary>
        ///   Sets an object as a registry value in the product registry.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="valueName">The registry value to set.</param>
        /// <param name="value">The value to set into the registry value.</param>
        public static bool SetProductRegistryObject(string section, string valueName, object value) {
            var settings = new PelneroDentalSettings();
            var regSubkey = settings.RegistrySubKey + section;

            return SetRegistryObject(Registry.LocalMachine, regSubkey, valueName, value);
        }

        /// <summary>
        ///   Sets a registry value.
        /// </summary>
        /// <param name="registryHive">The registry hive to set the value into.</param>
        /// <param name="subKey">The registry key path to the key where the value will be set.</param>
        /// <param name="valueName">The registry value name to set.</param>
        /// <param name="value">The value to be set.</param>
        private static bool SetRegistryObject(RegistryKey registryHive, string subKey, string valueName, object value) {
            var result = false;
            try {
                // Creates any missing keys along the path. Errors such as access denied are
                // swallowed and reported as false.
                var regKey = registryHive.CreateSubKey(subKey, true);
                if (regKey != null) {
                    regKey.SetValue(valueName, value);
                    regKey.Close();
                    result = true;
                }
            }
            catch (Exception) {
                // ignored
            }

            return result;
        }
    }
}
