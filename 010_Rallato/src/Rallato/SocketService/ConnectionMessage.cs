/*
 * Pairs a connection status kind with its text, the payload that the socket classes raise to
 * report how a connection attempt went.
 */
namespace Rallato.SocketService;

public class ConnectionMessage
{
    public ConnectionMessageTypes ConnectionMessageTypes { get; set; }
    public string Message { get; set; }

    public ConnectionMessage(ConnectionMessageTypes connectionMessageType, string message)
    {
        ConnectionMessageTypes = connectionMessageType;
        Message = message;
    }
}
