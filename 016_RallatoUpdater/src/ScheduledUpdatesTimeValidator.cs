/*
 * Checks whether a scheduled time, held as a string of minutes past midnight, falls within a day
 * and stays clear of up to two other scheduled times. It also formats such minute strings for
 * display. The public string overload parses its inputs: a blank time defaults to 180, and blank
 * or "OFF" boundaries are treated as unused. It then hands off to the private integer overload,
 * which collects exclusion windows from GetBoundaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    public class ScheduledUpdatesTimeValidator : IScheduledUpdatesTimeValidator
    {
        private const int DEFAULT_UPDATE_TIME = 180;

        private const int DEFAULT_TASK_SCHEDULE_TIME = 150;

        private const int MAX_MINUTES_VALUE = 1439;

        private const int MIN_MINUTES_VALUE = 0;

        private const int MINIMUM_SCHEDULE_INTERVAL = 30;

        /// <summary>
        /// Unparsable times and boundaries become 0 through ConvertMinutesPastMidnightStringToInt,
        /// so they act as midnight. The "OFF" test here ignores case.
        /// </summary>
        public bool ScheduledTimeIsValid(string scheduledTimeToCompare, string scheduledBoundaryTime1, string scheduledBoundaryTime2)
        {
            var actualScheduledTime = string.IsNullOrWhiteSpace(scheduledTimeToCompare) ? DEFAULT_UPDATE_TIME : ConvertMinutesPastMidnightStringToInt(scheduledTimeToCompare);
            int? actualScheduledBoundaryTime1 = null;
            int? actualScheduledBoundaryTime2 = null;

            if (!string.IsNullOrWhiteSpace(scheduledBoundaryTime1) && scheduledBoundaryTime1.ToUpperInvariant() != "OFF")
            {
                actualScheduledBoundaryTime1 = ConvertMinutesPastMidnightStringToInt(scheduledBoundaryTime1);
            }

            if (!string.IsNullOrWhiteSpace(scheduledBoundaryTime2) && scheduledBoundaryTime2.ToUpperInvariant() != "OFF")
            {
                actualScheduledBoundaryTime2 = ConvertMinutesPastMidnightStringToInt(scheduledBoundaryTime2);
            }

            return ScheduledTimeIsValid(actualScheduledTime, actualScheduledBoundaryTime1, actualScheduledBoundaryTime2);
        }

        private bool ScheduledTimeIsValid(int scheduledTimeToCompare, int? scheduledBoundaryTime1, int? scheduledBoundaryTime2)
        {
            var boundary1IsInUse = scheduledBoundaryTime1.HasValue;
            var boundary2IsInUse = scheduledBoundaryTime2.HasValue;

            var excludedSchedules = new List<IEnumerable<int>>();

            if (boundary1IsInUse)
            {
                excludedSchedules.AddRange(GetBoundaries((int)scheduledBoundaryTime1));
            }

            if (boundary2IsInUse)
            {
                excludedSchedules.AddRange(GetBoundaries((int)scheduledBoundaryTime2));
            }

            // A time is valid when it lies within 0..1439 and inside no window. Example: with
            // boundaries 100 and "OFF", 129 is rejected and 130 is accepted.
            return Enumerable.Range(MIN_MINUTES_VALUE, MAX_MINUTES_VALUE + 1).Contains(scheduledTimeToCompare) &&
                   !excludedSchedules.Any(x => x.Contains(scheduledTimeToCompare));
        }

        /// <summary>
        /// Returns the minutes less than 30 away from the boundary, wrapping around midnight, split
        /// into two ranges when the window crosses it. Examples: 100 gives 71..129; 10 gives 0..39
        /// and 1421..1439; 1430 gives 0..19 and 1401..1439.
        /// </summary>
        private IEnumerable<IEnumerable<int>> GetBoundaries(int scheduledBoundaryTime)
        {
            var excludedSchedules = new List<IEnumerable<int>>();

            if (scheduledBoundaryTime - MINIMUM_SCHEDULE_INTERVAL < 0)
            {
                excludedSchedules.Add(Enumerable.Range(0, MINIMUM_SCHEDULE_INTERVAL + scheduledBoundaryTime));
                excludedSchedules.Add(Enumerable.Range(1440 - (MINIMUM_SCHEDULE_INTERVAL - scheduledBoundaryTime) + 1, (MINIMUM_SCHEDULE_INTERVAL - scheduledBoundaryTime) - 1));
            }
            else if (scheduledBoundaryTime + MINIMUM_SCHEDULE_INTERVAL > MAX_MINUTES_VALUE)
            {
                // For 1410 this first range has a count of 0 and is empty, since 1410 + 29 is
                // exactly 1439.
                excludedSchedules.Add(Enumerable.Range(0, (scheduledBoundaryTime + MINIMUM_SCHEDULE_INTERVAL - MAX_MINUTES_VALUE) - 1));
                excludedSchedules.Add(Enumerable.Range((scheduledBoundaryTime - MINIMUM_SCHEDULE_INTERVAL) + 1, MAX_MINUTES_VALUE - scheduledBoundaryTime + MINIMUM_SCHEDULE_INTERVAL));
            }
            else
            {
                excludedSchedules.Add(Enumerable.Range(scheduledBoundaryTime - MINIMUM_SCHEDULE_INTERVAL + 1, (scheduledBoundaryTime + MINIMUM_SCHEDULE_INTERVAL - 1) - (scheduledBoundaryTime - MINIMUM_SCHEDULE_INTERVAL)));
            }

            return excludedSchedules;
        }

        /// <summary>
        /// Returns 0 when parsing fails, including for null.
        /// </summary>
        public int ConvertMinutesPastMidnightStringToInt(string inputString)
        {
            int retVal;
            int.TryParse(inputString, out retVal);
            return retVal;
        }

        /// <summary>
        /// Exactly "OFF" is returned unchanged. Anything else is added as minutes to today's
        /// midnight and formatted with the current culture. In en-US, "90" gives "1:30 AM",
        /// unparsable text gives "12:00 AM", and 1500 wraps to "1:00 AM". A failure in the date
        /// arithmetic returns "error".
        /// </summary>
        public string ConvertMinutesPastMidnightToTimeString(string inputString)
        {
            int timeInInt;
            int.TryParse(inputString, out timeInInt);

            try
            {
                string retVal;
                if (inputString != "OFF")
                {
                    DateTime midNight = DateTime.Today;
                    midNight = midNight.Add(new TimeSpan(0, timeInInt, 0));
                    retVal = midNight.ToString("h:mm tt");
                }
                else
                {
                    retVal = inputString;
                }
                return retVal;
            }
            catch
            {
                return "error";
            }
        }

        public int GetDefaultUpdateScheduleTime()
        {
            return DEFAULT_UPDATE_TIME;
        }

        public int GetDefaultTaskScheduleTime()
        {
            return DEFAULT_TASK_SCHEDULE_TIME;
        }
    }
}
