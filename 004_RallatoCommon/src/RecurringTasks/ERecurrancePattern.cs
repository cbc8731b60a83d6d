namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// Defines the core concept of a recurring task. Determines how a task will be scheduled, once, every N days, every weekday (M-F), monthly, monthly on a relative day, specific yearly date, and relative yearly date.
    /// </summary>
    public enum ERecurrancePattern
    {
        /// <summary>
        /// Zero is Undefined; the other members are numbered by position, in the order the summary
        /// lists.
        /// </summary>
        Undefined = 0, 
        DailyNDays, 
        DailyWeekdays, 
        Weekly, 
        MonthlySpecificDay, 
        MonthlyRelativeDate, 
        YearlySpecificDate, 
        YearlyRelativeDate,
    }
}
