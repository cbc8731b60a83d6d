using PritaRex.WebSocketClient;

namespace PritaRex.WebSocketClient
{
    /// <summary>
    /// Represents an action to take based on the type of websocket message received.
    /// </summary>
    public interface IDataServicesMessageHandler
    {
        /// <summary>
        /// Handle a message received from a Data Services websocket.
        /// </summary>
        /// <param name="message">Data Services message to handle.</param>
        void ReceiveMessage(StompMessage message);

        /// <summary>
        /// Handle the open event of a Data Services websocket connection.
        /// </summary>
        /// <param name="openMessage">OnOpen event data.</param>
        void HandleOpen(StompMessage openMessage);

        /// <summary>
        /// Handle the close event of a Data Services websocket connection.
        /// </summary>
        /// <param name="closeMessage">OnClose event data.</param>
        void HandleClose(StompMessage closeMessage);

        /// <summary>
        /// Handle the error event of a Data Services websocket connection.
        /// </summary>
        /// <param name="error">OnError event data.</param>

        void HandleError(StompMessage error);
    }
}
