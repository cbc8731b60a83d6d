using System.Configuration;

namespace Brivino.TriPos.Api.Express
{
    /// <summary>
    /// Element Express endpoints: transactions, and services (payment account tokens). App
    /// settings ExpressTransactionHost and ExpressHost point them elsewhere (e.g. at this machine).
    /// </summary>
    public static class ExpressSettingsService
    {
        public static string GetTransactionHost()
        {
            return ConfigurationManager.AppSettings["ExpressTransactionHost"] ?? "https://transaction.elementexpress.com/";
        }

        public static string GetHost()
        {
            return ConfigurationManager.AppSettings["ExpressHost"] ?? "https://services.elementexpress.com/";
        }
    }
}
