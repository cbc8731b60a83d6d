/*
 * Classifies messages as error, plain message or notification.
 */
namespace Rallato.Updater.Core.Proxy
{
    public enum EMessageTypes
    {
        Error,
        Message,
        Notification
    }
}
