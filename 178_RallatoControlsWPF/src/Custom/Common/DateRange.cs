/*
 * Lists the selectable date ranges, with display text in Description attributes. Values 0 to 12
 * are past ranges, 13 to 18 are future ranges, and 19 is Custom.
 */
using System.ComponentModel;

namespace Rallato.Controls.WPF.Custom.Common
{
    public enum DateRange
    {
        #region Past

        [Description("Today")] Today = 0,

        [Description("Yesterday")] Yesterday = 1,

        [Description("Week to Date")] WeekToDate = 2,

        [Description("Month To Date")] MonthToDate = 3,

        [Description("Year To Date")] YearToDate = 4,

        [Description("Last week")] LastWeek = 5,

        [Description("Last month")] LastMonth = 6,

        [Description("Last 3 months")] Last3Months = 7,

        [Description("Last 6 months")] Last6Months = 8,

        [Description("Last year")] LastYear = 9,
        
        /// <summary>
        /// The numeric values are explicit and contiguous, so code that maps or casts by number
        /// depends on them staying as they are.
        /// </summary>
        [Description("Last 7 days")]  Last7Days = 10,
        [Description("Last 30 days")] Last30Days = 11,
        /// <summary>
        /// TheLastYear is described as the last 12 months, apart from LastYear, whose text is "Last
        /// year".
        /// </summary>
        [Description("Last 12 months")]   TheLastYear = 12,

        #endregion
        
        #region Future
        
        [Description("Next 3 months")]   Next3Months = 13,
        [Description("Next 6 months")]   Next6Months = 14,
        [Description("Next year")]       NextYear = 15,
        [Description("Next 7 days")]     Next7Days = 16,
        [Description("Next 30 days")]    Next30Days = 17,
        /// <summary>
        /// Likewise, TheNextYear is described as the next 12 months, apart from NextYear.
        /// </summary>
        [Description("Next 12 months")]  TheNextYear = 18,

        [Description("Custom")]
        Custom = 19, //here to set mapping and casting (just to avoid index exceptions)
        
        #endregion
    }
}
