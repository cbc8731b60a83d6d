using System;


namespace Report.Common.Models
{
    public interface IAppointment
    {
        /// <summary>
        /// The stored date of the appointment.
        /// </summary>
        DateTime Date { get; }

        /// <summary>
        /// The length of the appointment in minutes.
        /// </summary>
        Int16 Length { get; }

        /// <summary>
        /// The starting hour in 24-hour format.
        /// </summary>
        Byte StartHour { get; }

        /// <summary>
        /// The starting minute
        /// </summary>
        Byte StartMinute { get; }
    }
}
