namespace Brivino.Pos.Entities
{
    /// <summary>
    /// PowerPayLe POS settings.
    /// </summary>
    public class PowerPayLeSettings
    {
        /// <summary>
        /// Gets or sets the Store Id.
        /// </summary>
        public string StoreId
        {
            // StoreId and ApiToken are credentials for PowerPayLe; none of these properties has a
            // default value.
            get; set;
        }

        /// <summary>
        /// Gets or sets the Api token.
        /// </summary>
        public string ApiToken
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the Custom Receipt Footer.
        /// </summary>
        public string CustomFooter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the Custom Receipt Footer.
        /// </summary>
        public bool PrintCustomReceiptFooter
        {
            get;
            set;
        }
    }
}
