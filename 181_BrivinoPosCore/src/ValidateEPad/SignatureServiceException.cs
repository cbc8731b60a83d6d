/*
 * Exception type with the four standard Exception constructors: no arguments, message, message
 * with inner exception, and the protected serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Brivino.Pos.Core.ValidateEPad
{
    public class SignatureServiceException : Exception
    {
        public SignatureServiceException()
        {
        }

        public SignatureServiceException(string message) : base(message)
        {
        }

        public SignatureServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected SignatureServiceException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
