namespace SolriTro.Interfaces
{
    using Microsoft.Win32;

    /// <summary>
    /// Registry helper interface
    /// </summary>
    public interface IRegistryHelper
    {
        /// <summary>
        /// Retrieves value from registry
        /// </summary>
        /// <param name="section">Registry section.</param>
        /// <param name="value">Registry value.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <param name="hklmOnly"><c>True</c> if value should be looked up in HKLM only; <c>False</c> if in both HKCU and HKLM</param>
        /// <returns>Registry value.</returns>
        string GetProductRegistryValue(string section, string value, string defaultValue, bool hklmOnly);

        /// <summary>
        /// Retrieves value from registry
        /// </summary>
        /// <param name="section">Registry section.</param>
        /// <param name="value">Registry value.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <returns>Registry value.</returns>
        string GetProductRegistryValue(string section, string value, string defaultValue);

        /// <summary>
        /// Finds a registry object in the given hive, sub-key, and name/value pair.
        /// </summary>
        /// <param name="registryHive">The hive to search in (i.e. the HKLM, HKCU, HKCR, HKU, or HKCC key).</param>
        /// <param name="subKey">The path from the hive to the name/value pair.</param>
        /// <param name="valueName">The name of the name/value pair (i.e. the "value name").</param>
        /// <returns>The object if it was found, or null if the object was not found.</returns>
        object GetRegistryObject(RegistryKey registryHive, string subKey, string valueName);

        /// <summary>
        /// Sets product registry value.
        /// </summary>
        /// <param name="registryHive">The hive (HKLM or HKCU).</param>
        /// <param name="section">The registry section.</param>
        /// <param name="valueName">The value name.</param>
        /// <param name="value">The value to set.</param>
        /// <returns><c>True</c> if the value was set.</returns>
        bool SetProductRegistryObject(RegistryKey registryHive, string section, string valueName, object value);

        /// <summary>
        /// Sets HKCU key value.
        /// </summary>
        /// <param name="subKey">sub-key value.</param>
        /// <param name="valueName">value name.</param>
        /// <param name="value">value.</param>
        /// <returns><c>True</c> if the value was set.</returns>
        bool SetHKCURegistryObject(string subKey, string valueName, object value);

        /// <summary>
        /// Deletes a value from the registry.
        /// </summary>
        /// <param name="registryHive">The hive (HKLM or HKCU) containing the value to delete.</param>
        /// <param name="subKey">The sub-key of the value to delete.</param>
        /// <param name="valueName">The name of the value to delete.</param>
        /// <returns><c>True</c> if the value was deleted; other wise <c>False</c>.</returns>
        bool DeleteRegistryObject(RegistryKey registryHive, string subKey, string valueName);

        /// <summary>
        /// Deletes a product value from the registry.
        /// </summary>
        /// <param name="registryHive">The hive (HKLM or HKCU) containing the value to delete.</param>
        /// <param name="section">The section containing the value to delete.</param>
        /// <param name="valueName">The name of the value to delete.</param>
        /// <returns><c>True</c> if the value was deleted; other wise <c>False</c>.</returns>
        bool DeleteProductRegistryObject(RegistryKey registryHive, string section, string valueName);
    }
}
