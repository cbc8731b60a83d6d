namespace Automator.RALLATOStudioConnector
{
    /// <summary>
    /// Settings of the RALLATO Studio connector, stored in an external INI file.
    /// </summary>
    public static class ConnectorSettings
    {
        private static string IniFilename
        {
            get { return "RALLATO Studio Connector.ini"; }
        }

        private static object ReadPropertyValue(string propertyName)
        {
            return Utility.IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        private static void WritePropertyValue(string propertyName, object value)
        {
            Utility.IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }

        /// <summary>
        /// Port of the RALLATO Studio service on this machine (http://localhost:port).
        /// </summary>
        [Utility.SettingSection("General")]
        [System.Configuration.DefaultSettingValue("8080")]
        public static int RallatoPort
        {
            get { return (int)ReadPropertyValue("RallatoPort"); }
            set { WritePropertyValue("RallatoPort", value); }
        }

        /// <summary>
        /// Whether negative numeric patient ids are sent in their unsigned 32-bit form.
        /// </summary>
        [Utility.SettingSection("General")]
        [System.Configuration.DefaultSettingValue("False")]
        public static bool FixNumericalIds
        {
            get { return (bool)ReadPropertyValue("FixNumericalIds"); }
            set { WritePropertyValue("FixNumericalIds", value); }
        }
    }
}
