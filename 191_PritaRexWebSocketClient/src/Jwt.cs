/*
 * Target shape for deserializing a token response; only access_token is read, to build the
 * Authorization header.
 */
using System.Diagnostics.CodeAnalysis;

namespace PritaRex.WebSocketClient
{
    [SuppressMessage("ReSharper", "InconsistentNaming",
        Justification = "Jwt is a third-party JSON object; naming convention follows that.")]
    internal class Jwt
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
    }
}
