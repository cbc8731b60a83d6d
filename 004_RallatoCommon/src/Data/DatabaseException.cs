/*
 * Exception type with the standard empty, message and message-plus-inner-exception constructors.
 * The Serializable attribute and the protected serialization constructor let instances be
 * serialized and restored with their base Exception data.
 */
namespace Rallato.Common.Data
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class DatabaseException : Exception
    {
        public DatabaseException()
        { }

        public DatabaseException(string message)
            : base(message)
        { }

        public DatabaseException(string message, Exception innerException)
            : base(message, innerException)
        { }


        protected DatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
