/*
 * Reads, writes and removes INI values by section and key, and lists section names and the key
 * names within one section.
 */
using System.Collections.Generic;

namespace TallaZa.Interfaces
{
    public interface IIniSettingsAdapter
    {
        IEnumerable<string> GetIniSectionKeyNames(string sectionName);

        IEnumerable<string> GetIniSectionNames();

        string GetIniStringOrDefault(string Section, string Key, string Default);

        int RemoveIniValue(string Section, string Key);

        int WriteIniString(string Section, string Key, string Value);
    }
}
