/*
 * Relative past dates offered as filter choices, each with display text from a Description
 * attribute.
 */
using Rallato.Common.Attributes;


namespace Report.Common.Models
{
    public enum FilterDate
    {
        /// <summary>
        /// Members take the values 0 to 6 in declaration order, so reordering them changes their
        /// numbers.
        /// </summary>
        [Description("Today")]
        Today,

        [Description("Yesterday")]
        Yesterday,

        [Description("Last week")]
        LastWeek,

        [Description("Last month")]
        LastMonth,

        [Description("3 months ago")]
        ThreeMonthsAgo,

        [Description("6 months ago")]
        SixMonthsAgo,

        [Description("Last year")]
        LastYear,
    }
}
