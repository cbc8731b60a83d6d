using Rallato.OptionProvider.Services;

namespace Rallato.Common
{
    /// <summary>
    /// The suite's ready-made option stores.
    /// </summary>
    public static class OptionsProvider
    {
        static readonly IOptionsProviderService registry = new RegOptionsProviderService();

        /// <summary>
        /// Options kept in the registry (per machine where the key says so).
        /// </summary>
        public static IOptionsProviderService Registry
        {
            get { return registry; }
        }
    }
}
