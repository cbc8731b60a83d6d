using System;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// Date text for reports and screens.
    /// </summary>
    public static partial class DateUtilities
    {
        /// <summary>
        /// The date in the given .NET format, e.g. "MM/dd/yyyy" or "dddd, MMMM dd, yyyy".
        /// </summary>
        public static string DateToString(DateTime date, string format)
        {
            return date.ToString(format);
        }

        /// <summary>
        /// The date with a two-digit year, month first: "MM/dd/yy" (the perio printouts' dates).
        /// </summary>
        public static string ConvertTo2DigitDate(DateTime date)
        {
            return date.ToString("MM/dd/yy", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
