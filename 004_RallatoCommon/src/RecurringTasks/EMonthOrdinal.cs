namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// Month Ordinals. WARNING - These are positioned back compatible - don't change them!.
    /// </summary>
    public enum EMonthOrdinal : short
    {
        /// <summary>
        /// January to December are 1 to 12, matching DateTime.Month; -1 and 0 are out-of-band
        /// markers.
        /// </summary>
        NonOrdinal = -1,
        Uninitialized = 0,
        January = 1,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December,
        // The short names that Rallato.Controls.Core's month picker uses.
        Jan = January, Feb, Mar, Apr, Jun = June, Jul, Aug, Sep, Oct, Nov, Dec,

        // The names that Rallato.PORep's record classes use.
        None = Uninitialized
    }
}
