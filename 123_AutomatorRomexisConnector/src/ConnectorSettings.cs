using System.Configuration;
using Automator.Utility;

namespace Automator.RomexisConnector
{
    public static class ConnectorSettings
    {
        private const string IniFilename = "Romexis Connector.ini";

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            get => (bool) IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, nameof(EnableLogging));
            set => IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, nameof(EnableLogging), value);
        }
    }
}
