using System.Collections.Generic;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Utilities;


namespace BRIVINO.eServices.DigitalHighway.Settings
{
    /// <summary>
    /// Persists the list of queued re-route commands as a serialized string list.
    /// </summary>
    public class ReRouteQueueSettings : SettingsBase
    {
        public ReRouteQueueSettings()
            : this("ReRouteQueueSettings.xml")
        { }

        /// <summary>
        /// A missing file is created holding an empty list so the getter has something to load.
        /// </summary>
        public ReRouteQueueSettings(string filePath)
            : base(filePath, StorageType.Standard)
        {
            if (File.Exists(filePath) == false)
            {
                this.Commands = new List<string>();
                SaveSettings();
            }
        }

        /// <summary>
        /// For use with the UI calling this method to retrieve the command list
        /// </summary>
        public List<string> Commands
        {
            get
            {
                LoadSettings(); //in the event that the file was written to by something else
                string xmlList = settingsList.GetValue("Commands");
                List<string> value = null;
                if (string.IsNullOrEmpty(xmlList) == false)
                    value = Serialization.XmlDeserialize<List<string>>(xmlList);
                // Never returns null; an empty or unreadable stored value gives a new empty list.
                if (value == null)
                    return new List<string>();
                else
                    return value;
            }
            // Each assignment saves at once; changes made to a list returned by the getter are not
            // stored until it is assigned back.
            set
            {
                settingsList.SetValue("Commands", Serialization.XmlSerialize<List<string>>(value));
                SaveSettings();
            }
        }

    }
}
