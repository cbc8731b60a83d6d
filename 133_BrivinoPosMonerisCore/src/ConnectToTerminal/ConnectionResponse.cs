/*
 * Result of a terminal connection attempt, plus the error details to show when it failed.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Moneris.Core.ConnectToTerminal
{
    public class ConnectionResponse
    {
        /// <summary>
        /// Connected shares Success's value, so either name matches a successful result.
        /// </summary>
        public enum ConnectionResult { Success, Error, Connected = Success }

        public ConnectionResult Result { get; set; }

        public MessageDetails ErrorMessageDetails { get; set; }
    }
}
