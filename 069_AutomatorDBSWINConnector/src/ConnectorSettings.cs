/*
 * Static settings that are read from and written to "DBSWIN Connector.ini" through
 * IniSettingsUtility on every access, with no caching here. The attributes supply each value's
 * section and default.
 */
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

using Automator.Utility;

namespace Automator.DBSWINConnector
{
    public static class ConnectorSettings
    {
        /// <summary>
        /// Off by default. Connector reads it on each construction to decide whether to add log
        /// sinks.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            get => (bool)ReadPropertyValue(nameof(EnableLogging));
            set => WritePropertyValue(nameof(EnableLogging), value);
        }

        /// <summary>
        /// Milliseconds. VDDSLink copies it once into a static TimeSpan.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue("30000")]
        public static int VDDSLinkTimeout
        {
            get => (int)ReadPropertyValue(nameof(VDDSLinkTimeout));
            set => WritePropertyValue(nameof(VDDSLinkTimeout), value);
        }

        private static string IniFilename => "DBSWIN Connector.ini";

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
