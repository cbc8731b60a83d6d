/*
 * Reads, writes and deletes Windows registry values, mostly under the product's subkey, formed by
 * appending a section name to ProductSettings.RegistrySubKey. Reads look in HKEY_CURRENT_USER
 * first and fall back to HKEY_LOCAL_MACHINE. Writes to the current-user hive are skipped, yet
 * reported as successful, when the process runs as the system account or when the value is one of
 * the listed names under a General section. Registry exceptions are logged through the message
 * service and turned into a null or false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Updater.Interfaces;
using Microsoft.Win32;

namespace Rallato.Updater
{
    public class RegistryHelper : IRegistryHelper
    {
        private const string GENERAL_REG_SECTION = "General";

        private readonly IMessageService MessageService;

        private readonly IProductSpecificSettings ProductSettings;

        private readonly IIocContainer Container;

        private readonly ISystemHelper SystemHelper;

        // Do not add any entry in this list without discussing with Tech Lead
        private readonly List<string> SkipForCurrentUserHiveValues = new List<string>
        {
            "ServerMachineName",
            "Installed Version",
            "ServerMachineLastIP"
        };

        public RegistryHelper(IIocContainer container)
        {
            Container = container;
            ProductSettings = container.ResolveProductSpecificSettings();
            MessageService = container.ResolveMessageService();
            SystemHelper = container.ResolveSystemHelper();
        }

        /// <summary>
        /// When hklmOnly is false, a value found in HKCU wins and HKLM is not read. Otherwise
        /// HKLM's value is returned, and the caller's default only when neither hive has the value.
        /// Values pass through ToString, so a DWORD of 5 comes back as "5".
        /// </summary>
        public string GetProductRegistryValue(string section, string value, string defaultValue, bool hklmOnly)
        {
            object objValue = null;
            var subKey = ProductSettings.RegistrySubKey + section;
            if (!hklmOnly)
            {
                objValue = GetRegistryObject(Registry.CurrentUser, subKey, value);
                if (objValue != null)
                    defaultValue = objValue.ToString();
            }

            if (objValue != null)   // We found this setting in HKCU, no need to check HKLM
                return defaultValue;

            objValue = GetRegistryObject(Registry.LocalMachine, subKey, value);
            if (objValue != null)
                defaultValue = objValue.ToString();

            return defaultValue;
        }

        public object GetRegistryObject(RegistryKey registryHive, string subKey, string valueName)
        {
            object result = null;

            try
            {
                // Opens the key read-only; a missing subkey leaves the result null, the same as a
                // missing value.
                var registryKey = registryHive.OpenSubKey(subKey);
                if (registryKey != null)
                {
                    result = registryKey.GetValue(valueName);
                    registryKey.Close();
                }
            }
            catch (Exception e)
            {
                MessageService.LogMessage(e.Message);
            }

            return result;
        }

        public bool SetProductRegistryObject(RegistryKey registryHive, string section, string valueName, object value)
        {
            var subKey = ProductSettings.RegistrySubKey + section;
            return SetRegistryObject(registryHive, subKey, valueName, value);
        }

        public bool SetHKLMRegistryObject(string subKey, string valueName, object value)
        {
            return SetRegistryObject(Registry.LocalMachine, subKey, valueName, value);
        }

        public bool SetHKCURegistryObject(string subKey, string valueName, object value)
        {
            return SetRegistryObject(Registry.CurrentUser, subKey, valueName, value);
        }

        public bool DeleteRegistryObject(RegistryKey registryHive, string subKey, string valueName)
        {
            var success = true;

            try
            {
                // Opened writable for DeleteValue; a missing subkey is treated as success.
                var registryKey = registryHive.OpenSubKey(subKey, true);
                if (registryKey != null)
                {
                    // Passing false means an absent value does not throw, so deleting a value that
                    // is already gone still returns true.
                    registryKey.DeleteValue(valueName, false);
                    registryKey.Close();
                }
            }
            catch (Exception e)
            {
                success = false;
                MessageService.LogMessage(e.Message);
            }

            return success;
        }

        public bool DeleteProductRegistryObject(RegistryKey registryHive, string section, string valueName)
        {
            var subKey = ProductSettings.RegistrySubKey + section;
            return DeleteRegistryObject(registryHive, subKey, valueName);
        }

        public void DeleteObsoleteRegistryValues()
        {
            // Removes from HKCU General every name that writes may no longer place there, and one
            // value from HKLM General; individual results are ignored.
            foreach (string obsoleteValue in SkipForCurrentUserHiveValues)
            {
                DeleteProductRegistryObject(Registry.CurrentUser, GENERAL_REG_SECTION, obsoleteValue);
            }

            DeleteProductRegistryObject(Registry.LocalMachine, GENERAL_REG_SECTION, "GI_PackageID");
        }

        private bool SetRegistryObject(RegistryKey registryHive, string subKey, string valueName, object value)
        {
            var success = false;

            try
            {
                // Hives are matched by name, so any RegistryKey for HKEY_CURRENT_USER triggers the
                // skip rules.
                if (registryHive.Name == Registry.CurrentUser.Name)
                {
                    if (SystemHelper.IsRunningAsSystem() || SkipForCurrentUserHive(subKey, valueName))
                    {
                        // Reports success without writing, so callers cannot tell a skipped write
                        // from a real one.
                        return true;
                    }
                }
                // CreateSubKey opens the key writable and creates any missing path before the
                // value is set.
                var registryKey = registryHive.CreateSubKey(subKey, true);

                if (registryKey != null)
                {
                    registryKey.SetValue(valueName, value);
                    registryKey.Close();
                    success = true;
                }
            }
            catch (Exception e)
            {
                MessageService.LogMessage(e.Message);
            }

            return success;
        }

        private bool SkipForCurrentUserHive(string section, string valueKey)
        {
            bool result = false;

            // The section parameter receives the full subkey path from SetRegistryObject, so only
            // its ending is checked. Both that ending and the value name are compared
            // case-insensitively: a subkey ending in general with the value installed version is
            // skipped.
            if (section.ToUpperInvariant().EndsWith(GENERAL_REG_SECTION.ToUpperInvariant()))
            {
                result = SkipForCurrentUserHiveValues.Any(
                    filter => (filter.ToUpperInvariant() == valueKey.ToUpperInvariant())
                );
            }

            return result;
        }

        public string GetProductRegistryValue(string section, string value, string defaultValue)
        {
            return GetProductRegistryValue(section, value, defaultValue, false);
        }
    }
}
