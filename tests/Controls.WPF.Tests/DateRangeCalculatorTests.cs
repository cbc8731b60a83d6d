using System;
using Rallato.Controls.WPF.Custom.Common;
using Xunit;

namespace Rallato.Controls.WPF.Tests
{
    /// <summary>The named periods of the date range picker (DateRangePicker's calculator), on a fixed "today".</summary>
    public class DateRangeCalculatorTests
    {
        private static readonly DateTime Today = new DateTime(2026, 3, 18);   // a Wednesday
        private readonly DateRangeCalculator _calculator = new DateRangeCalculator { GetToday = () => Today };

        [Fact]
        public void APeriodsDatesMapBackToItsName()
        {
            foreach (DateRange range in Enum.GetValues(typeof(DateRange)))
            {
                var (from, to) = _calculator.DateRangeToDates(range);
                Assert.True(from <= to, range.ToString());
                if (range != DateRange.Custom)
                    Assert.Equal(range, _calculator.DatesToDateRange(from, to));
            }
            Assert.Equal((new DateTime(2026, 3, 1), Today), _calculator.DateRangeToDates(DateRange.MonthToDate));
            Assert.Equal((new DateTime(2026, 2, 1), new DateTime(2026, 2, 28)), _calculator.DateRangeToDates(DateRange.LastMonth));
            Assert.Equal((new DateTime(2027, 1, 1), new DateTime(2027, 12, 31)), _calculator.DateRangeToDates(DateRange.NextYear));
            // Dates that are no named period are a custom range.
            Assert.Equal(DateRange.Custom, _calculator.DatesToDateRange(new DateTime(2026, 3, 3), new DateTime(2026, 3, 10)));
        }

        [Fact]
        public void PreviousAndNextStepByThePeriodAndACustomRangeByItsLength()
        {
            Assert.Equal((new DateTime(2026, 2, 1), new DateTime(2026, 2, 18)), _calculator.PrevDates(new DateTime(2026, 3, 1), Today, DateRange.MonthToDate));
            Assert.Equal((new DateTime(2026, 1, 1), new DateTime(2026, 1, 31)), _calculator.PrevDates(new DateTime(2026, 2, 1), new DateTime(2026, 2, 28), DateRange.LastMonth));
            Assert.Equal((new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)), _calculator.NextDates(new DateTime(2026, 2, 1), new DateTime(2026, 2, 28), DateRange.LastMonth));
            Assert.Equal((new DateTime(2026, 2, 24), new DateTime(2026, 3, 3)), _calculator.PrevDates(new DateTime(2026, 3, 3), new DateTime(2026, 3, 10), DateRange.Custom));
            // A one-day custom range still moves, by a day.
            Assert.Equal((Today.AddDays(1), Today.AddDays(1)), _calculator.NextDates(Today, Today, DateRange.Custom));
        }
    }
}
