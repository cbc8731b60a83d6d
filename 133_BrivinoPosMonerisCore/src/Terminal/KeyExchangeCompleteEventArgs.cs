/*
 * Event data carrying the key exchange response to the completion handler.
 */
using System;

namespace Brivino.Pos.Moneris.Core.Terminal
{
    public class KeyExchangeCompleteEventArgs : EventArgs
    {
        public KeyExchangeResponse Response { get; set; }
    }
}
