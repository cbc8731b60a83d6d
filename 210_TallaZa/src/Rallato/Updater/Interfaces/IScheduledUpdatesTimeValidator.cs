/*
 * Declares helpers for schedule times written as minutes-past-midnight strings: checking a time
 * against two boundaries, converting it to an int or to time text, and giving default update and
 * task times as ints.
 */
using System;

namespace Rallato.Updater.Interfaces
{
    public interface IScheduledUpdatesTimeValidator
    {
        bool ScheduledTimeIsValid(String scheduledTimeToCompare, 
            String scheduledBoundaryTime1, 
            String scheduledBoundaryTime2);

        int ConvertMinutesPastMidnightStringToInt(string inputString);

        string ConvertMinutesPastMidnightToTimeString(string inputString);

        int GetDefaultUpdateScheduleTime();

        int GetDefaultTaskScheduleTime();
    }
}
