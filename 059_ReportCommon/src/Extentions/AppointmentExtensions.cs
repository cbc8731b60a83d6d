using System.Collections.Generic;
using System.Linq;
using Report.Common.Models;

namespace Report.Common.Extentions
{
    /// <summary>
    /// Booked time of a provider's appointments, as the schedule reports (257, 261) weigh it against
    /// the working minutes of DailyScheduleService (minutes of the day, the end minute left out).
    /// </summary>
    public static class AppointmentExtensions
    {
        /// <summary>
        /// The minutes of the day that the appointments (of one day) take: 9:00 for 30 minutes gives
        /// 540 through 569. Overlapping appointments take their common minutes once.
        /// </summary>
        public static HashSet<short> GetAppointmentsSchedule(this IEnumerable<IAppointment> appointments)
        {
            var result = new HashSet<short>();
            foreach (var appointment in appointments)
            {
                int start = appointment.StartHour * 60 + appointment.StartMinute;
                for (int minute = start; minute < start + appointment.Length; minute++)
                    result.Add((short)minute);
            }
            return result;
        }

        /// <summary>
        /// Booked minutes with double time: overlapping appointments count each of their minutes.
        /// </summary>
        public static int GetMinutesIncludeDoubleTime(this IEnumerable<IAppointment> appointments)
        {
            return appointments.Sum(a => (int)a.Length);
        }

        /// <summary>
        /// Booked minutes over any number of days; without double time, a minute of a day that two
        /// appointments share counts once.
        /// </summary>
        public static int GetMinutes(this IEnumerable<IAppointment> appointments, bool includeDoubleTime)
        {
            return includeDoubleTime
                ? appointments.GetMinutesIncludeDoubleTime()
                : appointments.GroupBy(a => a.Date.Date).Sum(day => day.GetAppointmentsSchedule().Count);
        }
    }
}
