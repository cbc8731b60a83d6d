using System;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class AgentSettings : SettingsBase
    {

        /// <summary>
        /// Gets or sets the acceptable duration (cutoff, in milliseconds)
        /// </summary>
        public string AcceptableDuration
        {
            get
            {
                string defaultValue = "10000";
                LoadSettings();
                string value = settingsList.GetValue("AcceptableDuration");
                if (string.IsNullOrEmpty(value))
                {
                    this.AcceptableDuration = defaultValue;
                    return defaultValue;
                }
                else return value;
            }
            set
            {
                try
                {
                    Convert.ToInt64(value);
                    settingsList.SetValue("AcceptableDuration", value);
                    SaveSettings();
                }
                catch (Exception ex)
                {
                    throw new Exception("Error converting value to specified data type for 'AcceptableDuration': " + value + "[" + ex.Message + "]");
                }
            }
        }

        /// <summary>
        /// Gets or sets the timespan (in days) which is relevant for determining a current minimum performance indicator score
        /// </summary>
        public string RelevantTimeSpan
        {
            get
            {
                string defaultValue = "30";
                LoadSettings();
                string value = settingsList.GetValue("RelevantTimeSpan");
                if (string.IsNullOrEmpty(value))
                {
                    this.RelevantTimeSpan = defaultValue;
                    return defaultValue;
                }
                else return value;
            }
            set
            {
                try
                {
                    Convert.ToInt32(value);
                    settingsList.SetValue("RelevantTimeSpan", value);
                    SaveSettings();
                }
                catch (Exception ex)
                {
                    throw new Exception("Error converting value to specified data type for 'RelevantTimeSpan': " + value + "[" + ex.Message + "]");
                }
            }
        }

        /// <summary>
        /// Gets or sets the acceptable frequency per minute for commands
        /// </summary>
        public string AcceptableFrequency
        {
            get
            {
                string defaultValue = "2";
                LoadSettings();
                string value = settingsList.GetValue("AcceptableFrequency");
                if (string.IsNullOrEmpty(value))
                {
                    this.AcceptableFrequency = defaultValue;
                    return defaultValue;
                }
                else return value;
            }
            set
            {
                try
                {
                    Convert.ToDouble(value);
                    settingsList.SetValue("AcceptableFrequency", value);
                    SaveSettings();
                }
                catch (Exception ex)
                {
                    throw new Exception("Error converting value to specified data type for 'AcceptableFrequency': " + value + "[" + ex.Message + "]");
                }
            }
        }

        /// <summary>
        /// Gets or sets the weighted sum scaling factor
        /// </summary>
        public string WeightScaling
        {
            get
            {
                string defaultValue = "6";
                LoadSettings();
                string value = settingsList.GetValue("WeightScaling");
                if (string.IsNullOrEmpty(value))
                {
                    this.WeightScaling = defaultValue;
                    return defaultValue;
                }
                else return value;
            }
            set
            {
                try
                {
                    Convert.ToDouble(value);
                    settingsList.SetValue("WeightScaling", value);
                    SaveSettings();
                }
                catch (Exception ex)
                {
                    throw new Exception("Error converting value to specified data type for 'WeightScaling': " + value + "[" + ex.Message + "]");
                }
            }
        }

        /// <summary>
        /// Gets or sets the command weight, which determines how relevant a command's metrics are in determining the minimum performance score
        /// A value of 1.0 for this parameter means that ONLY weight that counts is the calculated weight of a command.
        /// In effect, in our MPKP0 formula, this parameter effects the alpha value
        /// </summary>
        public string CommandWeight
        {
            get
            {
                string defaultValue = "0.5";
                LoadSettings();
                string value = settingsList.GetValue("CommandWeight");
                if (string.IsNullOrEmpty(value))
                {
                    this.CommandWeight = defaultValue;
                    return defaultValue;
                }
                else return value;
            }
            set
            {
                try
                {
                    Convert.ToDouble(value);
                    settingsList.SetValue("CommandWeight", value);
                    SaveSettings();
                }
                catch (Exception ex)
                {
                    throw new Exception("Error converting value to specified data type for 'CommandWeight': " + value + "[" + ex.Message + "]");
                }
            }
        }

        public AgentSettings(string filePath, StorageType storageType)
            : base(filePath, storageType)
        { }
        /// <summary>
        /// Gets this object in the form of an XML string
        /// </summary>
        /// <returns>This object in the form of an XML string</returns>
        public string SerializeToXML()
        {
            LoadSettings();
            return settingsList.SerializeToXML();
        }

        /// <summary>
        /// Deserializes a serialized XML object, back into this object
        /// </summary>
        /// <param name="serializedXML">Serialized XML object</param>
        public void DeserializeFromXML(string serializedXML)
        {
            settingsList.DeserializeFromXML(serializedXML);
            SaveSettings();
        }

        /// <summary>
        /// Determines if two objects are equal
        /// </summary>
        /// <param name="obj">Right hand operand for the comparison</param>
        /// <returns>True if equal, false if not</returns>
        public override bool Equals(object obj)
        {
            bool result = false;

            if (obj is AgentSettings)
            {
                AgentSettings agentSettings = obj as AgentSettings;
                result = true;
                if (agentSettings.AcceptableDuration != this.AcceptableDuration) result = false;
                if (agentSettings.AcceptableFrequency != this.AcceptableFrequency) result = false;
                if (agentSettings.CommandWeight != this.CommandWeight) result = false;
                if (agentSettings.RelevantTimeSpan != this.RelevantTimeSpan) result = false;
                if (agentSettings.WeightScaling != this.WeightScaling) result = false;
            }

            return result;
        }
    }
}
