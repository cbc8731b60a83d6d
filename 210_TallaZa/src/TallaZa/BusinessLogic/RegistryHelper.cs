/*
 * Reads and writes string values in the registry, mostly under a fixed product key in
 * HKEY_LOCAL_MACHINE that other helpers use for paths, schedule times and flags. Every method
 * catches exceptions, logs the message through the logger captured at construction and reports
 * failure through its return value instead of throwing. Reads fall back to an empty string and
 * writes fall back to false.
 */
using System;
using System.Diagnostics;
using System.IO;
using TallaZa.Interfaces;
using Microsoft.Win32;

namespace TallaZa.BusinessLogic
{
    public class RegistryHelper : IRegistryHelper
    {
        private readonly ILogger logger;
        private const string REGISTRY_SUBKEYPATH = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        public RegistryHelper(IocContainer container)
        {
            logger = container.ResolveLogger();
        }

        /// <summary>
        /// Opens the key read-only. A missing key, a missing value and an exception all yield an
        /// empty string, so callers cannot tell them from a stored empty value. Non-string values
        /// come back through ToString.
        /// </summary>
        public string GetProductRegistryValue(string sectionName, string valueName)
        {
            object value = null;
            try
            {
                // Path.Combine appends sectionName after the trailing backslash, e.g.
                // ...\Pelnero\Install.
                var registryKey = Registry.LocalMachine.OpenSubKey(Path.Combine(REGISTRY_SUBKEYPATH, sectionName));
                if (registryKey != null)
                {
                    value = registryKey.GetValue(valueName);
                    registryKey.Close();
                }
            }
            catch (Exception e)
            {
                logger.WriteEntry(e.Message, EventLogEntryType.Error);
            }

            return value == null ? string.Empty : value.ToString();
        }

        public bool SetProductRegistryValue(string sectionName, string valueName, string value)
        {
            var result = false;
            try
            {
                // CreateSubKey opens the key for writing, creating it first if it is absent. The
                // result turns true only after SetValue returns.
                var registryKey = Registry.LocalMachine.CreateSubKey(Path.Combine(REGISTRY_SUBKEYPATH, sectionName));
                if (registryKey != null)
                {
                    registryKey.SetValue(valueName, value);
                    registryKey.Close();
                    result = true;
                }
            }
            catch (Exception e)
            {
                logger.WriteEntry(e.Message, EventLogEntryType.Error);
            }

            return result;
        }

        /// <summary>
        /// Returns true when the value is absent afterwards. A missing key counts as success, and
        /// so does a missing value, because DeleteValue is called with throwOnMissingValue false.
        /// Only an exception, such as lacking write access, gives false.
        /// </summary>
        public bool DeleteRegistryObject(RegistryKey hiveKey, string section, string value)
        {
            var result = false;
            try
            {
                var key = hiveKey.OpenSubKey(section, true);
                if (key != null)
                {
                    key.DeleteValue(value, false);
                    result = true;
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception e)
            {
                logger.WriteEntry(e.Message, EventLogEntryType.Error);
            }

            return result;
        }

        /// <summary>
        /// Uses the same empty-string fallback as GetProductRegistryValue, but works on any hive
        /// and path the caller supplies.
        /// </summary>
        public string GetRegistryString(RegistryKey HiveKey, string section, string valueName)
        {
            string result = string.Empty;
            object value = null;
            try
            {
                var key = HiveKey.OpenSubKey(section);
                if (key != null)
                {
                    value = key.GetValue(valueName);
                    key.Close();
                }
            }
            catch (Exception e)
            {
                logger.WriteEntry(e.Message, EventLogEntryType.Error);
            }

            if (value != null)
            {
                result = value.ToString();
            }

            return result;
        }
    }
}
