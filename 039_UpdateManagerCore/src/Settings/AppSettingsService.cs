/*
 * Reads typed values from the "UpdaterConfig" section of the application configuration through one
 * lazily created shared instance. A missing section, a missing key or an empty value counts as
 * absent, and each typed getter then returns its default.
 */
using System.Collections.Specialized;
using System.Configuration;
using System;

namespace UpdateManager.Core.Settings
{
    public class AppSettingsService
    {
        private AppSettingsService() { }

        private static AppSettingsService _inst;

        public static AppSettingsService Inst => _inst ?? (_inst = new AppSettingsService());
        
        public void Save()
        {
            // Reopens the executable's configuration and saves it; the getters read through
            // GetSection and keep no reference to this object.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.Save();
        }

        private bool TryGetValue(string key, out string value)
        {            
            var appSettings = (NameValueCollection)ConfigurationManager.GetSection("UpdaterConfig");
            value = appSettings?[key];

            return !string.IsNullOrEmpty(value);
        }

        public bool GetBool(string key)
        {
            return GetBool(key, false);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            string value;
            if (!TryGetValue(key, out value))
                return defaultValue;

            bool result;
            // A value that doesn't parse, such as "yes", also gives the default.
            if (!bool.TryParse(value, out result))
                return defaultValue;

            return result;
        }
        public string GetString(string key, string defaultValue)
        {
            string value;
            if (!TryGetValue(key, out value))
                return defaultValue;
            return value;
        }
        public int GetInt(string key, int defaultValue)
        {
            return GetInt(key, defaultValue, false);
        }
        public int GetInt(string key, int defaultValue, bool acceptMinus)
        {
            var result = defaultValue;
            if (TryGetValue(key, out var value))
            {
                int intVal;
                // Without acceptMinus the result is made non-negative: "-30" gives 30, and an
                // unparseable value with default -5 gives 5. Math.Abs throws OverflowException for
                // Int32.MinValue.
                if (acceptMinus)
                    result = Int32.TryParse(value, out intVal) ? intVal : defaultValue;
                else
                    result = Int32.TryParse(value, out intVal) ? Math.Abs(intVal) : Math.Abs(defaultValue);
            }

            return result;
        }
    }
}
