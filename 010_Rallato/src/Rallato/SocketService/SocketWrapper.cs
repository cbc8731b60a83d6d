/*
 * Puts a lazily created web socket behind ISocketWrapper and forwards its message and connection
 * events as its own. The first Login creates the socket through the Socket property and subscribes
 * to its events. Close sets the property to null, which closes the socket and unsubscribes, so the
 * next Login builds a new one.
 */
using System;
using Brivino.Logging;
using Rallato.Shared.Nondb;
using Rallato.SocketService.SocketImpl;
using PritaRex.WebSocketClient;
namespace Rallato.SocketService;

public class SocketWrapper : ISocketWrapper
{
    private static readonly ILog log = Logging.MakeLogger<SocketWrapper>();
    private IWebSocket? socket;

    public event EventHandler<MessageReceivedEventArgs>? OnMessageReceived;
    public event EventHandler<ConnectionMessageEventArgs>? OnConnectionMessageReceived;
    
    /// <summary>
    /// Reads the field directly, so checking the connection does not create a socket.
    /// </summary>
    public bool IsConnected => socket?.Connected ?? false;

    public string Login(string userName, string password, string apiToken, string apigeeUrl, string socketUrl)
    {
        log?.Info("Issuing Login to Socket API");
        
        return Socket.Login(userName, password, apiToken, apigeeUrl, socketUrl);
    }

    public void Close()
    {
        if (socket is null)
        {
            // The null setter closes the current socket, so it must exist; when there is none,
            // there is nothing to do.
            return;
        }
        Socket = null;
    }
    
    private IWebSocket? Socket
    {
        get
        {
            if (socket is not null)
            {
                return socket;
            }
            
            socket = GetWebSocket();
            log?.Info("Socket Wrapper: Instance Created");
            socket.OnMessageReceived += MessageReceivedHandler;
            log?.Info("Socket Wrapper: Subscribing to notification events");
            socket.OnConnectionMessageReceived += Socket_OnConnectionMessageReceived;
            log?.Info("Socket Wrapper: Subscribing to error notification events");
            return socket;
        }
        set
        {
            if (value == null)
            {
                log.Info("Issuing Close to Socket API");                
                socket!.Close();
                socket.OnMessageReceived -= MessageReceivedHandler;
                socket.OnConnectionMessageReceived -= Socket_OnConnectionMessageReceived;
            }

            socket = value;
        }
    }

    protected virtual IWebSocket GetWebSocket()
    {
        // A non-zero DebugSockets setting under General selects the test client instead of
        // HSWebSocket.
        if (RegFuncs.GetAppSettingsInt("General", "DebugSockets", 0u) != 0u)
        {
            return new TestSocketClient();
        }

        return new HSWebSocket();
    }

    private void MessageReceivedHandler(object? sender, MessageReceivedEventArgs args)
    {
        // Re-raised with this wrapper as the sender.
        OnMessageReceived?.Invoke(this, args);
    }

    private void Socket_OnConnectionMessageReceived(object? sender, ConnectionMessageEventArgs args)
    {
        OnConnectionMessageReceived?.Invoke(this, args);
    }
}
