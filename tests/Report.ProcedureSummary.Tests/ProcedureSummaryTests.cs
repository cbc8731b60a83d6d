using System;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.ReportBase;
using Report.ProcedureSummary.Data;
using Report.ProcedureSummary.Models;
using Xunit;

namespace Report.ProcedureSummary.Tests
{
    // The Procedure Summary (230) as its report module joins it, from the completed procedures of the
    // practice database to the report data that its template turns into HTML (the filter window is WPF).
    public class ProcedureSummaryTests
    {
        [Fact]
        public void CompletedProceduresOfTheRangeAreSummarizedByCategoryAndCode()
        {
            const int guarantor = 990230;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.aging WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.proccode WHERE proccodeid IN (990231, 990232)");
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 16 AND defid = 23");
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.aging (guarid, billingtype) VALUES (?, 3)", guarantor);
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (16, 23, 'Preventive')");
                    Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, category, multicode, condition) VALUES (990231, 'T1110', 'Prophy', 23, 0, 0), (990232, 'T1208', 'Fluoride', 23, 0, 0)");
                    var completed = (short)EChartStatus.Completed;
                    foreach (var row in new[] { Tuple.Create(990231, 60m, 3), Tuple.Create(990231, 60m, 4), Tuple.Create(990232, 30m, 5), Tuple.Create(990232, 99m, 40) })
                        Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proccodeid, amt, procdate, createdate) VALUES (?, ?, 'PTST', ?, ?, ?, ?, ?)",
                            guarantor, guarantor, completed, row.Item1, row.Item2, new DateTime(2025, 3, 1).AddDays(row.Item3), new DateTime(2025, 3, 1).AddDays(row.Item3));

                    var options = new ReportOptionsData
                    {
                        Providers = new[] { "PTST" }, BillingTypes = new byte[] { 3 }, Categories = new byte[] { 23 },
                        RangeStartDate = new DateTime(2025, 3, 1), RangeEndDate = new DateTime(2025, 3, 31), UseProcedureDate = true,
                        AreProcedureCodeTotalIncluded = true, AreChartsIncluded = true,
                    };
                    var unitOfWork = new UnitOfWork(connection);
                    var report = new ProcedureSummaryReport(options, unitOfWork, new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    var category = data.Categories.Single();
                    Assert.Equal("Preventive", category.CompletedProcedures.Title);
                    Assert.Equal("3", category.CompletedProcedures.Quantity);
                    Assert.Equal(150m.ToString("N"), category.CompletedProcedures.Total);
                    Assert.Equal(2, category.Procedures.Count);
                    Assert.Equal(120m.ToString("N"), category.Procedures.Single(p => p.Id == 990231).CompletedProcedures.Total);
                    Assert.Single(data.Charts);
                    Assert.Equal("Procedure Summary", data.Header.Title);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
