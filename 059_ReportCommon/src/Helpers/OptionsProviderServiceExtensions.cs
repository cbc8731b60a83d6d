using Rallato.Common;

namespace Report.Common.Helpers
{
    /// <summary>
    /// The one-argument option read that the Practice Goals Analysis (046) calls: the option's text value,
    /// empty where the option is not set.
    /// </summary>
    public static class OptionsProviderServiceExtensions
    {
        public static string GetOptionValue(this IOptionsProviderService service, OptionKey optionKey)
        {
            return service.GetOptionValue(optionKey, string.Empty);
        }
    }
}
