/*
 * Works with schedule times stored as minutes past midnight, converting them to ints or time
 * strings and checking a time against two bounds.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IScheduledUpdatesTimeValidator
    {
        bool ScheduledTimeIsValid(string scheduledTimeToCompare, string scheduledBoundaryTime1, string scheduledBoundaryTime2);
        int ConvertMinutesPastMidnightStringToInt(string inputString);
        string ConvertMinutesPastMidnightToTimeString(string inputString);
        int GetDefaultUpdateScheduleTime();
        int GetDefaultTaskScheduleTime();
    }
}
