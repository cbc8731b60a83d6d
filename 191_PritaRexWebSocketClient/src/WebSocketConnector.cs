/*
 * Runs one STOMP session over a websocket. ConnectAsync first gets a token and adds it as a bearer
 * Authorization header, opens the socket with TLS 1.2, then sends CONNECT and SUBSCRIBE frames.
 * Socket events are deserialized into StompMessage objects and passed first to the optional
 * IDataServicesMessageHandler, then to the matching public event. A CONNECTED reply sets the
 * heart-beat timing. A timer sends newline frames to the server, and the time the server was last
 * heard from drives Connected. Close sends DISCONNECT and detaches the timer.
 */
using System;
using System.Collections;
using System.Text;
using System.Timers;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Authentication;
using Newtonsoft.Json;
using WebSocketSharp;

namespace PritaRex.WebSocketClient
{
    public class WebSocketConnector
    {
        #region Fields

        private readonly WebSocket webSocket;
        private readonly IApigeeRequestHandler requestHandler;
        private readonly IDataServicesMessageHandler messageHandler;
        private readonly StompMessageSerializer serializer = new StompMessageSerializer();
        /// <summary>
        /// Destination named in the single SUBSCRIBE frame sent after connecting.
        /// </summary>
        private const string QueueName = "/queue/pm-delivery";
        /// <summary>
        /// Silence limit, in seconds, used by Connected. It is 60 until a CONNECTED frame replaces
        /// it, and zero turns the check off.
        /// </summary>
        private int serverHeartbeatInterval = 60;
        /// <summary>
        /// Time of the open event or of the last blank (heart-beat) frame from the server.
        /// </summary>
        private DateTime serverHeartbeat;
        private readonly Timer clientHeartbeatTimer;
        /// <summary>
        /// Records whether HeartbeatTimer_Elapsed is attached, so repeated CONNECTED frames don't
        /// attach it twice and removal only detaches it once.
        /// </summary>
        private bool isHeartbeatTimerSubscribed;
        #endregion

        #region Properties

        public event EventHandler<StompMessage> OnMessage;
        public event EventHandler<StompMessage> OnOpen;
        public event EventHandler<StompMessage> OnClose;
        public event EventHandler<StompMessage> OnError;
        public event EventHandler<ElapsedEventArgs> ClientHeartBeatElapsed;

        public UserConnectionInfo ConnectionInfo { get; }
        /// <summary>
        /// True only when the socket is open and, unless the limit is zero, the server was heard
        /// within the last serverHeartbeatInterval seconds. For example, a limit of 20 with the
        /// last heart-beat 25 seconds ago gives false.
        /// </summary>
        public bool Connected =>
            (serverHeartbeatInterval == 0 ||
             serverHeartbeat >= (DateTime.Now - new TimeSpan(0, 0, serverHeartbeatInterval))) &&
            webSocket.ReadyState == WebSocketState.Open;

        #endregion

        #region Methods

        public WebSocketConnector(UserConnectionInfo userConnectionInfo,
            EventHandler<StompMessage> messageCallback = null,
            EventHandler<StompMessage> openCallback = null,
            EventHandler<StompMessage> closeCallback = null,
            EventHandler<StompMessage> errorCallback = null)
            : this(userConnectionInfo, null, null, messageCallback, openCallback, closeCallback, errorCallback)
        {

        }

        public WebSocketConnector(UserConnectionInfo userConnectionInfo,
            IDataServicesMessageHandler dataServicesMessageHandler)
            : this(userConnectionInfo, null, dataServicesMessageHandler)
        {

        }

        /// <summary>
        /// The socket is created here but not opened, and its events are wired at once. A null
        /// request handler falls back to ApigeeRequestHandler. Null callbacks add nothing to the
        /// events.
        /// </summary>
        internal WebSocketConnector(UserConnectionInfo userConnectionInfo,
            IApigeeRequestHandler request,
            IDataServicesMessageHandler dataServicesMessageHandler = null,
            EventHandler<StompMessage> messageCallback = null,
            EventHandler<StompMessage> openCallback = null,
            EventHandler<StompMessage> closeCallback = null,
            EventHandler<StompMessage> errorCallback = null)
        {
            ConnectionInfo = userConnectionInfo;
            webSocket = new WebSocket(userConnectionInfo.WebSocketConnectionUrl);
            SetupWebSocketEvents();
            requestHandler = request ?? new ApigeeRequestHandler();
            messageHandler = dataServicesMessageHandler;
            OnMessage += messageCallback;
            OnOpen += openCallback;
            OnClose += closeCallback;
            OnError += errorCallback;
            // The timer starts stopped and has no handler. SetupHeartbeatIntervals later sets its
            // interval, starts it and attaches the handler.
            clientHeartbeatTimer = new Timer();
        }

