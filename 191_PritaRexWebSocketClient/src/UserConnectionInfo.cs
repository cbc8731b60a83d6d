/*
 * Carries the credentials and the two endpoints a connector needs: the token URL and the websocket
 * URL. The two URLs are fixed at construction, while the username, password and key stay settable.
 */
namespace PritaRex.WebSocketClient
{
    public class UserConnectionInfo
    {
        public UserConnectionInfo(string username = "", string password = "", string apikey = "",
            string apigeeUrl = "", string url = "")
        {
            Username = username;
            Password = password;
            ApiKey = apikey;
            ApigeeUrl = apigeeUrl;
            WebSocketConnectionUrl = url;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string ApiKey { get; set; }
        public string ApigeeUrl { get; }
        public string WebSocketConnectionUrl { get; }
    }
}
