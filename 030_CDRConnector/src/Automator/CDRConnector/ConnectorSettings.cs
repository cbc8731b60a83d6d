/*
 * Holds the connector's logging switch as a static property. Each read or write passes the
 * property name, this class's type and the fixed INI file name to IniSettingsUtility.
 */
using System;
using System.Configuration;
using System.Runtime.CompilerServices;
using Automator.Utility;

namespace Automator.CDRConnector
{
    public static class ConnectorSettings
    {
        #region Connector settings

        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static Boolean EnableLogging
        {
            // The unboxing cast works only if the utility returns a boxed Boolean. Any other value
            // throws InvalidCastException, and null throws NullReferenceException.
            get { return (Boolean)ReadPropertyValue("EnableLogging"); }
            set { WritePropertyValue("EnableLogging", value); }
        }
        #endregion


        #region INI file methods

        private static string IniFilename => $"CDR Connector.ini";

        private static Object ReadPropertyValue(String propertyName)
        {
            // Passing typeof(ConnectorSettings) gives the utility this class's setting attributes
            // for the named property.
            return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        private static void WritePropertyValue(String propertyName, Object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }

        #endregion
    }
}
