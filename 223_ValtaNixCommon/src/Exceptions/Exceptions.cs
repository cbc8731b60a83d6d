using System;

namespace ValtaNix.Common.Exceptions {
    /// <summary>
    /// Thrown when a database requires a single-user connection and another connection tries to open the database
    /// </summary>
    public class DatabaseLockedException : Exception
    {
        /// <summary>
        /// Carries no message or inner exception; the exception type itself is the only
        /// information.
        /// </summary>
        public DatabaseLockedException() : base() { }
    }

    /// <summary>
    /// Thrown when an AppointmentID that doesn't exist is accessed
    /// </summary>
    public class InvalidAppointmentIDException : Exception
    {
        public InvalidAppointmentIDException() : base() { }
    }

    /// <summary>
    /// Thrown when an appointment status ID that doesn't exist is accessed
    /// </summary>
    public class InvalidAppointmentStatusIDException : Exception
    {
        public InvalidAppointmentStatusIDException() : base() { }
    }

    /// <summary>
    /// Thrown when a typecast to a patient or appointment record in invalid.
    /// </summary>
    public class InvalidTypeException : Exception
    {
        public InvalidTypeException() : base() { }
    }
}
