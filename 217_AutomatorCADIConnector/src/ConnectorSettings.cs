/*
 * Exposes the connector's settings as static properties. Each property reads or writes its value
 * under its own name in the INI file named by IniFilename, through IniSettingsUtility, and passes
 * this type along. The attributes on each property mark its section and its default text.
 */
using Automator.Utility;
using System.Configuration;

namespace Automator.CADIConnector
{
    public static class ConnectorSettings
    {
        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSettingAttribute()]
        public static bool EnableLogging
        {
            get
            {
                // The stored value must come back as a boxed bool, or the cast throws
                // InvalidCastException.
                return (bool)ReadPropertyValue("EnableLogging");
            }
            set
            {
                WritePropertyValue("EnableLogging", value);
            }
        }

        [SettingSection("General")]
        [DefaultSettingValue(@"C:\CADI\Patients")]
        public static string PatientsFolder
        {
            get
            {
                return (string)ReadPropertyValue("PatientsFolder");
            }
            set
            {
                WritePropertyValue("PatientsFolder", value);
            }
        }

        /// <summary>
        /// RequestAcquisition also uses this name to find the Acquisition section in the common app
        /// data folder.
        /// </summary>
        public static string IniFilename
        {
            get
            {
                return @"CADI Connector.ini";
            }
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
