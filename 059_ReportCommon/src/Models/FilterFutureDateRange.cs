/*
 * Forward-looking periods, from today up to the next twelve months, for filtering future dates;
 * each has display text.
 */
using Rallato.Common.Attributes;


namespace Report.Common.Models
{
    public enum FilterFutureDateRange
    {
        [Description("Today")]
        Today,

        [Description("Tomorrow")]
        Tomorrow,

        [Description("Next week")]
        NextWeek,

        [Description("Next month")]
        NextMonth,

        [Description("Next 3 months")]
        Next3Months,

        [Description("Next 6 months")]
        Next6Months,

        [Description("Next 12 months")]
        Next12Months,
    }
}
