namespace BRIVINO.eServices.DigitalHighway.Settings
{
    public class SettingsNode
    {
        #region Fields

        private string key;
        private string value;

        #endregion Fields

        #region Properties

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>Default constructor</summary>
        public SettingsNode()
        {
            key = string.Empty;
            value = string.Empty;
        }

        /// <summary>Convenience constructor for fully initialized instances</summary>
        /// <param name="key">Key for the stored data.  Node key may be hierarchical
        ///                   and use "." to denote nested nodes ("Broker.Name)</param>
        /// <param name="value">Value to be associated with that key</param>
        public SettingsNode(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        #endregion Constructors
    }
}
