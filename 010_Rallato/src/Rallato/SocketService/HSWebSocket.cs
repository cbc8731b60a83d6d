/*
 * Wraps WebSocketConnector as the service's web socket. Login closes any previous connection and
 * connects with the given credentials and URLs. Each STOMP frame the connector hands back becomes
 * either a message event carrying a token source or a connection status event. The constructor
 * checks the signature of the connector's assembly, and TLS 1.2 is added to the process-wide
 * protocols once.
 */
using System;
using System.Net;
using CertValidator;
using Rallato.Common.Helpers;
using Brivino.Logging;
using PritaRex.WebSocketClient;

namespace Rallato.SocketService;

public class HSWebSocket : PritaRex.WebSocketClient.IDataServicesMessageHandler, IWebSocket
{
    /// <summary>
    /// Reports false while no connector exists, which is the case before Login and after Close.
    /// </summary>
    public bool Connected => webSocket?.Connected ?? false;
    
    private readonly ILog log = Logging.MakeLogger<HSWebSocket>();    
    private WebSocketConnector? webSocket;
    /// <summary>
    /// Static, so TLS setup happens once per process across all instances.
    /// </summary>
    private static bool tlsIsInitialized = false;

    public event EventHandler<MessageReceivedEventArgs>? OnMessageReceived;
    public event EventHandler<ConnectionMessageEventArgs>? OnConnectionMessageReceived;

    public HSWebSocket()
    {
        // Construction fails unless the connector's assembly file passes the signature check.
        if (!CertificateChecker.EnsureFileIsProperlySigned(typeof(WebSocketConnector).Assembly.Location, false))
        {
            throw new InvalidOperationException("SocketAPI not signed correctly");
        }
    }
    
    public void HandleClose(StompMessage closeMessage)
    {
        var msg = JsonHelper.ToJson(closeMessage);
        log?.Info(msg);
    }

    public void HandleError(StompMessage error)
    {
        var msg = JsonHelper.ToJson(error);
        log?.Error(msg);
    }

    public void HandleOpen(StompMessage openMessage)
    {
        var msg = JsonHelper.ToJson(openMessage);
        log?.Info(msg);
    }

    /// <summary>
    /// Attempt to login and open web socket connection with password
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="password"></param>
    /// <param name="apiKey"></param>
    /// <param name="apigeeUrl"></param>
    /// <param name="socketUrl"></param>
    /// <returns>the connect result or an error message</returns>
    public string Login(string userId, string password, string apiKey, string apigeeUrl, string socketUrl)
    {
        try
        {
            // TLS is set up and any earlier connector is closed before a new one is made, so each
            // instance holds at most one connector.
            SetupTls();
            CloseSocketBeforeLogin();

            var uci = new UserConnectionInfo(userId, password, apiKey, apigeeUrl, socketUrl);
            webSocket = new WebSocketConnector(uci, this);
            var connectMessageTask = webSocket.ConnectAsync();
            // Blocks until the connect finishes. Unless the result is connected, it is fed through
            // ReceiveMessage; it is also returned to the caller.
            SendWebSocketConnectMessage(connectMessageTask.Result);
            return connectMessageTask.Result;
        } catch (Exception ex)
        {
            log?.Error("Unhandled Exception encountered issuing login: " + ex.Message +
                       ExceptionHelper.GetInnerExceptionMessage(ex));
            // The exception is not rethrown; the caller gets this text in place of a connect
            // result.
            return "Unhandled Exception: " + ex.Message;
        }
    }

    private void CloseSocketBeforeLogin()
    {
        Close();
    }

    /// <summary>
    /// Closes the connection associated with this <see cref="HSWebSocket"/>.
    /// </summary>
    public void Close()
    {
        try
        {
            webSocket?.Close();
            // Cleared so that Connected reports false and a later Login builds a new connector.
            webSocket = null;
            log?.Info("HSWebSocket closed");
        }
        catch (Exception e)
        {
            log?.Info("Closing the connection: ", e);
        }
    }

