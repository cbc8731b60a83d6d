using System;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.ReportBase;
using Report.ContinuingCareStatistics;
using Report.ContinuingCareStatistics.Data;
using Report.ContinuingCareStatistics.Models;
using ReportRendering;
using Xunit;

namespace Report.ContinuingCareStatistics.Tests
{
    // The Continuing Care Statistics (202) as its report module joins it, from the active patients and their
    // pending continuing care to the HTML that its template makes (the filter window is WPF).
    public class ContinuingCareStatisticsTests
    {
        [Fact]
        public void ActivePatientsAreCountedWithAndWithoutContinuingCareAndAppointments()
        {
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.recallpending WHERE patid BETWEEN 990202 AND 990205");
                    Sql("DELETE FROM admin.patient WHERE patid BETWEEN 990202 AND 990205");
                    Sql("DELETE FROM admin.recalltype WHERE patid = 0 AND recallid IN (902, 903)");
                    Sql("DELETE FROM admin.appt WHERE apptid = 990202");
                    Sql("DELETE FROM admin.provider_view WHERE provid = 'T202'");
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.provider_view (provid, lastname, firstname, inactive) VALUES ('T202', 'Recall', 'Rita', false)");
                    Sql("INSERT INTO admin.recalltype (recallid, patid, name, descript) VALUES (902, 0, 'PROPHY', 'Prophylaxis'), (903, 0, 'PERIO', 'Perio maintenance')");
                    // 990205 is inactive: not counted.
                    foreach (var (id, status) in new[] { (990202, 1), (990203, 1), (990204, 1), (990205, 3) })
                        Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status, provid1) VALUES (?, ?, 'Recall', 'Pat', ?, 'T202')", id, id, status);
                    Sql("INSERT INTO admin.appt (apptid, patid, apptdate, provid) VALUES (990202, 990202, ?, 'T202')", new DateTime(2025, 3, 15));
                    Sql("INSERT INTO admin.recallpending (patid, guarid, recallid, duedate, provtype, provid, apptid) VALUES (990202, 990202, 902, ?, 1, '', 990202), (990203, 990203, 903, ?, 1, '', 0), (990205, 990205, 902, ?, 1, '', 0)",
                        new DateTime(2025, 3, 20), new DateTime(2025, 4, 5), new DateTime(2025, 3, 25));

                    var options = new ReportOptionsData
                    {
                        Date = new DateTime(2025, 3, 10), Providers = new[] { "T202" }, CCTypes = new short[] { 902, 903 },
                        AreGeneralStatisticsIncluded = true, AreGeneralStatisticsChartsIncluded = true,
                        AreCCDueByMonthIncluded = true, AreCCDueByMonthChartsIncluded = true, CCDueByMonthNumber = 3,
                        IsCCComparisonIncluded = true, AreCCComparisonChartsIncluded = true,
                    };
                    var unitOfWork = new UnitOfWork(connection);
                    var report = new ContinuingCareStatisticsReport(options, unitOfWork, new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    Assert.Equal(new[] { "3", "2", "1" }, data.GeneralStatistic.PatientData.Select(r => r.Total));
                    Assert.Equal(new[] { "2", "1", "1" }, data.GeneralStatistic.ContinuingCareData.Select(r => r.Total));
                    Assert.Equal(new[] { "1", "1", "0" }, data.CCDueByMonth.Records.Select(r => r.TotalCCDue));
                    Assert.Equal("1", data.CCDueByMonth.Records[0].TotalNumberScheduled);
                    Assert.Equal(new[] { "PERIO", "PROPHY" }, data.ComparisonByType.ContinuingCareData.Select(r => r.CCName));

                    var html = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("<h3>Continuing Care Statistics</h3>", html);
                    Assert.Contains("Perio maintenance", html);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
