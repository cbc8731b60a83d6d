/*
 * A smaller set of range lengths with no three- or six-month options.
 */
using System.ComponentModel;


namespace Report.Common.Models
{
    public enum FilterDateRangeShort
    {
        [Description("Day")]
        Day,

        [Description("Week")]
        Week,

        [Description("Month")]
        Month,

        [Description("Year")]
        Year
    }
}
