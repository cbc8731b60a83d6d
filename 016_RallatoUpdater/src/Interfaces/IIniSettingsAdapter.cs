/*
 * Reads and writes INI sections and keys; each operation comes in a pair, one using a default file
 * and one taking FileName.
 */
using System.Collections.Generic;

namespace Rallato.Updater.Interfaces
{
    public interface IIniSettingsAdapter
    {
        IEnumerable<string> GetIniSectionKeyNames(string sectionName);
        IEnumerable<string> GetIniSectionKeyNames(string sectionName, string FileName);
        IEnumerable<string> GetIniSectionNames();
        IEnumerable<string> GetIniSectionNames(string FileName);
        string GetIniStringOrDefault(string Section, string Key, string Default);
        string GetIniStringOrDefault(string Section, string Key, string Default, string FileName);
        /// <summary>
        /// Removal and write calls return an int result code.
        /// </summary>
        int RemoveIniValue(string Section, string Key);
        int RemoveIniValue(string Section, string Key, string FileName);
        int WriteIniString(string Section, string Key, string Value);
        int WriteIniString(string Section, string Key, string Value, string FileName);
    }
}
