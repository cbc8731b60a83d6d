/*
 * Turns payment summaries into bar charts for the report. The constructor drops summaries whose
 * percentage is zero. BuildCharts uses the options and the count of the remaining summaries to
 * decide which charts to yield. The date-range and year-to-date charts both go through BuildChart,
 * which ranks at most ten summaries and pairs each bar value with a coloured legend entry.
 */
using System.Collections.Generic;
using System.Linq;

using Rallato.Common.Helpers;

using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.PaymentSummary.Models;

namespace Report.PaymentSummary
{
    internal class ChartSection
    {
        private readonly ReportOptionsData _options;
        private readonly IEnumerable<Summary> _summaries;
        private readonly IEnumerable<Summary> _summariesYTD;

        public ChartSection(ReportOptionsData options, IEnumerable<Summary> summaries, IEnumerable<Summary> summariesYTD)
        {
            _options = options;

            // purge all the items in the summaries enumerations that have 0.00% values since we don't want to display them on graphs
            _summaries = summaries.Where(s => s.PercentOfTotal != 0M);
            _summariesYTD = summariesYTD.Where(s => s.PercentOfTotal != 0M);
        }

        public IEnumerable<ChartData> BuildCharts()
        {
            if (_options.AreChartsIncluded)
            {
                // A chart needs at least two nonzero summaries, so with one or none nothing is
                // yielded; being an iterator, none of this runs until the result is enumerated.
                if (_summaries.Count() > 1)
                {
                    yield return BuildPaymentAmountsChart();
                }

                if (_options.AreYTDTotalsIncluded && (_summariesYTD.Count() > 1))
                {
                    yield return BuildPaymentAmountsYTDChart();
                }
            }
        }

        public ChartData BuildPaymentAmountsChart()
        {
            var chartName = "Payment Amounts by Type for Date Range";

            return BuildChart(chartName, _summaries);
        }

        public ChartData BuildPaymentAmountsYTDChart()
        {
            var chartName = "Payment Amounts by Type for Year-To-Date";

            return BuildChart(chartName, _summariesYTD);
        }

        private ChartData BuildChart(string name, IEnumerable<Summary> summaries)
        {
            // Highest percentage comes first, ties are ordered by label using natural ordering,
            // and Take(10) keeps at most ten entries.
            var topTen = summaries.OrderByDescending(s => s.PercentOfTotal).ThenBy(s => s.Label, new NaturalComparer()).Take(10).ToList();

            // The colour index is the entry's position in the ranked list, so colours run 0 to 9
            // by rank, and the legend shows the percentage formatted with "P".
            var colors = topTen.Select(s => new ChartLegendData(s.Label, ((uint)topTen.IndexOf(s))) { Value = s.PercentOfTotal.ToString("P") }).ToList();

            // The fraction is scaled by 100 for the "Percent" axis, so 0.25 becomes a bar of 25.
            var values = topTen.Select(s => s.PercentOfTotal * 100M).Cast<object>().ToArray();

            // The count is taken before the cut to ten, so twelve nonzero summaries give a title
            // ending in " (Top 10)".
            var chartName = name + (summaries.Count() > 10 ? " (Top 10)" : string.Empty);

            var chart = ChartDataBuilder.Bar().Build(chartName, "Percent", new[] { new ChartLegendData("Payment Type") }, values);

            chart.Colors = colors;

            return chart;
        }
    }
}
