/*
 * Recurrence pattern settings: pattern kind, interval, weekdays, a secondary count, and the
 * ordinal week and month for relative dates.
 */
using System.Collections.Generic;

namespace Rallato.Common.RecurringTasks
{
    public interface IRecurrencePatternData
    {
        ERecurrancePattern RecurrencePattern { get; set; } 
        int OccursEveryNItterations { get; set; }         
        List<System.DayOfWeek> WeekArray { get; set; } 
        int SecondaryInteration { get; set; }          
        EOrdinalOffset RelativeOrdinalOffset { get; set; }
        EMonthOrdinal OrdinalMonth { get; set; }                      
    }
}
