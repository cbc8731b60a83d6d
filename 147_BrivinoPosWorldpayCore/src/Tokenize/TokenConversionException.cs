/*
 * Exception thrown by ConvertMonerisToWorldpayTokenService when a Moneris token cannot be
 * exchanged for a Worldpay token; its constructors follow the standard exception pattern,
 * including the serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace Brivino.Pos.Worldpay.Core.Tokenize
{
    public class TokenConversionException : Exception
    {
        public TokenConversionException()
        {
        }

        public TokenConversionException(string message) : base(message)
        {
        }

        public TokenConversionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected TokenConversionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
