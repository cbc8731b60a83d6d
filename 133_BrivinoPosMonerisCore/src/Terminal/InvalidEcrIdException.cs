/*
 * Exception whose message always states that the terminal EcrId is invalid.
 */
using System;

namespace Brivino.Pos.Moneris.Core.Terminal
{
    [Serializable]
    public class InvalidEcrIdException : Exception
    {
        public InvalidEcrIdException() : base("The terminal EcrId is invalid")
        {
        }
    }
}
