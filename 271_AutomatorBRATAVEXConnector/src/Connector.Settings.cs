/*
 * Exposes three user-scoped connector settings as static properties stored in an INI file. Each
 * getter and setter goes through the two private helpers to IniSettingsUtility, passing this
 * class's type, the file name and the property name. Getters cast the returned object directly, so
 * the stored value must come back as the property's own type.
 */
using System.Configuration;
using Automator.Utility;
using DrataLin;

namespace Automator.BRATAVEXConnector
{
    /// <summary>
    /// Each property reads or writes "BRATAVEX Connector.ini" on every access, so values are not
    /// cached. Defaults come from DefaultSettingValue.
    /// </summary>
    public static class ConnectorSettings
    {
        /// <summary>
        /// The connector's INI file name, passed on every read and write.
        /// </summary>
        private static string IniFilename { get { return "BRATAVEX Connector.ini"; } }
        
        private static object ReadPropertyValue(string propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        private static void WritePropertyValue(string propertyName, object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }

        [SettingSection("General"), DefaultSettingValue("False"), UserScopedSetting]
        public static bool EnableLogging
        {
            get { return (bool)ReadPropertyValue("EnableLogging"); }
            set { WritePropertyValue("EnableLogging", value); }
        }

        [SettingSection("General"), DefaultSettingValue("False"), UserScopedSetting]
        public static bool BratavexCloudBridge
        {
            get { return (bool)ReadPropertyValue("BratavexCloudBridge"); }
            set { WritePropertyValue("BratavexCloudBridge", value); }
        }

        /// <summary>
        /// An empty default leaves the instance name blank. BridgeToBratavexCloud inserts this
        /// value as the host prefix of the cloud URL.
        /// </summary>
        [SettingSection("General"), DefaultSettingValue(""), UserScopedSetting]
        public static string BratavexCloudBridgeInstance
        {
            get { return (string)ReadPropertyValue("BratavexCloudBridgeInstance"); }
            set { WritePropertyValue("BratavexCloudBridgeInstance", value); }
        }
    }
}
