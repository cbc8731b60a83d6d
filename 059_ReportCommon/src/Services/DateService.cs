/*
 * Default IDateService, backed by the system clock and by the current culture's month names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Report.Common.Services
{
    /// <inheritdoc />
    public class DateService : IDateService
    {
        /// <inheritdoc />
        public DateTime GetToday()
        {
            return DateTime.Today;
        }

        /// <inheritdoc />
        public IEnumerable<string> GetMonthNames()
        {
            // MonthNames has thirteen entries, the last one empty for twelve-month calendars, so
            // only the first twelve are kept.
            return DateTimeFormatInfo.CurrentInfo.
                                MonthNames.Take(12);
        }

        /// <inheritdoc />
        public string GetMonthName(byte monthNumber)
        {
            // Any number outside 1 to 12, such as 0 or 13, falls back to the first month's name.
            var monthIndex = monthNumber < 1 || monthNumber > 12 ? 1 : monthNumber;
            return DateTimeFormatInfo.CurrentInfo.GetMonthName(monthIndex);
        }
    }
}