        private void SetupWebSocketEvents()
        {
            webSocket.OnOpen += ForwardOnOpenEvent;
            webSocket.OnMessage += ForwardOnMessageEvent;
            webSocket.OnClose += ForwardOnCloseEvent;
            webSocket.OnError += ForwardOnErrorEvent;
        }

        /// <summary>
        /// While the socket is open, sends a single newline as the client heart-beat. The first
        /// tick after the socket leaves the open state stops the timer instead.
        /// </summary>
        private void HeartbeatTimer_Elapsed(object sender, ElapsedEventArgs args)
        {
            if (webSocket.ReadyState == WebSocketState.Open)
            {
                webSocket.Send(Encoding.ASCII.GetBytes("\n"));
                ClientHeartBeatElapsed?.Invoke(this, args);
            }
            else
            {
                clientHeartbeatTimer.Stop();
            }
        }

        private void ForwardOnOpenEvent(object sender, EventArgs e)
        {
            // The open event carries no frame, so its string form is parsed and becomes the
            // command of the resulting message.
            var openMessage = serializer.Deserialize(e.ToString());
            messageHandler?.HandleOpen(openMessage);
            OnOpen?.Invoke(this, openMessage);
            // Starting the silence clock at open keeps Connected true until the server's first
            // heart-beat is due.
            serverHeartbeat = DateTime.Now;
        }

        private void ForwardOnMessageEvent(object sender, MessageEventArgs e)
        {
            var messageData = serializer.Deserialize(e.Data);

            // A frame whose command and body are both blank counts as a server heart-beat and
            // refreshes the last-heard time. It is still forwarded below like any other frame.
            if (string.IsNullOrWhiteSpace(messageData.Body)
                && string.IsNullOrWhiteSpace(messageData.Command))
            {
                serverHeartbeat = DateTime.Now;
            }

            // Uses Contains rather than equality, so any command that includes CONNECTED triggers
            // heart-beat setup.
            if (messageData.Command.Contains("CONNECTED"))
            {
                SetupHeartbeatIntervals(messageData);
            }

            messageHandler?.ReceiveMessage(messageData);
            OnMessage?.Invoke(this, messageData);
        }

        private void ForwardOnCloseEvent(object sender, CloseEventArgs e)
        {
            // The reason text is parsed for headers. Then the command and body are overwritten
            // with "Close" and the numeric close code.
            var closeMessage = serializer.Deserialize(e.Reason);
            closeMessage.Command = "Close";
            closeMessage.Body = e.Code.ToString();

            messageHandler?.HandleClose(closeMessage);
            OnClose?.Invoke(this, closeMessage);
            // The timer is stopped and its handler detached here, so after a reconnect heart-beats
            // restart only when a new CONNECTED frame arrives.
            clientHeartbeatTimer.Stop();
            RemoveHeartbeatSubscription();
        }

        private void ForwardOnErrorEvent(object sender, ErrorEventArgs e)
        {
            // The error text is parsed and also becomes the body, and the exception is kept so
            // handlers can inspect it.
            var errorMessage = serializer.Deserialize(e.Message);
            errorMessage.Body = e.Message;
            errorMessage.Command = "Error";
            errorMessage.Exception = e.Exception;

            messageHandler?.HandleError(errorMessage);
            OnError?.Invoke(this, errorMessage);
        }

