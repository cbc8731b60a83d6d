using System;

namespace Rallato.Shared.Nondb
{
    public static partial class DateUtilities
    {
        /// <summary>
        /// The date as the reports print it when no format is named: "MM/dd/yyyy" (the Practice
        /// Advisor's provider detail dates, 169).
        /// </summary>
        public static string DateToString(DateTime date)
        {
            return DateToString(date, "MM/dd/yyyy");
        }
    }
}
