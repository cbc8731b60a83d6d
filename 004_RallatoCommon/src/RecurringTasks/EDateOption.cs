namespace Rallato.Common.RecurringTasks
{
    public enum EDateOption
    {
        /// <summary>
        /// Undefined is zero; All means no date bound on that side.
        /// </summary>
        Undefined = 0, 
        Previous, 
        Next, 
        Today, 
        All,
        // Rallato.Controls.Core's date option combo: nothing chosen, and its On/Ago/After choices.
        __None__,
        On,
        Ago,
        After,
        DaysFromStartDateOf
    }
}
