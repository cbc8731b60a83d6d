using System;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.AdjustmentSummary;
using Report.AdjustmentSummary.Data;
using Report.AdjustmentSummary.Models;
using Report.Common.ReportBase;
using Report.Common.Services;
using Xunit;

namespace Report.AdjustmentSummary.Tests
{
    // The Adjustment Summary (117) as its report module joins it, from the adjustments of the practice
    // database to the report data that its template turns into HTML (the filter window is WPF).
    public class AdjustmentSummaryTests
    {
        [Fact]
        public void AdjustmentsOfTheRangeAreSummarizedByType()
        {
            const int guarantor = 990117;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.aging WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid IN (231, 232)");
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.aging (guarid, billingtype) VALUES (?, 3)", guarantor);
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 231, '+Courtesy fee'), (9, 232, 'Write off')");
                    var adjustment = (short)EProcLogClass.Adjustment;
                    var financial = (short)EChartStatus.Financial;
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, proclogclass, chartstatus, proccodeid, amt, procdate, createdate) VALUES (?, ?, 'ATST', ?, ?, 231, 30, ?, ?)", guarantor, guarantor, adjustment, financial, new DateTime(2025, 3, 3), new DateTime(2025, 3, 3));
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, proclogclass, chartstatus, proccodeid, amt, procdate, createdate) VALUES (?, ?, 'ATST', ?, ?, 232, -20, ?, ?)", guarantor, guarantor, adjustment, financial, new DateTime(2025, 3, 4), new DateTime(2025, 3, 4));
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, proclogclass, chartstatus, proccodeid, amt, procdate, createdate) VALUES (?, ?, 'ATST', ?, ?, 232, -99, ?, ?)", guarantor, guarantor, adjustment, financial, new DateTime(2025, 5, 1), new DateTime(2025, 5, 1));

                    var options = new ReportOptionsData
                    {
                        Providers = new[] { "ATST" }, BillingTypes = new byte[] { 3 },
                        RangeStartDate = new DateTime(2025, 3, 1), RangeEndDate = new DateTime(2025, 3, 31), UseProcedureDate = true,
                    };
                    var unitOfWork = new UnitOfWork(connection);
                    var report = new AdjustmentSummaryReport(options, unitOfWork, OptionsProvider.INF, new PracticeService(), new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    var charges = data.SummarySections.Single(s => s.Title == "Charges").Summaries;
                    var credits = data.SummarySections.Single(s => s.Title == "Credits").Summaries;
                    Assert.Equal(30m, charges.Single().AmountValue);
                    Assert.EndsWith("+Courtesy fee", charges.Single().Label);
                    Assert.Equal(-20m, credits.Single().AmountValue);
                    Assert.Equal("Adjustment Summary", data.Header.Title);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
