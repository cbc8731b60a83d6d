namespace Rallato.SocketService;

public partial class DataServicesConnectionDao
{
    /// <summary>
    /// Start of the admin.options keys (section "DataServices") that hold the token and socket URLs:
    /// "UrlToken" and "UrlSocket".
    /// </summary>
    private const string OptionKeyPreface = "Url";
}
