/*
 * Reads, writes and deletes registry values, either under the product's own key or at a given hive
 * and subkey.
 */
using Microsoft.Win32;

namespace Rallato.Updater.Interfaces
{
    public interface IRegistryHelper
    {
        /// <summary>
        /// The shorter overload omits hklmOnly, leaving that choice to the implementation.
        /// </summary>
        string GetProductRegistryValue(string section, string value, string defaultValue, bool hklmOnly);
        string GetProductRegistryValue(string section, string value, string defaultValue);

        object GetRegistryObject(RegistryKey registryHive, string subKey, string valueName);

        /// <summary>
        /// Writes and deletes return bool success.
        /// </summary>
        bool SetProductRegistryObject(RegistryKey registryHive, string section, string valueName, object value);
        bool SetHKLMRegistryObject(string subKey, string valueName, object value);
        bool SetHKCURegistryObject(string subKey, string valueName, object value);
        bool DeleteRegistryObject(RegistryKey registryHive, string subKey, string valueName);
        bool DeleteProductRegistryObject(RegistryKey registryHive, string section, string valueName);
        void DeleteObsoleteRegistryValues();
    }
}
