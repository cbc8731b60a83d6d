/*
 * Exception carrying only a message, thrown when the length-prefixed IV cannot be read.
 */
using System;

namespace Brivino.Pos.Core.Settings
{
    [Serializable]
    public class CryptoException : Exception
    {
        public CryptoException(string message) : base(message)
        {
        }
    }
}
