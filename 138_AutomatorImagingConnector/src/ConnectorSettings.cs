namespace Automator.ImagingConnector
{
    /// <summary>
    /// Settings shared by multiple versions of the Imaging Connector.
    /// </summary>
    public static class ConnectorSettings
    {
        // Settings are stored in an external INI file.

        /// <summary>
        /// Determines the Imaging Connector's file-name on disk.
        /// </summary>
        private static string IniFilename
        {
            // The name is relative, so the INI file is resolved by the INI utility rather than
            // from a fixed folder.
            get { return "Imaging Connector.ini"; }
        }

        #region Retrieving Strings

        /// <summary>
        /// Gets the specified value as defined in our INI; null if empty.
        /// </summary>
        private static object ReadPropertyValue(string propertyName)
        {
            // The typeof argument lets the INI utility find this class's property attributes, such
            // as section and default value, by reflection.
            return Utility.IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        /// <summary>
        /// Sets the specified value into our ini.
        /// </summary>
        private static void WritePropertyValue(string propertyName, object value)
        {
            Utility.IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }

        #endregion

        #region Settings

        #region General

        /// <summary>
        /// Whether or not the connector writes operations to log file. Note this is 
        /// kind of "advanced."
        /// </summary>
        [Utility.SettingSection("General")]
        [System.Configuration.DefaultSettingValue("False")]
        [System.Configuration.UserScopedSetting]
        public static bool EnableLogging
        {
            get
            {
                // The cast assumes ReadPropertyValue returns a bool; if it returns null, as its
                // summary allows for an empty value, the unboxing throws rather than yielding
                // false.
                return (bool)ReadPropertyValue("EnableLogging");
            }
            set
            {
                WritePropertyValue("EnableLogging", value);
            }
        }

        /// <summary>
        /// The connection string of the GalneZo database.
        /// </summary>
        [Utility.SettingSection("General")]
        [System.Configuration.DefaultSettingValue("")]
        public static string ConnectionString
        {
            get
            {
                // A direct cast, so an empty value comes back as null rather than an empty string.
                return (string)ReadPropertyValue("ConnectionString");
            }
            set
            {
                WritePropertyValue("ConnectionString", value);
            }
        }

        /// <summary>
        /// The root path to search within for images.
        /// </summary>
        [Utility.SettingSection("General")]
        [System.Configuration.DefaultSettingValue("")]
        public static string StoragePath
        {
            get
            {
                return (string)ReadPropertyValue("StoragePath");
            }
            set
            {
                WritePropertyValue("StoragePath", value);
            }
        }

        /// <summary>
        /// The path to the GalneZo Workstation executable.
        /// </summary>
        [Utility.SettingSection("General")]
        [System.Configuration.DefaultSettingValue("")]
        public static string ExecutablePath
        {
            get
            {
                return (string)ReadPropertyValue("ExecutablePath");
            }
            set
            {
                WritePropertyValue("ExecutablePath", value);
            }
        }

        /// <summary>
        /// Whether or not to attempt to automatically match/merge images from patients with matching first
        /// and last names, if external id wasn't a match.
        /// </summary>
        [Utility.SettingSection("General")]
        [System.Configuration.DefaultSettingValue("True")]
        public static bool MatchExistingPatients
        {
            get
            {
                // Name matching is opt-out: the attribute default is True, and the value is only
                // used after an external ID lookup has failed.
                return (bool)ReadPropertyValue("MatchExistingPatients");
            }
            set
            {
                WritePropertyValue("MatchExistingPatients", value);
            }
        }

        #endregion

        #endregion
    }
}
