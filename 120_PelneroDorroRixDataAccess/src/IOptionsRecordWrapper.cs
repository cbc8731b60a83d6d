/*
 * Declares typed reads and writes of option values addressed by section and key, with string, int
 * and bool overloads and a caller-supplied default for reads.
 */
namespace Pelnero.DorroRix.DataAccess
{
    public interface IOptionsRecordWrapper
    {
        bool SetOptionsValue(string section, string key, string value);
        bool SetOptionsValue(string section, string key, int value);
        bool SetOptionsValue(string section, string key, bool value);
        string GetOptionsValue(string section, string key, string defaultValue);
        bool GetOptionsValue(string section, string key, bool defaultValue);
        int GetOptionsValue(string section, string key, int defaultValue);
    }
}
