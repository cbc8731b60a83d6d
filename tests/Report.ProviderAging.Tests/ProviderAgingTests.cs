using System;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.ProviderAging.Data;
using Report.ProviderAging.Models;
using Report.ProviderAging.Services;
using ReportRendering;
using Xunit;

namespace Report.ProviderAging.Tests
{
    // The Provider Aging (185) as its report module joins it, from the ledger, patients and agings of the
    // practice database to the report data that its HTML and CSV templates turn into pages (the filter
    // window is WPF).
    public class ProviderAgingTests
    {
        [Fact]
        public void FamilyBalanceIsAgedByProviderWithPhoneNoteAndLastPayment()
        {
            const int guarantor = 990185, patient = 990186, address = 990185;
            const string provider = "T185";
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Row(int pat, EChartStatus status, EProcLogClass procLogClass, decimal amount, DateTime date) =>
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, proclogorder, amt, procdate, createdate, surfm) VALUES (?, ?, ?, ?, ?, 0, ?, ?, ?, 0)",
                        guarantor, pat, provider, (short)status, (short)procLogClass, amount, date, date);
                void Clean()
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", guarantor, patient);
                    Sql("DELETE FROM admin.address WHERE addrid = ?", address);
                    Sql("DELETE FROM admin.aging WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.fullnotes WHERE notetype = 16 AND noteid = ?", guarantor);
                    Sql("DELETE FROM admin.rsc WHERE rscid = ?", provider);
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname) VALUES (?, 1, 0, 'Molar', 'Max')", provider);
                    Sql("INSERT INTO admin.address (addrid, phone) VALUES (?, '5551234567')", address);
                    Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status, addrid, chartnum, privacyflags) VALUES (?, ?, 'Agingtest', 'Gail', 1, ?, 'CH185', 0), (?, ?, 'Agingtest', 'Pat', 1, ?, 'CH186', 1)",
                        guarantor, guarantor, address, patient, guarantor, address);
                    Sql("INSERT INTO admin.aging (guarid, billingtype, lastbillingdate) VALUES (?, 4, ?)", guarantor, new DateTime(2025, 5, 31));
                    Sql("INSERT INTO admin.fullnotes (notetype, noteid, notetext) VALUES (16, ?, 'Call after 5')", guarantor);
                    Row(patient, EChartStatus.Completed, EProcLogClass.Procedure, 300m, new DateTime(2025, 3, 1));
                    Row(guarantor, EChartStatus.Completed, EProcLogClass.Procedure, 80m, new DateTime(2025, 6, 1));
                    Row(guarantor, EChartStatus.Financial, EProcLogClass.Payment, -50m, new DateTime(2025, 6, 5));
                    // after the aging date: left out
                    Row(guarantor, EChartStatus.Completed, EProcLogClass.Procedure, 999m, new DateTime(2025, 6, 20));

                    var options = new ReportOptionsData
                    {
                        Providers = new[] { provider }, BillingTypes = new byte[] { 4 }, Date = new DateTime(2025, 6, 9), UseProcedureDate = true,
                        StartPatient = "Agingtest", EndPatient = "Agingtest", IsGroupingByProviderEnabled = true, IsGuarantorNoteIncluded = true,
                    };
                    var unitOfWork = new UnitOfWork(connection);
                    var report = new ProviderAgingReport(options, unitOfWork, new PaymentAgreementService(), new AgingsCalculationService(), new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    var family = data.Transactions.Single().Patients.Single();
                    Assert.Equal(330m, family.BalanceValue);
                    Assert.Equal("Call after 5", family.Note);
                    Assert.Equal("CH185", family.ChartNumber);
                    Assert.Equal(50m.ToString("C"), family.LastPatientPaymentValue);
                    Assert.Equal(50m.ToString("C"), family.Last30DaysPatientPaymentValue);
                    Assert.Equal(330m, data.GrandTotals.First().BalanceValue);

                    Assert.Contains("Call after 5", ReportHtml.Render(data, report.GetTemplate()));
                    options.IsCSVExport = true;
                    var csv = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("\"*Agingtest, Gail\"", csv);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
