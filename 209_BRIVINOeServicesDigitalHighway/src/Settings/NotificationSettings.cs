using System;
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Settings.Model;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
    /// <summary>
    /// Which notifications the broker shows, stored in NotificationSettings.xml.
    /// </summary>
    public class NotificationSettings : SettingsBase
    {
        public NotificationSettings(string filePath)
            : base(filePath, StorageType.Standard)
        {
        }

        public string NotificationDisplaySettings
        {
            get
            {
                LoadSettings();
                return settingsList.GetValue("NotificationDisplaySettings");
            }
            set
            {
                settingsList.SetValue("NotificationDisplaySettings", value);
            }
        }

        /// <summary>
        /// An empty list when nothing is stored or the stored value does not read.
        /// </summary>
        public List<NotificationSetting> PluggableNotificationsSettings
        {
            get
            {
                LoadSettings();
                string value = settingsList.GetValue("PluggableNotificationsSettings");
                try
                {
                    if (!string.IsNullOrEmpty(value))
                        return Utilities.Serialization.XmlDeserialize<List<NotificationSetting>>(value);
                }
                catch (Exception)
                {
                }
                return new List<NotificationSetting>();
            }
            set
            {
                settingsList.SetValue("PluggableNotificationsSettings", Utilities.Serialization.XmlSerialize<List<NotificationSetting>>(value));
            }
        }
    }
}
