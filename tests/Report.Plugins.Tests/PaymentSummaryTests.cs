using System;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.PaymentSummary;
using Report.PaymentSummary.Data;
using Report.PaymentSummary.Models;
using Xunit;

namespace Report.Plugins.Tests
{
    // The Payment Summary (109) as its report module joins it, from the payments of the practice database
    // to the report data that its template turns into HTML (the filter window is WPF).
    public class PaymentSummaryTests
    {
        [Fact]
        public void PaymentsOfTheRangeAreSummarizedByPaymentType()
        {
            const int guarantor = 990109;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.aging WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 6 AND defid = 241");
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.aging (guarid, billingtype) VALUES (?, 3)", guarantor);
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (6, 241, 'Cash payment')");
                    var financial = (short)EChartStatus.Financial;
                    void Row(EProcLogClass procLogClass, int defId, decimal amount, short authStatus, DateTime date) =>
                        Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, proclogclass, chartstatus, proccodeid, amt, authstatus, procdate, createdate) VALUES (?, ?, 'PTST', ?, ?, ?, ?, ?, ?, ?)",
                            guarantor, guarantor, (short)procLogClass, financial, defId, amount, authStatus, date, date);
                    Row(EProcLogClass.Payment, 241, -40, 0, new DateTime(2025, 3, 3));
                    Row(EProcLogClass.Payment, 241, -10, 0, new DateTime(2025, 3, 9));
                    Row(EProcLogClass.Insurance, 0, -75, 1, new DateTime(2025, 3, 5));
                    Row(EProcLogClass.Payment, 241, -99, 0, new DateTime(2025, 5, 1));

                    var options = new ReportOptionsData
                    {
                        Providers = new[] { "PTST" }, BillingTypes = new byte[] { 3 },
                        RangeStartDate = new DateTime(2025, 3, 1), RangeEndDate = new DateTime(2025, 3, 31), UseProcedureDate = true,
                    };
                    var unitOfWork = new UnitOfWork(connection);
                    var report = new PaymentSummaryReport(options, unitOfWork, new PracticeService(), new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    var summaries = data.SummarySections.Single().Summaries;
                    Assert.Equal(-50m, summaries.Single(s => s.Label == "Cash payment").AmountValue);
                    Assert.Equal(-75m, summaries.Single(s => s.Label == "Ins Electronic Payment").AmountValue);
                    Assert.Equal(2, summaries.Count);
                    Assert.Equal("Payment Summary", data.Header.Title);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
