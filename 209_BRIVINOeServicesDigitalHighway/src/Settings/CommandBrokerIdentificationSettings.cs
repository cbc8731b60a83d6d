/*
 * Typed access to broker identity values kept in an ISettings store under four fixed keys. Every
 * getter reloads the store before reading, and every setter saves straight after writing. Each
 * property therefore reflects the store at that moment, and no separate save call is needed. The
 * parameterless constructor passes the file name alone, so it resolves against the current
 * directory.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class CommandBrokerIdentificationSettings
    {
        public static readonly string FileName = "CommandBrokerIdentificationSettings.xml";

        private const string COMMAND_BROKER_ID = "CommandBrokerId";
        private const string IDENTIFYING_NAME = "IdentifyingName";
        private const string IS_WINDOWS_SERVICE_INSTALL = "IsWindowsServiceInstall";
        private const string IS_OBSERVER = "IsObserver";

        private readonly ISettings settings;

        public CommandBrokerIdentificationSettings(ISettings settings)
        {
            this.settings = settings;
        }

        [Obsolete("Use one of the other constructors", false)]
        public CommandBrokerIdentificationSettings(string path):this(new Settings(path, StorageType.Standard))
        {

        }

        public CommandBrokerIdentificationSettings()
            : this(new Settings(FileName, StorageType.Standard))
        {}


        public string CommandBrokerId
        {
            get { return GetValue(COMMAND_BROKER_ID); }
            set { SetValue(COMMAND_BROKER_ID, value); }
        }

        public string IdentifyingName
        {
            get { return GetValue(IDENTIFYING_NAME); }
            set { SetValue(IDENTIFYING_NAME, value); }
        }

        public bool IsWindowsServiceInstall
        {
            get { return ToBool(GetValue(IS_WINDOWS_SERVICE_INSTALL)); }
            // bool.ToString writes "True" or "False", which ToBool reads back.
            set { SetValue(IS_WINDOWS_SERVICE_INSTALL, value.ToString()); }
        }

        public bool IsObserver
        {
            get { return ToBool(GetValue(IS_OBSERVER)); }
            set { SetValue(IS_OBSERVER, value.ToString()); }
        }

        private string GetValue(string settingName)
        {
            settings.LoadSettings();
            return settings.GetSetting(settingName);
        }

        private void SetValue(string settingName, string value)
        {
            settings.SetSetting(settingName,value);
            settings.SaveSettings();

        }

        private bool ToBool(string value)
        {
            // Null or empty gives false, and "True" or "False" in any letter case give true or
            // false; any other text makes bool.Parse throw FormatException.
            return !(string.IsNullOrEmpty(value) || bool.Parse(value) == false);
        }
    }
}
