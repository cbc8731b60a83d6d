/*
 * Builds ConnectionResponse objects for the two outcomes: a success with no message details, or an
 * error carrying the given details, so callers need not set Result themselves.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Moneris.Core.ConnectToTerminal
{
    public static class ConnectionResponseFactory
    {
        public static ConnectionResponse ConnectionSuccessful()
        {
            return new ConnectionResponse { Result = ConnectionResponse.ConnectionResult.Success };
        }

        public static ConnectionResponse ConnectionError(MessageDetails errorMessageDetails)
        {
            return new ConnectionResponse { Result = ConnectionResponse.ConnectionResult.Error, ErrorMessageDetails = errorMessageDetails };
        }
    }
}
