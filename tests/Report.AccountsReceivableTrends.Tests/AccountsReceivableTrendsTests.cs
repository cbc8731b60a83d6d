using System;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.AccountsReceivableTrends;
using Report.AccountsReceivableTrends.Data;
using Report.AccountsReceivableTrends.Models;
using Report.Common.ReportBase;
using Report.Common.Services;
using ReportRendering;
using Xunit;

namespace Report.AccountsReceivableTrends.Tests
{
    // The Accounts Receivable Trends (101) as its report module joins it, from the ledger of the practice
    // database to the month-end agings that its template turns into HTML (the filter window is WPF).
    public class AccountsReceivableTrendsTests
    {
        [Fact]
        public void LedgerIsAgedAtEachMonthEndWithInitialBalanceAndWithoutBalanceForward()
        {
            const int guarantor = 990101;
            const string provider = "T101";
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Row(EChartStatus status, EProcLogClass procLogClass, int order, decimal amount, DateTime date, decimal bank0, decimal bank31, decimal bank61, decimal bank91) =>
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, proclogorder, amt, procdate, amtpriminspaid, amtsecinspaid, materialcost, labexpense, surfm) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0)",
                        guarantor, guarantor, provider, (short)status, (short)procLogClass, order, amount, date, bank0, bank31, bank61, bank91);
                Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", guarantor);
                try
                {
                    Row(EChartStatus.Completed, EProcLogClass.Procedure, 0, 100m, new DateTime(2025, 1, 10), 0, 0, 0, 0);
                    Row(EChartStatus.Financial, EProcLogClass.Payment, 0, -30m, new DateTime(2025, 2, 5), 0, 0, 0, 0);
                    // the initial balance (order 1) comes with its buckets; the balance forward (order 0) is left out
                    Row(EChartStatus.Financial, EProcLogClass.BalanceForward, 1, 60m, new DateTime(2024, 12, 31), 10, 20, 0, 30);
                    Row(EChartStatus.Financial, EProcLogClass.BalanceForward, 0, 999m, new DateTime(2025, 1, 1), 0, 0, 0, 0);

                    var options = new ReportOptionsData { Providers = new[] { provider }, MonthsIncluded = 3, EndingMonth = 3, EndingYear = 2025, AreChartsIncluded = true };
                    var unitOfWork = new UnitOfWork(connection);
                    var report = new AccountsReceivableTrendsReport(options, unitOfWork, new AgingsCalculationService(), new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    var months = data.Agings.Select(a => new[] { a.Bucket0To30Value, a.Bucket31To60Value, a.Bucket61To90Value, a.BucketOver90Value }).ToList();
                    Assert.Equal(new[] { 100m, 10m, 20m, 30m }, months[0]);
                    Assert.Equal(new[] { 0m, 110m, 20m, 0m }, months[1]);
                    Assert.Equal(new[] { 0m, 0m, 110m, 20m }, months[2]);
                    Assert.Equal(2, data.Charts.Count);

                    var html = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("<h3>Accounts Receivable Trends</h3>", html);
                    Assert.Contains(data.Agings[2].AgingDateLabel, html);
                }
                finally
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", guarantor);
                }
            }
        }
    }
}
