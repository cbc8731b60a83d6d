/*
 * Exception with a fixed message saying the terminal connection timed out.
 */
using System;

namespace Brivino.Pos.Core.Terminal
{
    public class TerminalTimeoutException : Exception
    {
        public TerminalTimeoutException() : base("Connection with the terminal has timed out")
        {
        }
    }
}
