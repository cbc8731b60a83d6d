using System;
using System.Linq;
using Ninject;
using Ninject.Parameters;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Models;
using Report.InsuranceTransactionAnalysis.Models;
using ReportRendering;
using Xunit;
using ReportData = Report.InsuranceTransactionAnalysis.Models.ReportData;

namespace Report.InsuranceTransactionAnalysis.Tests
{
    // The Insurance Transaction Analysis (104) as its report module joins it (the kernel of
    // InsuranceTransactionAnalysisModule hands the report its options and unit of work), from the claims and
    // their ledger rows in the practice database to the HTML of its template (the filter window is WPF).
    public class InsuranceTransactionAnalysisTests
    {
        [Fact]
        public void PrimaryClaimsSentInTheRangeAreTotalledPerCarrierWithTheirTransactions()
        {
            const int id = 990104;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", id);
                    Sql("DELETE FROM admin.claim WHERE guarid = ?", id);
                    Sql("DELETE FROM admin.aging WHERE guarid = ?", id);
                    Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", id, id + 2);
                    Sql("DELETE FROM admin.inscarrier WHERE insid = ?", id);
                    Sql("DELETE FROM admin.proccode WHERE proccodeid = ?", id);
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid = 1104");
                }
                void Row(int claimId, EChartStatus status, EProcLogClass procLogClass, int codeId, decimal amount, DateTime date) =>
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, claimid, chartstatus, proclogclass, proccodeid, amt, procdate, authstatus, checknum, toothrangestart, toothrangeend) VALUES (?, ?, 'T104', ?, ?, ?, ?, ?, ?, 0, '5521', 8, 8)",
                        id, id, claimId, (short)status, (short)procLogClass, codeId, amount, date);
                Clean();
                try
                {
                    Sql("INSERT INTO admin.inscarrier (insid, insflag, insconame, groupname, groupnum) VALUES (?, 0, 'TEST DENTAL CO', 'Group A', 'G-104')", id);
                    // the patient and the insured subscriber of her claims
                    Sql("INSERT INTO admin.patient (patid, guarid, status, firstname, lastname, mi, birthdate) VALUES (?, ?, 1, 'Ann', 'Claimant', 'B', ?), (?, ?, 1, 'Sam', 'Subscriber', 'C', ?)",
                        id, id, new DateTime(2010, 5, 6), id + 2, id, new DateTime(1980, 7, 8));
                    Sql("INSERT INTO admin.aging (guarid, billingtype) VALUES (?, 3)", id);
                    Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, treatmentarea, addtlcodesflag) VALUES (?, 'T2740', 'Crown', 1, 0)", id);
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 1104, 'Insurance write-off')");
                    // the primary claim and a secondary claim of the same carrier, both sent in March
                    foreach (var (claimId, insType) in new[] { (id, 0), (id + 1, 1) })
                        Sql("INSERT INTO admin.claim (claimid, guarid, patid, insid, instype, status, datesent, datereceived, dateofclaim, renderprovid, totalbilled, est, secinsid, primclaimid, partialpaidflag, insuredid) VALUES (?, ?, ?, ?, ?, 2, ?, ?, ?, 'T104', 250, 200, 0, 0, false, ?)",
                            claimId, id, id, id, insType, new DateTime(2025, 3, 3), new DateTime(2025, 3, 20), new DateTime(2025, 3, 3), id + 2);
                    Row(id, EChartStatus.Completed, EProcLogClass.Procedure, id, 250m, new DateTime(2025, 3, 3));
                    Row(id, EChartStatus.Financial, EProcLogClass.Payment, id + 2, -180m, new DateTime(2025, 3, 20));
                    Row(id, EChartStatus.Financial, EProcLogClass.Adjustment, 1104, -20m, new DateTime(2025, 3, 20));
                    Row(id + 1, EChartStatus.Financial, EProcLogClass.Payment, id, -40m, new DateTime(2025, 3, 25));

                    var options = new ReportOptionsData
                    {
                        SelectedProviders = { new Provider("T104") }, SelectedBillingTypes = { new BillingType { Id = 3 } },
                        UseDentalInsurancePlan = true, ClaimDateRange = ClaimDateRange.Sent,
                        DateStart = new DateTime(2025, 3, 1), DateEnd = new DateTime(2025, 3, 31), ItemizeClaims = true, IncludeClaimTransactions = true,
                    };
                    var kernel = new StandardKernel(new InsuranceTransactionAnalysisModule());
                    var report = kernel.Get<InsuranceTransactionAnalysisReport>(new ConstructorArgument("options", options));

                    var data = (ReportData)report.Generate();

                    var claim = data.Carriers.Single(c => c.CarrierName == "TEST DENTAL CO").Claims.Single();
                    Assert.Equal(250m, claim.BilledValue);
                    Assert.Equal(-180m, claim.PaidValue);
                    Assert.Equal(-20m, claim.CreditAdjustmentsValue);
                    Assert.Equal(50m, claim.NetAmountValue);
                    Assert.Equal(1, claim.Payments);
                    Assert.Equal("none", claim.Secondary);
                    Assert.Equal("8", claim.Transactions.Single(t => t.Code == "T2740").Tooth);
                    Assert.Equal(1, data.GrandTotal.Received);

                    var html = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("<h3>Dental Insurance Transaction Analysis</h3>", html);
                    Assert.Contains("TEST DENTAL CO, Group A (G-104)", html);
                    Assert.Contains("Insurance Check Payment", html);
                    Assert.Contains("Subscriber, Sam C", html);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
