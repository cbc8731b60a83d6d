namespace Rallato.Shared.Nondb
{
    public partial class RegFuncs
    {
        /// <summary>
        /// A DWORD counts as true when it is not 0; a string (as WriteAppSettings keeps a bool) when
        /// it reads "True" or a non-zero number; anything else gives the default.
        /// </summary>
        public static bool GetAppSettingsBool(string section, string valueName, bool defaultValue)
        {
            object value = GetAppSettingsObject(section, valueName);
            if (value is int dword)
                return dword != 0;
            if (value == null)
                return defaultValue;
            bool flag;
            if (bool.TryParse(value.ToString(), out flag))
                return flag;
            int number;
            return int.TryParse(value.ToString(), out number) ? number != 0 : defaultValue;
        }
    }
}
