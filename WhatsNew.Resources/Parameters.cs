using System.Configuration;

namespace WhatsNew.Resources
{
    /// <summary>
    /// The addresses of the "what's new" pages (the general one and the Canadian one), read from the host
    /// program's settings (appSettings WhatsNewUrl, WhatsNewCanadaUrl).
    /// </summary>
    public static class Parameters
    {
        public static string WHATSNEW_URL => ConfigurationManager.AppSettings["WhatsNewUrl"] ?? string.Empty;

        public static string WHATSNEW_CANADA_URL => ConfigurationManager.AppSettings["WhatsNewCanadaUrl"] ?? string.Empty;
    }
}
