using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist.Repository;
using Rallato.PORep.Practice;
using Report.Common.Calculators;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.Services;
using Xunit;

namespace Report.Common.Tests
{
    // Report.Common's logic under its WPF views: the summaries, chart data and goal analysis that the
    // Report Manager's HTML reports (117, 109, 046, ...) build their pages from.
    public class ReportCommonTests
    {
        class Adjustment : IAdjustmentSummaryTransaction
        {
            public decimal Amount { get; set; }
            public string ProviderId { get; set; }
            public EProcLogClass ProcedureClass { get; set; }
            public byte DefinitionId { get; set; }
            public DateTime ProcedureDate { get; set; }
            public DateTime EntryDate { get; set; }
            public string Description { get; set; }
            public bool IsChargeAdjustment { get; set; }
            public bool IsFinanceOrLateCharge { get; set; }
        }

        [Fact]
        public void AdjustmentSummaryGroupsByTypeThenProvider()
        {
            var adjustments = new[]
            {
                new Adjustment { Amount = 30m, ProviderId = "DR1", DefinitionId = 5, Description = "+Courtesy" },
                new Adjustment { Amount = 10m, ProviderId = "DR2", DefinitionId = 5, Description = "+Courtesy" },
                new Adjustment { Amount = 60m, ProviderId = "DR1", DefinitionId = 7, Description = "Write off" },
            };
            var providers = new[] { new Provider("DR1") { LastName = "Smith" }, new Provider("DR2") { IsInactive = true } };
            var calculator = new AdjustmentsSummary<Adjustment>(new[] { 5 }) { SubCalculator = new ProvidersSummary<Adjustment>(providers) };

            var summaries = calculator.Summarize(adjustments).OrderBy(s => s.SortId).ToList();

            Assert.Equal(new[] { "[P]+Courtesy", "[C]Write off" }, summaries.Select(s => s.Label));
            Assert.Equal(40m, summaries[0].AmountValue);
            Assert.Equal((40m / 100m).ToString("P"), summaries[0].Percent);
            Assert.Equal(new[] { "DR1", "DR2<I>" }, summaries[0].Items.Select(i => i.Label).OrderBy(t => t));
        }

        [Fact]
        public void BarChartScriptCarriesLabelsAndData()
        {
            var chart = new BarChartDataBuilder().Build("Payments by type", new[] { "Cash", "Check" }, new object[] { 120.5m, 80m }, BarChartOptions.Default);

            Assert.Equal("PaymentsbytypeId", chart.CanvasId);
            Assert.Contains("document.getElementById('PaymentsbytypeId')", chart.Script);
            Assert.Contains("labels: ['Cash','Check']", chart.Script);
            Assert.Contains("120.5", chart.Script);
            Assert.DoesNotContain("/*#", chart.Script);
        }

        [Fact]
        public void BarChartTakesAnEmptyLaterSeries()
        {
            var data = new List<IEnumerable> { new object[] { 120.5m, 80m }, new object[0] };
            var chart = new BarChartDataBuilder().Build("Payments by type", new[] { "Cash", "Check" }, data, BarChartOptions.Default);

            Assert.Contains("120.5", chart.Script);
        }

        /// <summary>
        /// A month's goal (admin.totals, type 10) spread over the practice's working days and set
        /// against the production of each day, as the Practice Goals Analysis (046) gathers it.
        /// </summary>
        [Fact]
        public void PracticeGoalsAreSpreadOverWorkingDays()
        {
            const string provider = "GTST";
            var nine = new TimeSpan(9, 0, 0);
            var five = new TimeSpan(17, 0, 0);
            var practice = new PracticeSchedule
            {
                Monday_start_time1 = nine, Monday_end_time1 = five, Tuesday_start_time1 = nine, Tuesday_end_time1 = five,
                Wednesday_start_time1 = nine, Wednesday_end_time1 = five, Thursday_start_time1 = nine, Thursday_end_time1 = five,
                Friday_start_time1 = nine, Friday_end_time1 = five,
            };
            using (var connection = Manager.GetNewConnection())
            {
                connection.ExecuteSQLNonQuery("DELETE FROM admin.totals WHERE totalstype = 10 AND provid = ?", new[] { new SPParamTuple("@p", provider) });
                connection.ExecuteSQLNonQuery("INSERT INTO admin.totals (totalstype, provid, yr, mon, begbalance) VALUES (10, ?, 2025, 3, 2100)", new[] { new SPParamTuple("@p", provider) });
                try
                {
                    var unitOfWork = new PersistentUnitOfWork(connection);
                    var service = new PracticeGoalsAnalyzerService(unitOfWork, new DailyScheduleService());
                    var production = new IProduction[] { new Appointment { Provider = provider, Date = new DateTime(2025, 3, 3), Amount = 150m } };

                    var result = service.AnalyzePracticeGoals(
                        new PracticeGoalsAnalyzerOptions(new[] { provider }, new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), false),
                        production, new[] { new WeekSchedule(practice) })[provider];

                    // March 2025 has 21 weekdays: 2100 / 21 = 100 a working day, nothing on weekends.
                    Assert.Equal(100m, result[new DateTime(2025, 3, 3)].GoalValue);
                    Assert.Equal(150m, result[new DateTime(2025, 3, 3)].AmountValue);
                    Assert.Equal(50m, result[new DateTime(2025, 3, 3)].VarianceValue);
                    Assert.Equal(0m, result[new DateTime(2025, 3, 1)].GoalValue);
                    Assert.Equal(2100m, result.Values.Sum(v => v.GoalValue));
                }
                finally
                {
                    connection.ExecuteSQLNonQuery("DELETE FROM admin.totals WHERE totalstype = 10 AND provid = ?", new[] { new SPParamTuple("@p", provider) });
                }
            }
        }
    }
}
