/*
 * Key exchange outcome and details; Ok shares Success's value, so the two names compare equal.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Moneris.Core.Terminal
{
    public class KeyExchangeResponse
    {
        public KeyExchangeResult Result { get; set; }

        public MessageDetails Details { get; set; }

        public enum KeyExchangeResult
        {
            Success,
            Error,
            Ok = Success
        }
    }
}
