/*
 * Web service outcomes; StartingValue is first and so the default.
 */
namespace Rallato.Updater.Enums
{
    public enum WebServiceStatus
    {
        StartingValue,
        InvalidUser,
        NoWebServiceAccess,
        NoUpdates,
        Unknown,
        PostFilterUpdatesAreAvailable
    }
}
