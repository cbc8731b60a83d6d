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
        All
    }
}
