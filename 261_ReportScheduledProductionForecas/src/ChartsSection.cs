/*
 * Turns a report's daily totals, its All Providers hours and its per-provider monthly goals into
 * pie and bar chart data. FromReportData pulls these three inputs out of ReportData and hands them
 * to the constructor. BuildCharts then checks the report options against the data and calls a
 * Build method only for charts that are both requested and have something nonzero to show. Each
 * Build method reads only the fields set at construction, formats legend text as currency or
 * percent, and passes the values to ChartDataBuilder.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Report.Common.Models.Charts;
using Report.ScheduledProductionForecast.Models;

#endregion

namespace Report.ScheduledProductionForecast
{
    internal class ChartsSection
    {

        /// <summary>
        /// Holds the daily totals: scheduled and not-scheduled durations, plus scheduled and goal
        /// amounts.
        /// </summary>
        private readonly IDailyAnalysisDataSource _dailyAnalysisDataSource;

        /// <summary>
        /// Estimated amount for unscheduled time, used only as the Not Scheduled legend sub-label.
        /// </summary>
        private readonly decimal _estimatedAmount;

        /// <summary>
        /// Goal per provider id, summed over all months; may be empty.
        /// </summary>
        private readonly IReadOnlyDictionary<string, decimal> _providersGoals;

        public ChartsSection(IDailyAnalysisDataSource dailyAnalysisDataSource, decimal estimatedAmount, IReadOnlyDictionary<string, decimal> providersGoals)
        {
            this._dailyAnalysisDataSource = dailyAnalysisDataSource;
            this._estimatedAmount = estimatedAmount;
            this._providersGoals = providersGoals;
        }

        public static ChartsSection FromReportData(ReportData reportData)
        {
            // The All Providers entry is required because its hours supply the estimated amount,
            // so a report without one fails here.
            var allProvidersSection = reportData.Providers.FirstOrDefault(p => p.IsAllProvidersData) ?? throw new InvalidOperationException("Report data does not contain All Providers Section");
            // Goals for the same provider in different months are added, e.g. 1000 and 1500 give
            // 2500. Without monthly data the dictionary is empty, which later suppresses the goals
            // chart.
            var providersGoals = reportData.MonthlyData != null ? reportData.MonthlyData.SelectMany(m => m.Providers).GroupBy(p => p.ProviderId).ToDictionary(g => g.Key, g => g.Sum(v => v.GoalValue)) : new Dictionary<string, decimal>();

            return new ChartsSection(reportData.DailyTotal, allProvidersSection.Hours.PotentialProductionForTimeNotScheduledValue, providersGoals);
        }

        /// <summary>
        /// Yields lazily, so the conditions are checked as the caller enumerates; at most three
        /// charts, always in this order.
        /// </summary>
        public IEnumerable<ChartData> BuildCharts(ReportOptionsData options)
        {
            if (options.IsScheduledVsNotScheduledChartIncluded && (this._dailyAnalysisDataSource.Scheduled.TotalHours > 0 || this._dailyAnalysisDataSource.NotScheduled.TotalHours.IsNotZero()))
                yield return this.BuildScheduledHoursVSNotScheduledHoursChart();

            if (options.IsScheduledVsGoalChartIncluded && (this._dailyAnalysisDataSource.GoalAmount != 0 || this._dailyAnalysisDataSource.ScheduledAmount != 0))
                yield return this.BuildScheduledAmountVSGoalAmountChart();

            // Needs at least one nonzero goal, so the pie never receives only zero slices.
            if (options.IsProviderGoalsComparisonChartIncluded && this._providersGoals.Any() && !this._providersGoals.All(g => g.Value == 0))
                yield return this.BuildProviderGoalsComparisonChart();
        }

        /// <summary>
        /// Legend hours are truncated to whole hours and followed by the minutes component, so 2.5
        /// hours reads as 2 hours 30 minutes.
        /// </summary>
        public ChartData BuildScheduledHoursVSNotScheduledHoursChart()
        {
            var legendsData = new[]
            {
                new ChartLegendData($"Scheduled: {Math.Truncate(this._dailyAnalysisDataSource.Scheduled.TotalHours):0} hours {this._dailyAnalysisDataSource.Scheduled:%m} minutes") { SubLabel = $"Scheduled amount: {this._dailyAnalysisDataSource.ScheduledAmount:C}" },
                new ChartLegendData($"Not Scheduled: {Math.Truncate(this._dailyAnalysisDataSource.NotScheduled.TotalHours):0} hours {this._dailyAnalysisDataSource.NotScheduled:%m} minutes")
                {
                    SubLabel = $"Estimated amount: {this._estimatedAmount:C}"
                }
            };

            var totalHours = this._dailyAnalysisDataSource.Scheduled.TotalHours + this._dailyAnalysisDataSource.NotScheduled.TotalHours;

            // Slices are shares of the combined hours, e.g. 6 scheduled and 2 not scheduled give
            // 0.75 and 0.25.
            var chartValues = new[] { this._dailyAnalysisDataSource.Scheduled.TotalHours / totalHours, this._dailyAnalysisDataSource.NotScheduled.TotalHours / totalHours };

            return ChartDataBuilder.Pie().Build("Scheduled Hours vs Not Scheduled Hours for range", legendsData, chartValues);
        }

        public ChartData BuildProviderGoalsComparisonChart()
        {
            // Zero goals are dropped and the rest are sorted largest first, so the ten biggest get
            // their own slices.
            var providerGoals = this._providersGoals.Where(g => g.Value != 0).OrderByDescending(g => g.Value).ToList();

            var filteredProvidersData = providerGoals.Take(10);

            // The total covers every provider, so once Others is added the slices share one
            // denominator.
            var totalGoals = this._providersGoals.Sum(g => g.Value);

            var legendsData = filteredProvidersData.Select(g => new ChartLegendData(g.Key) { MiddleValue = g.Value.ToString("C") }).ToList();

            // Each slice is a provider's share of the total, e.g. goals 300 and 100 give 0.75 and
            // 0.25.
            var chartValues = filteredProvidersData.Select(g => totalGoals != 0 ? g.Value / totalGoals : 1).ToList();

            // Providers past the tenth are merged into a single Others slice.
            if (providerGoals.Count > 10)
            {
                var restProvidersData = providerGoals.Skip(10);
                chartValues.Add(totalGoals != 0 ? restProvidersData.Sum(g => g.Value) / totalGoals : 1);
                legendsData.Add(new ChartLegendData("Others") { MiddleValue = restProvidersData.Sum(g => g.Value).ToString("C") });
            }

            // The Total legend has no slice of its own; it shows the sum of all goals with a fixed
            // 100%.
            legendsData.Add(new ChartLegendData("Total") { IsTotal = true, MiddleValue = this._providersGoals.Sum(g => g.Value).ToString("C"), Value = 1.ToString("P0") });

            return ChartDataBuilder.Pie().Build("Provider Goals Comparison", legendsData, chartValues);
        }

        public ChartData BuildScheduledAmountVSGoalAmountChart()
        {
            // Scheduled amount as a fraction of the goal, e.g. 45,000 against 60,000 gives 0.75. A
            // zero goal counts as 1.
            var percentage = this._dailyAnalysisDataSource.GoalAmount != 0 ? this._dailyAnalysisDataSource.ScheduledAmount / this._dailyAnalysisDataSource.GoalAmount : 1;
            // Both bars are in percent: the scheduled bar is the fraction times 100, e.g. 75, and
            // the goal bar is always 100.
            var chartValues = new object[] { percentage * 100, 100m };

            var barChartProperties = BarChartOptions.Default;
            barChartProperties.XAxis.BarPercentage = 0.55;
            barChartProperties.YAxis.Label = "Percent";
            var chartData = ChartDataBuilder
                .Bar()
                .Build("Scheduled Amount vs Goal Amount for range", Array.Empty<string>(), chartValues, barChartProperties);
            // The legend entries follow the order of the bar values, scheduled first and goal
            // second.
            chartData.Colors = new List<ChartLegendData>
            {
                new ChartLegendData($"Scheduled Amount: {this._dailyAnalysisDataSource.ScheduledAmount:C}", 0u)
                {
                    SubLabel = $"Scheduled percentage of Goal: {percentage:P}",
                },
                new ChartLegendData($"Goal Amount: {this._dailyAnalysisDataSource.GoalAmount:C}", 1u),
            };

            return chartData;
        }
    }
}
