/*
 * Pairs a key exchange's connection outcome with its key exchange result; KeyExchangeUseCase
 * leaves the result null unless the terminal connected.
 */
using Brivino.Pos.Moneris.Core.ConnectToTerminal;

namespace Brivino.Pos.Moneris.Core.Terminal
{
    public class KeyExchangeRequestResponse
    {
        public KeyExchangeResponse KeyExchangeResponse { get; set; }
        public ConnectionResponse ConnectionResponse { get; set; }
    }
}
