/*
 * Form identifiers, message categories, and an interface that exposes a form's identifier.
 */
namespace OnReboot.Core.Proxy
{

    public enum EFormIDs
    {
        OnReboot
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
