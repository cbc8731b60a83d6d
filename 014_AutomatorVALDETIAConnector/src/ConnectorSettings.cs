using Automator.Utility;
using System.Configuration;

namespace Automator.VALDETIAConnector
{
    /// <summary>
    /// Provides a way to access the application settings for this assembly in a strongly-typed way
    /// </summary>
    public static class ConnectorSettings
    {
        /// <summary>
        /// Stores whether the logging has been enabled. Turning on logging can have a negative effect on application performance
        /// and should only be used when requested by support.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue(@"False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            // The value is read from the ini file on every access, so a change made there takes
            // effect the next time a connector is constructed and configures logging; the cast
            // assumes IniSettingsUtility returns a bool, falling back to the declared default of
            // False.
            get { return (bool)ReadPropertyValue(nameof(EnableLogging)); }
            // Writing persists to the user-scoped ini file immediately, but loggers already added
            // to the shared static logger are not removed when this is set back to false.
            set { WritePropertyValue(nameof(EnableLogging), value); }
        }

        /// <summary>
        /// Gets the filename of the ini file that these settings should be read from and
        /// saved to
        /// </summary>
        private static string IniFilename => @"VALDETIA Connector.ini";

        /// <summary>
        /// Reads the value of the specified property from the ini file corresponding to these settings.
        /// </summary>
        /// <param name="propertyName">The name of the property to read.</param>
        /// <returns>The value of the specified property.</returns>
        private static object ReadPropertyValue(string propertyName) { return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName); }

        /// <summary>
        /// Writes the corresponding value to the ini file.
        /// </summary>
        /// <param name="propertyName">The name of the property being written.</param>
        /// <param name="value">The value to be written.</param>
        private static void WritePropertyValue(string propertyName, object value) { IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value); }
    }
}
