/*
 * Event arguments that carry one ConnectionMessage to subscribers of connection status events.
 */
using System;

namespace Rallato.SocketService;

public class ConnectionMessageEventArgs : EventArgs
{
    public ConnectionMessage ConnectionData { get; }

    public ConnectionMessageEventArgs(ConnectionMessage connectionData)
    {
        ConnectionData = connectionData;
    }
}