    public void ReceiveMessage(StompMessage stompMessage)
    {
        try
        {
            // Commands are matched in lower case, so CONNECTED and connected are treated the same.
            switch (stompMessage.Command.ToLower())
            {
                case "message":
                    SendMessage(stompMessage.Body);
                    break;

                case "connected":
                    SendConnectionMessage(ConnectionMessageTypes.Connected, string.Empty);
                    break;
                case "invalid credentials":
                    SendConnectionMessage(ConnectionMessageTypes.InvalidCredentials, string.Empty);
                    break;
                case "error":
                    SendErrorConnectionMessage(stompMessage.Body);
                    break;
                // An empty command is treated as a heartbeat.
                case "":
                    SendHeartbeat(stompMessage);
                    break;
                default:
                    // Any other command becomes a GeneralError that carries the body.
                    SendConnectionMessage(ConnectionMessageTypes.GeneralError, stompMessage.Body);
                    break;
            }
        }
        catch (Exception ex)
        {
            log?.Error($"Unable to handle error message: [{stompMessage}] ", ex);
        }
    }
    
    private void SendWebSocketConnectMessage(string loginMessage)
    {
        // A connected result is skipped here, so the login result itself never raises a Connected
        // event.
        if (IgnoreWebSocketMessage(loginMessage))
        {
            return;
        }

        // The result string is used as the command with an empty body. For example, invalid
        // credentials raises InvalidCredentials, and unknown text raises GeneralError with empty
        // text.
        var stompMessage = new StompMessage(loginMessage, string.Empty);
        ReceiveMessage(stompMessage);
    }

    private bool IgnoreWebSocketMessage(string loginMessage)
    {
        return "connected".Equals(loginMessage, StringComparison.InvariantCultureIgnoreCase);
    }

    private void SendHeartbeat(StompMessage stompMessage)
    {
        // A heartbeat with an empty body is ignored; only a non-empty body is logged.
        if (string.IsNullOrEmpty(stompMessage.Body))
        {
            return;
        }
        log?.Error($"Stomp command is empty. Expecting to be heartbeat but Stomp body contains data: [{stompMessage.Body}]");
    }
    
    private void SendErrorConnectionMessage(string stompMessage)
    {
        log?.Error($"Received an error [{stompMessage}]");

        var webErrorResponse = JsonHelper.FromString<ErrorResponseWrapper>(stompMessage);
        // The body is split into one event per error only when the status is 1008 and there is at
        // least one error. An error with code 4001 raises MultipleConnections; any other code
        // raises GeneralError with its description.
        if (webErrorResponse is { statusCode: 1008, errors.Count: > 0 })
        {
            foreach (var error in webErrorResponse.errors!)
            {
                SendConnectionMessage(
                    "4001".Equals(error.code, StringComparison.InvariantCultureIgnoreCase) 
                        ? ConnectionMessageTypes.MultipleConnections 
                        : ConnectionMessageTypes.GeneralError, error.description);
            }
        }
        else
        {
            // In every other case, the raw body goes out as a single GeneralError.
            SendConnectionMessage(ConnectionMessageTypes.GeneralError, stompMessage);
        }
    }

    private void SendConnectionMessage(ConnectionMessageTypes messageType, string message)
    {
        OnConnectionMessageReceived?.Invoke(this, new ConnectionMessageEventArgs(new ConnectionMessage(messageType, message)));
    }

    private void SendMessage(string messageBody)
    {
        log?.Info("MESSAGE received");
        // Handlers get a token source so they can fetch a token on demand; webSocket must still
        // be set when a message arrives.
        OnMessageReceived?.Invoke(this, new MessageReceivedEventArgs(messageBody, RequestAccessTokenAsync));
    }

    // The handlers send what the source gives as the bearer value (108's AddJwt), while
    // RequestJwtAsync answers the whole token response: the access token is taken from it.
    private async System.Threading.Tasks.Task<string> RequestAccessTokenAsync()
    {
        var response = await webSocket!.RequestJwtAsync();
        // A response that does not contain the text access_token yields an empty string.
        return response.Contains("access_token") ? (string)Newtonsoft.Json.Linq.JObject.Parse(response)["access_token"]! : string.Empty;
    }
    
    public void SetupTls()
    {
        try
        {
            if (tlsIsInitialized)
            {
                return;
            }
            // The flag is set before the protocol change, so even if that change throws, later
            // calls return early and do not try again.
            tlsIsInitialized = true;
            // OR-ing adds TLS 1.2 while keeping the protocols that are already enabled.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            log?.Info("Successfully included TLS 1.2 in service point manager");
        }
        catch (Exception ex)
        {
            log?.Warn($"Unable to include TLS 1.2 in service point manager security, failed with exception: {ex}");
        }
    }
}
