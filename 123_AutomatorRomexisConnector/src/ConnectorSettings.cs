namespace Automator.RomexisConnector
{
    using System.Configuration;
    using Utility;

    /// <summary>
    /// Stored in an INI file in the user's scope; the attribute default applies until a value is
    /// written.
    /// </summary>
    public static class ConnectorSettings
    {
        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            get => (bool) ReadPropertyValue(nameof(EnableLogging));
            set => WritePropertyValue(nameof(EnableLogging), value);
        }

        private static string IniFilename => "Romexis Connector.ini";

        private static object ReadPropertyValue(string propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        private static void WritePropertyValue(string propertyName, object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }
    }
}
