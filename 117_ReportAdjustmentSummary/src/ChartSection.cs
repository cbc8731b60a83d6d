/*
 * Turns the four summary lists into bar charts of each adjustment's share of its total, in a fixed
 * order: period charges, period credits, YTD charges, YTD credits. A list with fewer than two
 * non-zero entries yields no chart and is left out, so the result holds zero to four charts.
 */
using Rallato.Common.Helpers;
using Report.Common.Models;
using Report.Common.Models.Charts;
using System.Collections.Generic;
using System.Linq;

namespace Report.AdjustmentSummary
{
    public class ChartSection
    {
        public List<ChartData> BuildCharts(IEnumerable<Summary> charges, IEnumerable<Summary> ytdCharges, IEnumerable<Summary> credits, IEnumerable<Summary> ytdCredits)
        {
            var charts = new List<ChartData>();

            ChartData chartData = BuildChart(charges, "Charge Adjustment Amounts by Type for Date Range");

            if (chartData != null)
            {
                charts.Add(chartData);
            }

            chartData = BuildChart(credits, "Credit Adjustment Amounts by Type for Date Range");

            if (chartData != null)
            {
                charts.Add(chartData);
            }

            chartData = BuildChart(ytdCharges, "Charge Adjustment Amounts by Type for Year-to-Date");

            if (chartData != null)
            {
                charts.Add(chartData);
            }

            chartData = BuildChart(ytdCredits, "Credit Adjustment Amounts by Type for Year-to-Date");

            if (chartData != null)
            {
                charts.Add(chartData);
            }

            return charts;
        }

        private ChartData BuildChart(IEnumerable<Summary> transactions, string title)
        {
            // Entries with a zero share are dropped before counting, so they never appear as bars.
            List<Summary> summaries = transactions.Where(p => p.PercentOfTotal != decimal.Zero).ToList();

            // Fewer than two non-zero entries gives null, which BuildCharts skips.
            if (summaries.Count < 2)
            {
                return null;
            }

            BarChartOptions options = BarChartOptions.Default;
            options.IsGridCustomColors = true;
            // For example, 12 non-zero entries show the top 10 and add " (Top 10)" to the title,
            // while exactly 10 entries show all of them without the suffix.
            bool isDataSliced = summaries.Count > 10;

            // Entries with equal shares are ordered by SortId in natural order.
            IEnumerable<Summary> data = summaries
                .OrderByDescending(t => t.PercentOfTotal)
                .ThenBy(t => t.SortId, new NaturalComparer())
                .Take(10);

            // Shares are fractions, scaled by 100 for the percent axis, so 0.25 plots as 25.
            ChartData result = ChartDataBuilder.Bar()
                .Build($"{title}{(isDataSliced ? " (Top 10)" : string.Empty)}", "Percent", new[] { new ChartLegendData("Adjustment Type") }, new[] { data.Select(t => t.PercentOfTotal * (decimal)100) }, options);

            uint idx = 0;
            // idx counts up as ToList enumerates, so legend entries are numbered 0, 1, 2 and
            // onward in bar order.
            result.Colors = data.Select(t => new ChartLegendData(t.Label, t.PercentOfTotal.ToString("P"), idx++)).ToList();

            return result;
        }
    }
}