        /// <summary>
        /// The server's heart-beat header is "x,y" in milliseconds; x is doubled to give the
        /// silence limit and y sets how often the client sends. Example: "10000,5000" gives a limit
        /// of 20 seconds and a send every 5000 ms. An x of zero turns the silence check off.
        /// </summary>
        private void SetupHeartbeatIntervals(StompMessage msgFromServer)
        {
            try
            {
                // A missing heart-beat header throws here, before anything changes. A malformed
                // pair can instead fail after the limit has been updated. In both cases the catch
                // below ends setup without reporting anything.
                var headerSplit = msgFromServer.Headers["heart-beat"].Split(',');
                // The limit is later read as seconds in Connected, so the doubled milliseconds are
                // converted to whole seconds, rounded up.
                serverHeartbeatInterval = (int)Math.Ceiling(int.Parse(headerSplit[0]) * 2 / 1000.0);
                var clientHeartbeat = int.Parse(headerSplit[1]);
                // A zero client interval leaves the timer exactly as it was: it is neither started
                // nor subscribed.
                if (clientHeartbeat == 0)
                {
                    return;
                }
                // The interval is in milliseconds, as System.Timers.Timer expects; 5000 gives one
                // newline every five seconds.
                clientHeartbeatTimer.Interval = clientHeartbeat;
                clientHeartbeatTimer.Start();
                if (!isHeartbeatTimerSubscribed)
                {
                    clientHeartbeatTimer.Elapsed += HeartbeatTimer_Elapsed;
                    isHeartbeatTimerSubscribed = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The flag makes repeated calls do nothing after the first one has detached the handler.
        /// </summary>
        private void RemoveHeartbeatSubscription()
        {
            if (isHeartbeatTimerSubscribed)
            {
                clientHeartbeatTimer.Stop();
                clientHeartbeatTimer.Elapsed -= HeartbeatTimer_Elapsed;
                isHeartbeatTimerSubscribed = false;
            }
        }

        private void ConnectViaStomp()
        {
            // Asks for STOMP 1.2 and offers one-millisecond heart-beats both ways, so the
            // intervals in the server's CONNECTED reply set the timing.
            var connectMessage = new StompMessage("CONNECT");
            connectMessage["accept-version"] = "1.2";
            connectMessage["host"] = "";
            connectMessage["heart-beat"] = "1,1";
            webSocket.Send(serializer.Serialize(connectMessage));
        }

        private void SubscribeToQueue()
        {
            var subscribeMessage = new StompMessage("SUBSCRIBE");
            subscribeMessage["destination"] = QueueName;
            webSocket.Send(serializer.Serialize(subscribeMessage));
        }

        /// <summary>
        /// The access token goes into a bearer Authorization header that is sent with the websocket
        /// handshake.
        /// </summary>
        private Dictionary<string, string> GenerateCustomHeaders(Jwt jwt)
        {
            return new Dictionary<string, string>
            {
                {"Authorization", $"Bearer {jwt.access_token}"}
            };
        }

        [SuppressMessage("ReSharper", "StringLiteralTypo",
            Justification = "All authentication steps are spelled correctly.")]
        [SuppressMessage("Microsoft.Reliability", "CA2007:ConsiderCallingConfigureAwait", MessageId = "RequestJwtAsync(ConnectionInfo)",
            Justification = "Library code should never force a context switch.")]
        public async Task<string> RequestJwtAsync()
        {
            return await RequestJwtAsync(ConnectionInfo);
        }

        /// <summary>
        /// Returns the raw response text; ConnectAsync decides whether it holds a token.
        /// </summary>
        public async Task<string> RequestJwtAsync(UserConnectionInfo userConnectionInfo)
        {
            return await requestHandler.SendHttpRequestAsync(userConnectionInfo);
        }

        /// <summary>
        /// Returns whether the socket is still open afterwards, so true means the close did not
        /// take effect. DISCONNECT is sent only while the socket is open, but the heart-beat
        /// removal runs in every case.
        /// </summary>
        public bool Close()
        {
            if (webSocket.ReadyState == WebSocketState.Open)
            {
                var disconnectMessage = new StompMessage("DISCONNECT");
                webSocket.Send(serializer.Serialize(disconnectMessage));
                webSocket.Close();
            }

            RemoveHeartbeatSubscription();

            return webSocket.ReadyState == WebSocketState.Open;
        }

        [SuppressMessage("ReSharper", "StringLiteralTypo",
            Justification = "JWT and access_token are not mis-spelled string constants.")]
        [SuppressMessage("Microsoft.Reliability", "CA2007:ConsiderCallingConfigureAwait", MessageId = "RequestJwtAsync()",
            Justification = "Library code should never force a context switch.")]
        public async Task<string> ConnectAsync()
        {
            IDictionary resultDict;
            var result = await RequestJwtAsync();
            // A plain substring test picks the path. A response containing access_token is parsed
            // as a token. Any other response is read as a string dictionary, and its title entry,
            // when present, becomes the returned error text.
            if (result.Contains("access_token"))
            {
                var jwt = JsonConvert.DeserializeObject<Jwt>(result);
                webSocket.CustomHeaders = GenerateCustomHeaders(jwt);
            }
            else
            {
                resultDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                return resultDict.Contains("title") ? (string) resultDict["title"] : "Error requesting JWT";
            }
            // Only TLS 1.2 is enabled for the secure handshake.
            webSocket.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            webSocket.Connect();
            // If the socket did not reach the open state, no STOMP frames are sent and an error
            // string is returned.
            if (webSocket.ReadyState != WebSocketState.Open)
            {
                return "Error connecting to websocket";
            }
            // CONNECT is sent before SUBSCRIBE. "Connected" means both frames were sent, not that
            // the server has replied.
            ConnectViaStomp();
            SubscribeToQueue();

            return "Connected";
        }
        #endregion Methods
    }
}
