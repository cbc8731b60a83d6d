/*
 * Range lengths from a day to a year; the labels come from System.ComponentModel's
 * DescriptionAttribute.
 */
using System.ComponentModel;


namespace Report.Common.Models
{
    public enum FilterDateRangeLong
    {
        [Description("Day")]
        Day,

        [Description("Week")]
        Week,

        [Description("Month")]
        Month,

        [Description("3 months")]
        ThreeMonths,

        [Description("6 months")]
        SixMonths,

        [Description("Year")]
        Year
    }
}
