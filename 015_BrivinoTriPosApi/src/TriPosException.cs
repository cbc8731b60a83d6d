/*
 * Exception type the service layer throws when the service is not running or a request cannot be
 * sent. It only forwards the three standard Exception constructors.
 */
namespace Brivino.TriPos.Api
{
    using System;

    public class TriPosException : Exception
    {
        public TriPosException()
        {
        }

        public TriPosException(string message)
            : base(message)
        {
        }

        public TriPosException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
