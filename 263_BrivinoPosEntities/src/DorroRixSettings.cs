namespace Brivino.Pos.Entities
{
    /// <summary>
    /// DorroRix Settings.
    /// </summary>
    public class DorroRixSettings
    {
        /// <summary>
        /// Gets or sets the Terminal Settings.
        /// </summary>
        /// <value>The Terminal Settings.</value>
        public TerminalSettings TerminalSettings
        {
            // Not set by any constructor here, so it is null until assigned.
            get; set;
        }



        /// <summary>
        /// Gets or sets the Global Settings.
        /// </summary>
        /// <value>The Global Settings.</value>
        public GlobalSettings GlobalSettings
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the MerchantHost Settings.
        /// </summary>
        /// <value>The MerchantHost Settings.</value>
        public IMerchantHostSettings MerchantHostSettings
        {
            get; set;
        }
    }
}
