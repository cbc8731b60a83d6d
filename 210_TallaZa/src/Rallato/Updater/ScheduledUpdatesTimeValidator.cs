namespace Rallato.Updater
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Rallato.Updater.Interfaces;

    /// <summary>
    ///     Validates the scheduled time for the updates
    /// </summary>
    public class ScheduledUpdatesTimeValidator : IScheduledUpdatesTimeValidator
    {
        /// <summary>
        ///     Default update time (3:00 AM) in Minutes
        /// </summary>
        private const int DEFAULT_UPDATE_TIME = 180;

        /// <summary>
        ///     Default Task schedule time (2:30 AM) in Minutes
        /// </summary>
        private const int DEFAULT_TASK_SCHEDULE_TIME = 150;

        private const int MAX_MINUTES_VALUE = 1439;

        private const int MIN_MINUTES_VALUE = 0;

        // Minimum Schedule interval (half an hour) in Minutes
        private const int MINIMUM_SCHEDULE_INTERVAL = 30;

        /// <summary>
        ///     Sets the updated scheduled time is valid or not
        /// </summary>
        /// <returns>Time validation result</returns>
        public bool ScheduledTimeIsValid(
            string scheduledTimeToCompare,
            string scheduledBoundaryTime1,
            string scheduledBoundaryTime2)
        {
            var timeToCompare = string.IsNullOrWhiteSpace(scheduledTimeToCompare)
                                    ? DEFAULT_UPDATE_TIME
                                    : this.ConvertMinutesPastMidnightStringToInt(scheduledTimeToCompare);
            int? boundaryTime1 = null, boundaryTime2 = null;

            if (!string.IsNullOrWhiteSpace(scheduledBoundaryTime1)
                && scheduledBoundaryTime1.ToUpperInvariant() != "OFF")
            {
                boundaryTime1 = this.ConvertMinutesPastMidnightStringToInt(scheduledBoundaryTime1);
            }

            if (!string.IsNullOrWhiteSpace(scheduledBoundaryTime2)
                && scheduledBoundaryTime2.ToUpperInvariant() != "OFF")
            {
                boundaryTime2 = this.ConvertMinutesPastMidnightStringToInt(scheduledBoundaryTime2);
            }

            return this.ScheduledTimeIsValid(timeToCompare, boundaryTime1, boundaryTime2);
        }

        /// <summary>
        ///     Sets the updated scheduled time is valid or not
        /// </summary>
        /// <param name="scheduledTimeToCompare">The scheduled time to compare.</param>
        /// <param name="scheduledBoundaryTime1">The scheduled boundary time1.</param>
        /// <param name="scheduledBoundaryTime2">The scheduled boundary time2.</param>
        /// <returns>
        ///     Time validation result
        /// </returns>
        private bool ScheduledTimeIsValid(
            int scheduledTimeToCompare,
            int? scheduledBoundaryTime1,
            int? scheduledBoundaryTime2)
        {
            var isBoundary1 = scheduledBoundaryTime1.HasValue;
            var isBoundary2 = scheduledBoundaryTime2.HasValue;
            var listBoundaryOption = new List<IEnumerable<int>>();

            if (isBoundary1)
            {
                listBoundaryOption.AddRange(this.GetBoundaries(scheduledBoundaryTime1 ?? 0));
            }

            if (isBoundary2)
            {
                listBoundaryOption.AddRange(this.GetBoundaries(scheduledBoundaryTime2 ?? 0));
            }

            return Enumerable.Range(MIN_MINUTES_VALUE, MAX_MINUTES_VALUE + 1).Contains(scheduledTimeToCompare)
                   && !listBoundaryOption.Any(x => x.Contains(scheduledTimeToCompare));
        }

        /// <summary>
        ///     Gets the boundaries.
        /// </summary>
        /// <param name="scheduledBoundaryTime">The scheduled boundary time.</param>
        /// <returns>List of boundaries</returns>
        private IEnumerable<IEnumerable<int>> GetBoundaries(int scheduledBoundaryTime)
        {
            var listOfBoundaryOptions = new List<IEnumerable<int>>();

            if (scheduledBoundaryTime - MINIMUM_SCHEDULE_INTERVAL < MIN_MINUTES_VALUE)
            {
                listOfBoundaryOptions.Add(
                    Enumerable.Range(
                        MIN_MINUTES_VALUE,
                        MINIMUM_SCHEDULE_INTERVAL + scheduledBoundaryTime));
                listOfBoundaryOptions.Add(
                    Enumerable.Range(
                        MAX_MINUTES_VALUE - MINIMUM_SCHEDULE_INTERVAL + scheduledBoundaryTime + 2,
                        MINIMUM_SCHEDULE_INTERVAL - scheduledBoundaryTime - 1));
            }
            else if (scheduledBoundaryTime + MINIMUM_SCHEDULE_INTERVAL > MAX_MINUTES_VALUE)
            {
                listOfBoundaryOptions.Add(
                    Enumerable.Range(
                        MIN_MINUTES_VALUE,
                        scheduledBoundaryTime + MINIMUM_SCHEDULE_INTERVAL - MAX_MINUTES_VALUE - 1));
                listOfBoundaryOptions.Add(
                    Enumerable.Range(
                        scheduledBoundaryTime - MINIMUM_SCHEDULE_INTERVAL + 1,
                        MAX_MINUTES_VALUE - scheduledBoundaryTime + MINIMUM_SCHEDULE_INTERVAL));
            }
            else
            {
                listOfBoundaryOptions.Add(
                    Enumerable.Range(
                        scheduledBoundaryTime - MINIMUM_SCHEDULE_INTERVAL + 1,
                        (MINIMUM_SCHEDULE_INTERVAL * 2) - 1));
            }

            return listOfBoundaryOptions;
        }

        /// <summary>
        ///     Converts the string to number of minutes past midnight.
        /// </summary>
        /// <param name="inputString">
        ///     The input string.
        /// </param>
        /// <returns>
        ///     Integer value of minutes past midnight.
        /// </returns>
        public int ConvertMinutesPastMidnightStringToInt(string inputString)
        {
            int.TryParse(inputString, out var timeInt);
            return timeInt;
        }

        /// <inheritdoc />
        public string ConvertMinutesPastMidnightToTimeString(string inputString)
        {
            int.TryParse(inputString, out var timeInt);

            try
            {
                return inputString != "OFF" ? DateTime.Today.Add(new TimeSpan(0, timeInt, 0)).ToString("h:mm tt") :
                           inputString;
            }
            catch
            {
                return "error";
            }
        }

        /// <inheritdoc />
        public int GetDefaultUpdateScheduleTime() { return DEFAULT_UPDATE_TIME; }

        /// <inheritdoc />
        public int GetDefaultTaskScheduleTime() { return DEFAULT_TASK_SCHEDULE_TIME; }
    }
}
