/*
 * BuildDailySchedules maps dates in a range to integers, and GetWorkingMinutes gives a set of
 * minute values for one date. Both use target schedules, a default week and custom holidays, and
 * GetDefaultSchedule supplies that default week.
 */
using System;
using System.Collections.Generic;
using Report.Common.Models;


namespace Report.Common.Services
{
    public interface IDailyScheduleService
    {
        Dictionary<DateTime, int> BuildDailySchedules(
            DateTime rangeStart, DateTime rangeEnd, IEnumerable<WeekSchedule> targetSchedules, WeekSchedule defaultWeek, IEnumerable<WeekSchedule> customHolidays);

        HashSet<Int16> GetWorkingMinutes(
            DateTime date, IEnumerable<WeekSchedule> targetSchedules, WeekSchedule defaultWeek, IEnumerable<WeekSchedule> customHolidays);

        WeekSchedule GetDefaultSchedule();
    }
}
