// Stand-in for websocket-sharp's WebSocket client (not the real library): connect with custom request
// headers, text and binary sends, close, and the open/message/close/error events, over the framework's
// ClientWebSocket. Events are raised on a receive thread, as websocket-sharp does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;

namespace WebSocketSharp
{
    public enum WebSocketState : ushort
    {
        Connecting = 0,
        Open = 1,
        Closing = 2,
        Closed = 3
    }

    public class ClientSslConfiguration
    {
        /// <summary>Kept for the caller; the TLS handshake of a wss URL follows the process's settings.</summary>
        public SslProtocols EnabledSslProtocols { get; set; } = SslProtocols.Tls12;
    }

    public class WebSocket : IDisposable
    {
        private readonly Uri uri;
        private readonly object sendLock = new object();
        private ClientWebSocket client;
        private volatile WebSocketState readyState = WebSocketState.Connecting;
        private bool closeRaised;

        public event EventHandler OnOpen;
        public event EventHandler<MessageEventArgs> OnMessage;
        public event EventHandler<CloseEventArgs> OnClose;
        public event EventHandler<ErrorEventArgs> OnError;

        public WebSocket(string url, params string[] protocols)
        {
            uri = new Uri(url);
        }

        public IEnumerable<KeyValuePair<string, string>> CustomHeaders { get; set; }

        public ClientSslConfiguration SslConfiguration { get; } = new ClientSslConfiguration();

        public WebSocketState ReadyState => readyState;

        /// <summary>Blocks until the handshake is done; a failed handshake raises OnError and leaves the state Closed.</summary>
        public void Connect()
        {
            if (readyState == WebSocketState.Open)
            {
                return;
            }
            client = new ClientWebSocket();
            closeRaised = false;
            try
            {
                foreach (var header in CustomHeaders ?? new KeyValuePair<string, string>[0])
                {
                    client.Options.SetRequestHeader(header.Key, header.Value);
                }
                client.ConnectAsync(uri, CancellationToken.None).Wait();
            }
            catch (Exception ex)
            {
                readyState = WebSocketState.Closed;
                RaiseError("An error has occurred during the handshake.", ex);
                return;
            }
            readyState = WebSocketState.Open;
            OnOpen?.Invoke(this, EventArgs.Empty);
            new Thread(ReceiveLoop) { IsBackground = true, Name = "websocket receive" }.Start();
        }

        public void Send(string data) => Send(Encoding.UTF8.GetBytes(data), WebSocketMessageType.Text);

        public void Send(byte[] data) => Send(data, WebSocketMessageType.Binary);

        private void Send(byte[] data, WebSocketMessageType type)
        {
            if (readyState != WebSocketState.Open)
            {
                RaiseError("The current state of the connection is not Open.", null);
                return;
            }
            try
            {
                lock (sendLock)
                {
                    client.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None).Wait();
                }
            }
            catch (Exception ex)
            {
                RaiseError("An error has occurred while sending data.", ex);
            }
        }

        public void Close()
        {
            if (readyState != WebSocketState.Open)
            {
                return;
            }
            readyState = WebSocketState.Closing;
            try
            {
                lock (sendLock)
                {
                    client.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).Wait(5000);
                }
            }
            catch (Exception ex)
            {
                RaiseError("An error has occurred while closing.", ex);
            }
            RaiseClose(1000, string.Empty);
        }

        private void ReceiveLoop()
        {
            var buffer = new byte[8192];
            try
            {
                while (readyState == WebSocketState.Open || readyState == WebSocketState.Closing)
                {
                    using (var message = new MemoryStream())
                    {
                        WebSocketReceiveResult result;
                        do
                        {
                            result = client.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).Result;
                            message.Write(buffer, 0, result.Count);
                        }
                        while (!result.EndOfMessage);

                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            RaiseClose((ushort)(result.CloseStatus ?? WebSocketCloseStatus.Empty), result.CloseStatusDescription ?? string.Empty);
                            return;
                        }
                        OnMessage?.Invoke(this, new MessageEventArgs(message.ToArray(), result.MessageType == WebSocketMessageType.Binary));
                    }
                }
            }
            catch (Exception ex)
            {
                if (readyState == WebSocketState.Open)
                {
                    RaiseError("An exception has occurred while receiving.", ex);
                }
                RaiseClose(1006, string.Empty);
            }
        }

        private void RaiseClose(ushort code, string reason)
        {
            lock (this)
            {
                readyState = WebSocketState.Closed;
                if (closeRaised)
                {
                    return;
                }
                closeRaised = true;
            }
            OnClose?.Invoke(this, new CloseEventArgs(code, reason));
        }

        private void RaiseError(string message, Exception exception)
        {
            OnError?.Invoke(this, new ErrorEventArgs(message, exception));
        }

        void IDisposable.Dispose()
        {
            Close();
            client?.Dispose();
        }
    }

    public class MessageEventArgs : EventArgs
    {
        private readonly byte[] rawData;

        internal MessageEventArgs(byte[] rawData, bool isBinary)
        {
            this.rawData = rawData;
            IsBinary = isBinary;
        }

        public bool IsBinary { get; }

        public bool IsText => !IsBinary;

        public byte[] RawData => rawData;

        public string Data => Encoding.UTF8.GetString(rawData);
    }

    public class CloseEventArgs : EventArgs
    {
        internal CloseEventArgs(ushort code, string reason)
        {
            Code = code;
            Reason = reason;
        }

        public ushort Code { get; }

        public string Reason { get; }

        public bool WasClean => Code == 1000;
    }

    public class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; }

        public Exception Exception { get; }
    }
}
