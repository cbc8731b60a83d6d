using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Models;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.ScheduledProductionForecast;
using Report.ScheduledProductionForecast.Data;
using Report.ScheduledProductionForecast.Models;
using ReportRendering;
using Xunit;

namespace Report.ScheduledProductionForecast.Tests
{
    // The Scheduled Production Forecast (261) as its report module joins it, from a provider's booked appointments
    // and monthly goal in the practice database to the HTML of its template (the filter window is WPF).
    public class ScheduledProductionForecastTests
    {
        [Fact]
        public void ScheduledProductionIsComparedWithTheProvidersGoal()
        {
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.appt WHERE apptid BETWEEN 990261 AND 990263");
                    Sql("DELETE FROM admin.totals WHERE provid = 'T261'");
                    Sql("DELETE FROM admin.rsc WHERE rscid = 'T261'");
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname) VALUES ('T261', 1, 0, 'Forecast', 'Fay')");
                    Sql("INSERT INTO admin.totals (provid, totalstype, yr, mon, begbalance) VALUES ('T261', 10, 2030, 3, 21000)");
                    // Two booked appointments; the third is broken and books nothing.
                    Sql("INSERT INTO admin.appt (apptid, provid, apptdate, timehr, timemin, apptlen, amt, apptbrokenclass) VALUES (990261, 'T261', ?, 9, 0, 60, 500, 0), (990262, 'T261', ?, 10, 0, 30, 250, 0), (990263, 'T261', ?, 11, 0, 30, 900, 1)",
                        new DateTime(2030, 3, 5), new DateTime(2030, 3, 6), new DateTime(2030, 3, 6));

                    var options = new ReportOptionsData
                    {
                        Providers = new[] { "T261" }, RangeStartDate = new DateTime(2030, 3, 4), RangeEndDate = new DateTime(2030, 3, 8),
                        AreProviderSectionsIncluded = true, AreMonthlyGoalsIncluded = true, IsScheduledVsNotScheduledChartIncluded = true,
                        IsScheduledVsGoalChartIncluded = true, IsProviderGoalsComparisonChartIncluded = true,
                    };
                    var unitOfWork = new UnitOfWork(connection);
                    var schedules = new DailyScheduleService();
                    var report = new ScheduledProductionForecastReport(options, unitOfWork, new PracticeGoalsAnalyzerService(unitOfWork, schedules), schedules, new DateService(), new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    // The practice's default week gives five 8-hour days; March 2030's goal of 21,000 over its 21 working days is
                    // 1,000 a day, against 750 booked in the range.
                    var provider = data.Providers.First();
                    Assert.Equal("T261", provider.ProviderId);
                    Assert.Equal(750m.ToString("C"), provider.Main.ScheduledAmount);
                    Assert.Equal(1000m.ToString("C"), provider.Main.GoalAmountPerDay);
                    Assert.Equal("2", provider.Main.NumberOfScheduledAppointments);
                    Assert.Equal(5, data.DailyData.Count());
                    Assert.Equal(500m.ToString("C"), data.DailyData.Single(d => d.Date == new DateTime(2030, 3, 5).ToShortDateString()).Amount);
                    Assert.Equal("21", data.MonthlyData.Single().Total.Days);

                    var html = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("<h3>Scheduled Production Forecast</h3>", html);
                    Assert.Contains("Monthly Goals: March 2030", html);
                }
                finally
                {
                    Clean();
                }
            }
        }

        [Fact]
        public void PracticeAmountPerAppointmentIsTheTotalOverAllAppointments()
        {
            // One appointment of 900 and three of 100: 1,200 over four appointments is 300, not 900 + 100.
            var day = new DateTime(2030, 3, 4);
            var schedule = new Dictionary<DateTime, int> { [day] = 480 };
            ProviderData Provider(string id, params decimal[] amounts) => new ProviderData(id, false, 4, day, day, day,
                amounts.Select(a => new Appointment { Date = day, Length = 30, Amount = a }).ToList(), schedule, new Dictionary<DateTime, GoalVarianceAmount>(), false);

            var practice = new ProviderData(4, day, day, schedule, new[] { Provider("A", 900m), Provider("B", 100m, 100m, 100m) });

            Assert.Equal(300m.ToString("C"), practice.Main.ScheduledAmountPerAppointment);
        }
    }
}
