/*
 * Recurring task queue: its description, display order, database id and the recurrence pattern it
 * follows.
 */
namespace Rallato.Common.RecurringTasks
{
    public interface IRTaskQueue
    {
        string Description { get; set; } 
        double DisplayIndex { get; set; }
        bool HasValidDBId { get; }
        int QueueId { get; }
        IRecurrencePatternData PatternData { get; set; }                        
    }
}
