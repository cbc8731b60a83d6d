/*
 * Builds the optional charts: a horizontal stacked bar chart of the aging buckets for each month,
 * and a pie chart of the overall bucket shares. Nothing is built unless charts are enabled and at
 * least one month has a nonzero bucket. Before charting, the bar values are adjusted so that
 * negative balances do not draw as negative stacks. Both charts reorder the palette the same way,
 * and the legend entries carry the matching palette positions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Report.AccountsReceivableTrends.Models;
using Report.Common.Models.Charts;

namespace Report.AccountsReceivableTrends
{
    internal class ChartsSection
    {
        private readonly ReportOptionsData _options;

        public ChartsSection(ReportOptionsData options)
        {
            _options = options;
        }

        public List<ChartData> BuildCharts(IReadOnlyCollection<MonthAgingsData> agingsData, AgingsData percentData)
        {
            var charts = new List<ChartData>();
            if (_options.AreChartsIncluded)
            {
                // When every month has all buckets at zero, the result stays empty and no charts
                // are produced.
                if (agingsData.Any(a => a.Bucket0To30Value != 0 || a.Bucket31To60Value != 0 || a.Bucket61To90Value != 0 || a.BucketOver90Value != 0))
                {
                    charts.Add(BuildAgedAccountsReceivableByMonthChart(agingsData));
                    charts.Add(BuildAverageARBalancesForMonthsChart(percentData));
                }
            }
            return charts;
        }

        private ChartData BuildAgedAccountsReceivableByMonthChart(IReadOnlyCollection<MonthAgingsData> agingsData)
        {
            var chartOptions = (BarChartOptions)BarChartOptions.Default;
            chartOptions.YAxis.Label = "Month";
            // The bar thickness depends on the number of months shown; see GetBarHeight.
            chartOptions.YAxis.BarPercentage = GetBarHeight();
            chartOptions.YAxis.DisplayGridLines = false;
            chartOptions.YAxis.MaxTicks = _options.MonthsIncluded;
            chartOptions.XAxis.Label = "A/R Amount";
            chartOptions.XAxis.DisplayTick = true;
            chartOptions.XAxis.DisplayGridTicks = true;
            chartOptions.XAxis.DisplayGridLines = true;
            chartOptions.IsHorizontal = true;
            var colors = chartOptions.Colors;
            // Series i is drawn in original palette colour 3, 0, 2 and 1 in turn, and the legend
            // below uses the same original indices.
            chartOptions.Colors = new[] { colors[3], colors[0], colors[2], colors[1] };
            var data = BuildDataForBarChart(agingsData);
            var data10 = ChartDataBuilder.Bar().Build("Aged Accounts Receivable by Month", agingsData.Select(t => t.AgingDate.ToString("MMM yyyy")).ToArray(), data, chartOptions);
            data10.Colors = new List<ChartLegendData>
            {
                new ChartLegendData("0-30 Days", 3),
                new ChartLegendData("31-60 Days", 0),
                new ChartLegendData("61-90 Days", 2),
                new ChartLegendData("Over 90 Days", 1),
            };
            return data10;
        }

        /// <summary>
        /// Turns each month into four bucket values, adjusts them in place, and returns one series
        /// per bucket, each holding the values for every month in order.
        /// </summary>
        private IEnumerable<IEnumerable> BuildDataForBarChart(IEnumerable<MonthAgingsData> agingsData)
        {
            var data = agingsData.Select(p => new decimal[] { p.Bucket0To30Value, p.Bucket31To60Value, p.Bucket61To90Value, p.BucketOver90Value }).ToArray();
            foreach (var item in data)
            {
                // A month with a negative total is shown as that total in the first bucket alone;
                // for example -80, 20, 0, 10 sums to -50 and becomes -50, 0, 0, 0.
                var sum = item.Sum();
                if (sum < 0)
                {
                    ApplyNegativeBucket(sum, item);
                }
                else if (item[0] < 0)
                {
                    // Otherwise a negative first bucket is offset by the later buckets, as traced
                    // in the method below.
                    ApplyNegativeBucket(item);
                }
            }
            // The arrays were changed in place above, so these lazy projections read the adjusted
            // values.
            return new List<IEnumerable>
                    {
                        data.Select(t => t[0]),
                        data.Select(t => t[1]),
                        data.Select(t => t[2]),
                        data.Select(t => t[3])
                    };
        }

        private void ApplyNegativeBucket(decimal sum, IList<decimal> buckets)
        {
            buckets[0] = sum;
            for (int i = 1; i < buckets.Count; i++)
            {
                buckets[i] = 0;
            }
        }

        /// <summary>
        /// Adds the later buckets to the first one by one, zeroing each until the running total is
        /// no longer negative, then stores that total and stops. For example, -50, 20, 40, 10 gives
        /// -30, so the second bucket becomes 0; then 10, so the third becomes 10; the result is
        /// -50, 0, 10, 10. The first bucket is left unchanged.
        /// </summary>
        private void ApplyNegativeBucket(IList<decimal> buckets)
        {
            var accumulation = buckets[0];
            for (int i = 1; i < buckets.Count; i++)
            {
                accumulation += buckets[i];
                if (accumulation < 0)
                {
                    buckets[i] = 0;
                }
                else
                {
                    buckets[i] = accumulation;
                    return;
                }
            }
        }

        /// <summary>
        /// Fewer months get thinner bars, e.g. 6 months gives 0.75. One month or more than 12 falls
        /// to the default of 0.95.
        /// </summary>
        private double GetBarHeight()
        {
            return _options.MonthsIncluded switch
            {
                2 => 0.5,
                3 => 0.6,
                4 => 0.65,
                5 => 0.7,
                6 => 0.75,
                7 => 0.77,
                8 => 0.8,
                9 => 0.82,
                10 => 0.85,
                11 => 0.87,
                12 => 0.9,
                _ => 0.95,
            };
        }

        /// <summary>
        /// The pie has one data set of the four shares from BuildPercentData, in the same bucket
        /// order as the legends.
        /// </summary>
        private ChartData BuildAverageARBalancesForMonthsChart(AgingsData percentData)
        {
            var legends = new[] {
                    new ChartLegendData("0-30 Days", 3),
                    new ChartLegendData("31-60 Days", 0),
                    new ChartLegendData("61-90 Days", 2),
                    new ChartLegendData("Over 90 Days", 1)
            };

            var data = new[]
            {
                    new[] {
                        percentData.Bucket0To30Value,
                        percentData.Bucket31To60Value,
                       percentData.Bucket61To90Value,
                       percentData.BucketOver90Value }
                };

            var chartOptions = (PieChartOptions)PieChartOptions.Default;
            var colors = chartOptions.Colors;
            chartOptions.Colors = new[] { colors[3], colors[0], colors[2], colors[1] };

            var chartData = ChartDataBuilder.Pie().Build("Average A/R Balances for Months", legends, data, chartOptions);

            return chartData;
        }
    }
}
