/*
 * Declares connection and update-progress states as enums with zero-based values; default(T) is
 * Online and Ready.
 */
namespace UpdateManager.Core.Utils
{
    public enum ConnectionStatus
    {
        Online,
        Offline,
        Connecting,
        RemoteServiceNotRunning
    }

    public enum EUpdateProgressStatus
    {
        Ready,
        Postpone,
        AskingUser,
        Off,
        Busy,
        Refusing
    }
}
