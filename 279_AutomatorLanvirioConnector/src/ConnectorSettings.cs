/*
 * Exposes the connector's settings as static properties backed by an ini file through
 * IniSettingsUtility, passing this type and the property name on each call. Every get and set goes
 * straight to that utility and nothing is cached here, so a value saved by SettingsControl is seen
 * by the next read.
 */
using Automator.Utility;
using System.Configuration;

namespace Automator.LanvirioConnector
{
    public static class ConnectorSettings
    {
        /// <summary>
        /// Read only in the Connector constructor, so a change applies to the next Connector built.
        /// Turning it off does not remove loggers already added to the static Logger.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            get { return (bool)ReadPropertyValue("EnableLogging"); }
            set { WritePropertyValue("EnableLogging", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        public static string PatientPath
        {
            get { return (string)ReadPropertyValue("PatientPath"); }
            set { WritePropertyValue("PatientPath", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        public static bool UsePatIdStyle
        {
            get { return (bool)ReadPropertyValue("UsePatIdStyle"); }
            set { WritePropertyValue("UsePatIdStyle", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        public static bool UseFdiTeeth
        {
            get { return (bool)ReadPropertyValue("UseFdiTeeth"); }
            set { WritePropertyValue("UseFdiTeeth", value); }
        }

        private static string IniFilename => "Lanvirio Connector.ini";
        /// <summary>
        /// Getters cast the returned object directly, so a value of another type makes the cast
        /// throw.
        /// </summary>
        private static object ReadPropertyValue(string propertyName)
            => IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        private static void WritePropertyValue(string propertyName, object value)
            => IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
    }
}
