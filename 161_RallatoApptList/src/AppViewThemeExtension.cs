/*
 * Turns a theme's relative date settings into the two ends of a date range around a base date.
 * With DateOption Next the base date is the start and the end is offset by TimeSpanNumber units of
 * TimeSpanType; for any other option the base date is the end and the start is offset by minus
 * TimeSpanNumber.
 */
using Rallato.Common.RecurringTasks;
using System;

namespace Rallato.ApptList
{
    public static class AppViewThemeExtension
    {
        public static DateTime GetToDate(this ApptViewSetupTheme theme, DateTime baseDate)
        {
            DateTime returnValue = DateTime.MaxValue;

            // A MaxValue base date, like a MinValue one in GetFromDate, is returned as is and
            // never offset.
            if (baseDate != DateTime.MaxValue)
            {
                if (theme.DateOption == EDateOption.Next)
                {
                    returnValue = RecurrancePatternExtensionHelper.GetOffsetToFutureDate(theme.TimeSpanType,
                        theme.TimeSpanNumber, baseDate);
                }

                else
                {
                    returnValue = baseDate;
                }
            }

            return returnValue;
        }

        public static DateTime GetFromDate(this ApptViewSetupTheme theme, DateTime baseDate)
        {
            DateTime returnValue = DateTime.MinValue;

            if (baseDate != DateTime.MinValue)
            {
                if (theme.DateOption == EDateOption.Next)
                {
                    returnValue = baseDate;
                }

                else
                {
                    // For example, a TimeSpanNumber of 3 reaches the helper as -3.
                    returnValue = RecurrancePatternExtensionHelper.GetOffsetToFutureDate(theme.TimeSpanType,
                        -1 * theme.TimeSpanNumber, baseDate);
                }
            }

            return returnValue;
        }
    }
}
