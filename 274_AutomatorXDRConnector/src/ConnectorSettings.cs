/*
 * Holds the connector's user settings, read from and written to the XDR Connector.ini file through
 * IniSettingsUtility; each property's attributes give its section and default.
 */
using Automator.Utility;
using System;
using System.Configuration;

namespace Automator.XDRConnector
{
    public static class ConnectorSettings
    {
        [SettingSection("General")]
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public static bool EnableLogging
        {
            get => (bool)ReadPropertyValue(nameof(EnableLogging));
            set => WritePropertyValue(nameof(EnableLogging), value);
        }

        /// <summary>
        /// Every setting reads and writes this one file name.
        /// </summary>
        private static String IniFilename => @"XDR Connector.ini";

        private static object ReadPropertyValue(String propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        private static void WritePropertyValue(String propertyName, object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }
    }
}
