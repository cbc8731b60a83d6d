/*
 * Persists the list of deployable command descriptions as one XML-serialized value under the key
 * Commands in a standard settings file.
 */
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class DeployableCommandSettings : SettingsBase
    {
        public DeployableCommandSettings()
            : base("DeployableCommandSettings.xml", StorageType.Standard)
        {
        }
        public DeployableCommandSettings(string filePath)
            : base(filePath, StorageType.Standard)
        {
        }

        public List<CommandProperties> Commands
        {
            // Reloads the file on every read and returns a fresh list, so edits persist only when
            // the list is assigned back through the setter, which saves the whole file.
            get
            {
                LoadSettings();
                return Serialization.XmlDeserialize<List<CommandProperties>>(settingsList.GetValue("Commands"));
            }
            set
            {
                settingsList.SetValue("Commands", Serialization.XmlSerialize<List<CommandProperties>>(value));
                SaveSettings();
            }
        }
    }
}
