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
    }
}
