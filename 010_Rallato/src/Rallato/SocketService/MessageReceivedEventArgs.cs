/*
 * Carries a received message body and an optional token source to handlers; Handled starts false
 * and is set by the dispatcher.
 */
using System;
using System.Threading.Tasks;

namespace Rallato.SocketService;

public class MessageReceivedEventArgs : EventArgs
{
    public string MessageBody { get; }
    public Func<Task<string>>? GetToken { get; }

    public bool Handled { get; set; }

    public MessageReceivedEventArgs(string body, Func<Task<string>>? getJwtDelegate)
    {
        GetToken = getJwtDelegate;
        MessageBody = body;
        Handled = false;
    }
}
