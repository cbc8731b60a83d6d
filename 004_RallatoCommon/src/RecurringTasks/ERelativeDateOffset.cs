namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// Relative perciod
    /// </summary>
    public enum ERelativeDateOffset
    {
        /// <summary>
        /// Undefined, 0, differs from None, 1; Days to Years are 2 to 5.
        /// </summary>
        Undefined = 0, 
        None, 
        Days, 
        Weeks, 
        Months, 
        Years,
        // Rallato.Controls.Core's date controls: today, and the direction words their combos offer.
        Today,
        Previous,
        Next,
        Before
    }
}
