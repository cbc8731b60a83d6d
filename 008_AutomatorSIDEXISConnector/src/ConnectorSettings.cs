/*
 * Exposes the connector's configuration as static typed properties, each reading or writing one
 * named value in the "Sidexis Connector.ini" store through IniSettingsUtility. Every getter and
 * setter goes through the two private helpers at the end, which pair the property name with this
 * class's type and the fixed INI file name. The attributes on each property give its section and
 * default text. Nothing is cached in this class, so each property access makes a fresh helper
 * call.
 */
using Automator.Utility;
using System.Configuration;


namespace Automator.SIDEXISConnector
{
    public static class ConnectorSettings
    {
        #region General Settings
        [SettingSection("General")]
        [DefaultSettingValue("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            // The cast needs the stored value to come back boxed as a bool, or it throws
            // InvalidCastException. The key string here and in the setter matches the property
            // name, as in every accessor below; keep the two in step when renaming a property.
            get { return (bool)ReadPropertyValue("EnableLogging"); }
            set { WritePropertyValue("EnableLogging", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue(@"C:\Program Files\Sirona\SIDEXIS4")]
        public static string SidexisPath
        {
            get { return (string)ReadPropertyValue("SidexisPath"); }
            set { WritePropertyValue("SidexisPath", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("C:\\PDATA")]
        public static string MailboxPath
        {
            get { return (string)ReadPropertyValue("MailboxPath"); }
            set { WritePropertyValue("MailboxPath", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("siomin.sdx")]
        public static string MailboxFile
        {
            get { return (string)ReadPropertyValue("MailboxFile"); }
            set { WritePropertyValue("MailboxFile", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("30000")]
        public static int SidexisLinkTimeout
        {
            get { return (int)ReadPropertyValue("SidexisLinkTimeout"); }
            set { WritePropertyValue("SidexisLinkTimeout", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("True")]
        public static bool BatchPreviewRetrieval
        {
            get { return (bool)ReadPropertyValue("BatchPreviewRetrieval"); }
            set { WritePropertyValue("BatchPreviewRetrieval", value); }
        }

        #endregion
        #region Mailbox Settings

        /// <summary>
        /// Though placed under the Mailbox region, these two properties are filed in the General
        /// section like the rest.
        /// </summary>
        [SettingSection("General")]
        [DefaultSettingValue("Smart Image.sdx")]
        public static string SmartImageMailboxFile
        {
            get { return (string)ReadPropertyValue("SmartImageMailboxFile"); }
            set { WritePropertyValue("SmartImageMailboxFile", value); }
        }

        [SettingSection("General")]
        [DefaultSettingValue("30000")]
        public static int SmartImageMailboxPollInterval
        {
            get { return (int)ReadPropertyValue("SmartImageMailboxPollInterval"); }
            set { WritePropertyValue("SmartImageMailboxPollInterval", value); }
        }

        #endregion

        #region Helper

        /// <summary>
        /// This fixed name is passed with every read and write, so all settings go to one INI file.
        /// </summary>
        private static string IniFilename
        {
            get
            {
                return "Sidexis Connector.ini";
            }
        }

        private static object ReadPropertyValue(string propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), ConnectorSettings.IniFilename, propertyName);
        }

        private static void WritePropertyValue(string propertyName, object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), ConnectorSettings.IniFilename, propertyName, value);
        }

        #endregion
    }
}
