using Rallato.OptionProvider.Services;

namespace Rallato.Common
{
    /// <summary>
    /// The suite's ready-made option stores.
    /// </summary>
    public static class OptionsProvider
    {
        static readonly IOptionsProviderService registry = new RegOptionsProviderService();
        static IOptionsProviderService database;
        static readonly IOptionsProviderService inf = new INFOptionsProviderService();

        /// <summary>
        /// Options kept in the practice database (admin.options); its connection is made at first use.
        /// </summary>
        public static IOptionsProviderService Default
        {
            get { return database ?? (database = new DBOptionsProviderService()); }
        }

        /// <summary>
        /// Options kept in the INF files.
        /// </summary>
        public static IOptionsProviderService INF
        {
            get { return inf; }
        }

        /// <summary>
        /// Options kept in the registry (per machine where the key says so).
        /// </summary>
        public static IOptionsProviderService Registry
        {
            get { return registry; }
        }
    }
}
