/*
 * Preset past ranges for report filters, from the current day back to the previous year, each with
 * display text.
 */
using Rallato.Common.Attributes;


namespace Report.Common.Models
{
    public enum FilterDateRange
    {
        [Description("Current day")]
        CurrentDay,

        [Description("Previous day")]
        PreviousDay,

        [Description("Previous week")]
        PreviousWeek,

        [Description("Previous month")]
        PreviousMonth,

        [Description("Previous 3 months")]
        Previous3Months,

        [Description("Previous 6 months")]
        Previous6Months,

        /// <summary>
        /// Only PreviousYear passes four texts, alternating between calendar year and fiscal year
        /// wording.
        /// </summary>
        [Description("Previous year", "Previous fiscal year", "Previous year", "Previous fiscal year")]
        PreviousYear,
    }
}
