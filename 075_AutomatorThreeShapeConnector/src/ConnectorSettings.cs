/*
 * Exposes the connector's user settings as static properties stored through IniSettingsUtility in
 * one INI file. Each property reads and writes under its own name, and its attributes supply the
 * section, default value and user scope.
 */
using System.Configuration;
using Automator.Utility;

namespace Automator.ThreeShapeConnector
{
    public static class ConnectorSettings
    {
        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            // The stored value is unboxed with a direct cast, so the read must return a boxed
            // bool. Any other type throws InvalidCastException.
            get => (bool) ReadPropertyValue(nameof(EnableLogging));
            set => WritePropertyValue(nameof(EnableLogging), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("localhost")]
        [UserScopedSetting]
        public static string ServerHostname
        {
            get => (string) ReadPropertyValue(nameof(ServerHostname));
            set => WritePropertyValue(nameof(ServerHostname), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string Username
        {
            get => (string) ReadPropertyValue(nameof(Username));
            set => WritePropertyValue(nameof(Username), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string Password
        {
            get => (string) ReadPropertyValue(nameof(Password));
            set => WritePropertyValue(nameof(Password), value);
        }

        [SettingSection("General")]
        [DefaultSettingValue("")]
        [UserScopedSetting]
        public static string ClientHostname
        {
            get => (string) ReadPropertyValue(nameof(ClientHostname));
            set => WritePropertyValue(nameof(ClientHostname), value);
        }

        /// <summary>
        /// Measured in seconds. Connector turns it into a TimeSpan that limits each Unite command
        /// sequence. The default is 15.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue("15")]
        [UserScopedSetting]
        public static int CommandTimeout
        {
            get => (int) ReadPropertyValue(nameof(CommandTimeout));
            set => WritePropertyValue(nameof(CommandTimeout), value);
        }

        /// <summary>
        /// Every property lives in this one file, so changing the name makes previously saved
        /// values unreachable.
        /// </summary>
        private static string IniFilename => "3Shape Connector.ini";

        /// <summary>
        /// Property names passed through nameof serve as keys, so renaming a property changes where
        /// its value is stored.
        /// </summary>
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
