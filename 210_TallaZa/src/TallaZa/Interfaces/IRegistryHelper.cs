/*
 * Declares registry access: reading and writing product values by section and value name, plus
 * reading a string and deleting an entry under a given hive key.
 */
using Microsoft.Win32;

namespace TallaZa.Interfaces
{
    public interface IRegistryHelper
    {
        string GetProductRegistryValue(string sectionName, string valueName);
        bool SetProductRegistryValue(string sectionName, string valueName, string value);
        bool DeleteRegistryObject(RegistryKey hiveKey, string section, string value);
        string GetRegistryString(RegistryKey HiveKey, string section, string valueName);
    }
}
