/*
 * Declares a startable and stoppable source of MessageReceived events, whose Start returns a
 * string.
 */
using System;

namespace Rallato.SocketService
{
    public interface ISocketManager
    {
        event EventHandler<MessageReceivedEventArgs> MessageReceived;
        string Start();
        void Stop();
    }
}
