/*
 * Marks a debit card reversal that was not approved; VoidService turns it into a debit-specific
 * void error.
 */
using System;

namespace Brivino.Pos.Worldpay.Core.Void
{
    internal class DebitCardException : Exception
    {
        public DebitCardException()
        {
        }
    }
}
