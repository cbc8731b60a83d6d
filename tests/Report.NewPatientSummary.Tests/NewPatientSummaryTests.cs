using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.NewPatientSummary.Data;
using Report.NewPatientSummary.Models;
using ReportRendering;
using Xunit;

namespace Report.NewPatientSummary.Tests
{
    // The New Patient Summary (190) as its report module joins it, from the new patients, their referrals
    // and ledger in the practice database to the report data that its template turns into HTML (the
    // filter window is WPF).
    public class NewPatientSummaryTests
    {
        [Fact]
        public void NewPatientsOfTheRangeAreGroupedByReferralWithTheirProductionAndPayments()
        {
            const int family = 990190, child = 990191, referrer = 990192, old = 990193, doctor = 990190;
            const string provider = "T190";
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Row(int pat, EChartStatus status, EProcLogClass procLogClass, decimal amount, int procCodeId) =>
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, amt, proccodeid, procdate, createdate) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)",
                        family, pat, provider, (short)status, (short)procLogClass, amount, procCodeId, new DateTime(2025, 4, 10), new DateTime(2025, 4, 10));
                void Clean()
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", family);
                    Sql("DELETE FROM admin.refacts WHERE patid IN (?, ?)", family, child);
                    Sql("DELETE FROM admin.referral WHERE refid = ?", doctor);
                    Sql("DELETE FROM admin.patient WHERE patid IN (?, ?, ?, ?)", family, child, referrer, old);
                    Sql("DELETE FROM admin.aging WHERE guarid IN (?, ?)", family, old);
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.aging (guarid, billingtype) VALUES (?, 2), (?, 2)", family, old);
                    Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status, provid1, firstvisit, birthdate) VALUES (?, ?, 'Newton', 'Nora', 1, ?, ?, ?), (?, ?, 'Newton', 'Ned', 1, ?, ?, ?), (?, ?, 'Olden', 'Otto', 1, ?, ?, ?)",
                        family, family, provider, new DateTime(2025, 4, 2), new DateTime(1980, 1, 1),
                        child, family, provider, new DateTime(2025, 4, 3), new DateTime(2015, 1, 1),
                        old, old, provider, new DateTime(2024, 1, 3), new DateTime(1970, 1, 1));
                    Sql("INSERT INTO admin.patient (patid, lastname, firstname, status) VALUES (?, 'Ref', 'Rosa', 1)", referrer);
                    Sql("INSERT INTO admin.referral (refid, reftype, lastname, firstname, title, nonpersonflag) VALUES (?, 1, 'Carter', 'Ann', 'Dr.', false)", doctor);
                    Sql("INSERT INTO admin.refacts (refid, patid, refactstype, refbytype, refactdate) VALUES (?, ?, 0, 1, ?), (?, ?, 0, 0, ?)",
                        doctor, family, new DateTime(2025, 4, 1), referrer, child, new DateTime(2025, 4, 2));
                    Row(family, EChartStatus.Completed, EProcLogClass.Procedure, 120m, 0);
                    Row(family, EChartStatus.TreatmentPlanA, EProcLogClass.Procedure, 400m, 0);
                    Row(family, EChartStatus.Financial, EProcLogClass.Payment, -70m, 0);
                    Row(child, EChartStatus.Completed, EProcLogClass.Procedure, 60m, 0);
                    Row(child, EChartStatus.Financial, EProcLogClass.Insurance, -45m, 0);

                    var options = new ReportOptionsData
                    {
                        SelectedProviders = new List<string> { provider }, SelectedBillingTypes = new List<byte> { 2 },
                        RangeStartDate = new DateTime(2025, 4, 1), RangeEndDate = new DateTime(2025, 4, 30),
                        IsSubtotalIncluded = true, PatientSortRange = PatientSortRange.ReferredBy, AreChartsIncluded = true,
                        IsReferredByPatientIncluded = true, IsReferredByOtherIncluded = true, IsNotReferredSelected = true,
                    };
                    var unitOfWork = new UnitOfWork(connection);
                    var report = new NewPatientSummaryReport(options, unitOfWork, new RegionalStringProviderService(), new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    var patients = data.Groups.SelectMany(g => g.Patients).ToList();
                    Assert.Equal(2, patients.Count);
                    var nora = patients.Single(p => p.Id == family);
                    Assert.Equal(400m, nora.TreatmentPaymentAmount);
                    Assert.Equal(120m, nora.CompletedPaymentAmount);
                    Assert.Equal(70m, nora.PatientPaymentAmount);
                    Assert.Contains("Carter", nora.ReferredBy);
                    var ned = patients.Single(p => p.Id == child);
                    Assert.Equal(45m, ned.InsurancePaymentAmount);
                    Assert.Contains("Ref", ned.ReferredBy);
                    Assert.Equal("2", data.GrandTotals.NewPatientsCount);
                    Assert.NotEmpty(data.Charts);

                    var html = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("<h3>New Patient Summary</h3>", html);
                    Assert.Contains(nora.PatientName, html);

                    // With no referral kind chosen, no new patient is selected.
                    options.IsReferredByPatientIncluded = options.IsReferredByOtherIncluded = options.IsNotReferredSelected = false;
                    var none = (ReportData)new NewPatientSummaryReport(options, unitOfWork, new RegionalStringProviderService(), new ReportHeaderDirector(unitOfWork)).Generate();
                    Assert.Empty(none.Groups.SelectMany(g => g.Patients));
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
