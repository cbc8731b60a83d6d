/*
 * Exception raised when a gateway response cannot become a receipt.
 */
using System;

namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    public class MonerisGatewayException : Exception
    {
        public MonerisGatewayException(string message) : base(message)
        {
        }
    }
}
