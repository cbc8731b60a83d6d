/*
 * Exposes the connector's settings as static properties stored in an INI file. Every getter and
 * setter passes this type, the INI file name and the property's own name to IniSettingsUtility,
 * and each getter casts the returned object to the property type.
 */
using System.Configuration;

using Automator.Utility;

namespace Automator.EzDentConnector
{
    public static class ConnectorSettings
    {
        /// <summary>
        /// Every setting is read from and written to this one file.
        /// </summary>
        private static string IniFilename => "EzDent Connector.ini";

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            get { return (bool)ReadPropertyValue(nameof(EnableLogging)); }
            set { WritePropertyValue(nameof(EnableLogging), value); }
        }

        /// <summary>
        /// Not read by the Connector class.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue("")]
        public static string EzDentBinPath
        {
            get { return (string)ReadPropertyValue(nameof(EzDentBinPath)); }
            set { WritePropertyValue(nameof(EzDentBinPath), value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("30000")]
        public static int EzBridgeTimeout
        {
            get { return (int)ReadPropertyValue(nameof(EzBridgeTimeout)); }
            set { WritePropertyValue(nameof(EzBridgeTimeout), value); }
        }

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
