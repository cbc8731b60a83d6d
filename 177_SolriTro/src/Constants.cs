namespace SolriTro
{
    /// <summary>
    /// Class containing constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The name of the product. Used for retrieving registry values.
        /// </summary>
        public const string PRODUCT_NAME = "SolriTro";

        /// <summary>
        /// Registry key for reading and writing general settings.
        /// </summary>
        public const string GENERAL_REG_SECTION = "General";

        /// <summary>
        /// Registry key for storing any applications which are meant to launch on startup.
        /// </summary>
        public const string AUTORUN_REG_SECTION = "Autorun";

        /// <summary>
        /// Registry key for storing whether or not user has been prompted on startup about certain applications.
        /// </summary>
        public const string PROMPTED_FOR_STARTUP_REG_VALUE_NAME = "PromptedForStartup";

        /// <summary>
        /// Registry key for storing whether or not user has been prompted on startup about certain applications.
        /// </summary>
        public const string PROMPTED_FOR_STARTUP_SETTINGS_REG_VALUE_NAME = "PromptedForStartupSettings";
    }
}
