/*
 * Serializable row for the due-by-month table that keeps raw counts alongside display strings. The
 * XmlIgnore attributes mean only the formatted strings are serialized.
 */
using System;
using System.Xml.Serialization;

namespace Report.ContinuingCareStatistics.Models
{
    [Serializable]
    public class CCDueByMonthRecord
    {
        public CCDueByMonthRecord() {}

        /// <summary>
        /// A month row with all counts zero; the zero guards then make both percentages 0.
        /// </summary>
        public CCDueByMonthRecord(DateTime monthDate)
            :this(monthDate, 0, 0, 0)
        {
        }

        /// <summary>
        /// Totals-row constructor. The chained constructor runs first with a default date, then
        /// Month is cleared and Year is replaced by a period label: 3 gives "3 months" and 1 gives
        /// "1 month".
        /// </summary>
        public CCDueByMonthRecord(int monthsNumber, int totalCCDue, int totalNumberScheduled, int totalNumberScheduledTwoPlus)
            :this(new DateTime(), totalCCDue, totalNumberScheduled, totalNumberScheduledTwoPlus)
        {
            Month = string.Empty;
            Year = $"{monthsNumber:N0} month{(monthsNumber > 1 ? "s" : string.Empty)}";
        }

        /// <summary>
        /// Each percentage is the scheduled count divided by the due count, or 0 when the due count
        /// is zero. For example, due 8 and scheduled 6 give 0.75, shown through "P" as a
        /// culture-formatted percentage with two decimals.
        /// </summary>
        public CCDueByMonthRecord(DateTime monthDate, int totalCCDue, int totalNumberScheduled, int totalNumberScheduledTwoPlus)
        {
            MonthDate = monthDate;
            TotalCCDueValue = totalCCDue;
            TotalNumberScheduledValue = totalNumberScheduled;
            TotalNumberScheduledTwoPlusValue = totalNumberScheduledTwoPlus;

            Month = MonthDate.ToString("MMMM");
            Year = MonthDate.ToString("yyyy");

            TotalCCDue = TotalCCDueValue.ToString("N0");

            TotalNumberScheduled = TotalNumberScheduledValue.ToString("N0");
            TotalPercentScheduledValue = TotalCCDueValue == 0 ? 0 : (double)TotalNumberScheduledValue / TotalCCDueValue;
            TotalPercentScheduled = TotalPercentScheduledValue.ToString("P");

            TotalNumberScheduledTwoPlus = TotalNumberScheduledTwoPlusValue.ToString("N0");
            TotalPercentScheduledTwoPlusValue = TotalCCDueValue == 0 ? 0 : (double)TotalNumberScheduledTwoPlusValue / TotalCCDueValue;
            TotalPercentScheduledTwoPlus = TotalPercentScheduledTwoPlusValue.ToString("P");
        }
        
        #region Properties
        /// <summary>
        /// Used only to derive Month and Year; it is not serialized.
        /// </summary>
        [XmlIgnore]
        public DateTime MonthDate { get; set; }

        public string Month { get; set; }

        public string Year { get; set; }

        public string TotalCCDue { get; set; }

        [XmlIgnore]
        public int TotalCCDueValue { get; set; }

        public string TotalNumberScheduled { get; set; }

        [XmlIgnore]
        public int TotalNumberScheduledValue { get; set; }

        public string TotalPercentScheduled { get; set; }

        [XmlIgnore]
        public double TotalPercentScheduledValue { get; set; }

        public string TotalNumberScheduledTwoPlus { get; set; }

        [XmlIgnore]
        public int TotalNumberScheduledTwoPlusValue { get; set; }

        public string TotalPercentScheduledTwoPlus { get; set; }

        [XmlIgnore]
        public double TotalPercentScheduledTwoPlusValue { get; set; }

        #endregion
    }
}
