/*
 * Wraps any conversion or save failure, reusing the inner exception's message, or a null message
 * when no inner exception is given.
 */
using System;

namespace Brivino.Pos.Worldpay.Core.Receipt
{
    public class SignatureConverterException : Exception
    {
        public SignatureConverterException(Exception exception)
            : base(exception != null ? exception.Message : null, exception)
        {
        }
    }
}
