/*
 * Defines form identifiers and message kinds, plus an interface exposing a form's identifier.
 */
namespace Updater_OnWorkComplete.Core.Proxy
{
    public enum EFormIDs
    {
        OnComplete = 0
    }
    public enum EMessageTypes
    {
        Error,
        Message,
        Debug
    }

    public interface IHasProxyForm
    {
        EFormIDs FormID { get; }
    }
}
