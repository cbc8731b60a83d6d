using Microsoft.Win32;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// Typed reads and writes of app settings and of the INF file's values.
    /// </summary>
    public partial class RegFuncs
    {
        /// <summary>
        /// The stored value as the registry holds it (a DWORD comes back as int), or the default when
        /// it is missing; localMachine reads the machine's hive only.
        /// </summary>
        public static object ReadAppSettings(string section, string valueName, object defaultValue, bool localMachine = false)
        {
            object value = localMachine ? GetRegistryObject(Registry.LocalMachine, section, valueName) : GetAppSettingsObject(section, valueName);
            return value ?? defaultValue;
        }

        /// <summary>
        /// As GetPrivateProfileString with a buffer of size characters: longer values are cut to size - 1.
        /// </summary>
        public static string GetInfString(string section, string key, string defaultValue, uint size)
        {
            string value = GetInfString(section, key, defaultValue);
            return value != null && size > 0 && value.Length > size - 1 ? value.Substring(0, (int)size - 1) : value;
        }

        /// <summary>
        /// The default when the key is missing or holds no number.
        /// </summary>
        public static int ReadInfInt(string section, string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetInfString(section, key, null), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Returns 1 on success, 0 on failure; a null value removes the key.
        /// </summary>
        public static int WriteInfValue(string section, string key, object value)
        {
            return WriteInfString(section, key, value?.ToString());
        }
    }
}
