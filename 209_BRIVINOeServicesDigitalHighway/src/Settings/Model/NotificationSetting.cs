namespace BRIVINO.eServices.DigitalHighway.Settings.Model
{
    /// <summary>
    /// Helper object used to model notification settings held in the SettingsNode class
    /// </summary>
    public class NotificationSetting
    {
        /// <summary>
        /// A key paired with an on/off flag; the flag is false until set.
        /// </summary>
        private string notificationKey;
        private bool notificationValue;

        /// <summary>
        /// The key to the settings
        /// </summary>
        public string NotificationKey
        {
            get { return this.notificationKey; }
            set { this.notificationKey = value; }
        }

        /// <summary>
        /// The holds value for the setting
        /// </summary>
        public bool NotificationValue
        {
            get { return this.notificationValue; }
            set { this.notificationValue = value; }
        }
    }
}
