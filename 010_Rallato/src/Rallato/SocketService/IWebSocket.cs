/*
 * Declares connection status codes and two socket contracts with the same shape. Each logs in with
 * credentials, a token and two URLs, raises message and connection events, reports whether it is
 * connected, and closes.
 */
namespace Rallato.SocketService
{
	/// <summary>
	/// Unknown is listed first, so it is the enum's default zero value.
	/// </summary>
	public enum ConnectionMessageTypes
	{
		Unknown,
		Connected,
		Closed,
		MultipleConnections,
		InvalidCredentials,
		GeneralError,
	}

	public interface ISocketWrapper
	{
		event System.EventHandler<MessageReceivedEventArgs> OnMessageReceived;
		event System.EventHandler<ConnectionMessageEventArgs> OnConnectionMessageReceived;

		string Login(string userName, string password, string apiToken, string apigeeUrl, string socketUrl);
		bool IsConnected { get; }
		void Close();
	}

	public interface IWebSocket
	{
		bool Connected { get; }
		event System.EventHandler<MessageReceivedEventArgs> OnMessageReceived;
		event System.EventHandler<ConnectionMessageEventArgs> OnConnectionMessageReceived;

		string Login(string userId, string password, string apiKey, string apigeeUrl, string socketUrl);
		void Close();
	}
}
