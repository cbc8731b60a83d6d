/*
 * Instance wrapper over the static OptionsRecord API, so consumers can depend on
 * IOptionsRecordWrapper instead of static calls. Each overload forwards section, key and value or
 * default unchanged and returns OptionsRecord's result. The compiler picks the string, int or bool
 * overload from the type of the value or default argument.
 */
using Rallato.PORep.Misc;

namespace Pelnero.DorroRix.DataAccess
{
    public class OptionsRecordWrapper : IOptionsRecordWrapper
    {
        /// <summary>
        /// The bool result is passed straight through from OptionsRecord.
        /// </summary>
        public bool SetOptionsValue(string section, string key, string value)
        {
            return OptionsRecord.SetOptionsValue(section, key, value);
        }

        public bool SetOptionsValue(string section, string key, int value)
        {
            return OptionsRecord.SetOptionsValue(section, key, value);
        }

        public bool SetOptionsValue(string section, string key, bool value)
        {
            return OptionsRecord.SetOptionsValue(section, key, value);
        }

        public string GetOptionsValue(string section, string key, string defaultValue)
        {
            return OptionsRecord.GetOptionsValue(section, key, defaultValue);
        }

        public bool GetOptionsValue(string section, string key, bool defaultValue)
        {
            return OptionsRecord.GetOptionsValue(section, key, defaultValue);
        }

        public int GetOptionsValue(string section, string key, int defaultValue)
        {
            return OptionsRecord.GetOptionsValue(section, key, defaultValue);
        }
    }
}
