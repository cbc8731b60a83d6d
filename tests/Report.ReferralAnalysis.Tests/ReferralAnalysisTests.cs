using System;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.ReferralAnalysis.Data;
using Report.ReferralAnalysis.Models;
using ReportRendering;
using Xunit;

namespace Report.ReferralAnalysis.Tests
{
    // The Referral Analysis (157) as its report module joins it, from the referral acts and the ledger of the
    // practice database to the report data that its template turns into HTML (the filter window is WPF).
    public class ReferralAnalysisTests
    {
        [Fact]
        public void ProductionOfReferredPatientsIsSummedPerReferralSource() => Run(false);

        // With "including adjustments assigned to production", the referred patient's production
        // adjustments count too (no adjustment list in the practice's options: the '+' adjustments).
        [Fact]
        public void ProductionAdjustmentsCountWhenIncluded() => Run(true);

        private static void Run(bool withAdjustments)
        {
            const int doctor = 990157, referred1 = 990157, referred2 = 990158, referrer = 990159, outside = 990160;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.refacts WHERE patid IN (?, ?, ?)", referred1, referred2, outside);
                    Sql("DELETE FROM admin.fullproclog WHERE patid IN (?, ?, ?)", referred1, referred2, outside);
                    Sql("DELETE FROM admin.referral WHERE refid = ?", doctor);
                    Sql("DELETE FROM admin.patient WHERE patid = ?", referrer);
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid = 157");
                }
                void Act(int refId, int patient, int byType, DateTime date) =>
                    Sql("INSERT INTO admin.refacts (refid, patid, refactstype, refbytype, refactdate) VALUES (?, ?, 0, ?, ?)", refId, patient, byType, date);
                void Proc(int patient, decimal amount, DateTime date, int refId, int refType) =>
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, amt, procdate, createdate, refid, reftype) VALUES (?, ?, 'T157', ?, ?, ?, ?, ?, ?, ?)",
                        patient, patient, (short)EChartStatus.Completed, (short)EProcLogClass.Procedure, amount, date, date, refId, refType);
                Clean();
                try
                {
                    Sql("INSERT INTO admin.referral (refid, reftype, lastname, firstname, title, nonpersonflag) VALUES (?, 1, 'Carter', 'Ann', 'Dr.', false)", doctor);
                    Sql("INSERT INTO admin.patient (patid, lastname, firstname, status) VALUES (?, 'Jones', 'Tom', 1)", referrer);
                    Act(doctor, referred1, 1, new DateTime(2025, 3, 5));
                    Act(referrer, referred2, 0, new DateTime(2025, 3, 6));
                    Act(doctor, outside, 1, new DateTime(2025, 1, 6));
                    Proc(referred1, 200m, new DateTime(2025, 3, 10), doctor, 1);
                    Proc(referred1, 100m, new DateTime(2025, 3, 11), 0, 0);
                    Proc(referred1, 999m, new DateTime(2025, 5, 11), 0, 0);
                    Proc(referred2, 50m, new DateTime(2025, 3, 12), 0, 0);
                    Proc(outside, 70m, new DateTime(2025, 3, 12), 0, 0);
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 157, '+Production adjustment')");
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, amt, proccodeid, procdate, createdate) VALUES (?, ?, 'T157', ?, ?, 25, 157, ?, ?)",
                        referred1, referred1, (short)EChartStatus.Financial, (short)EProcLogClass.Adjustment, new DateTime(2025, 3, 15), new DateTime(2025, 3, 15));

                    var options = new ReportOptionsData
                    {
                        ReferralStartTime = new DateTime(2025, 3, 1), ReferralEndTime = new DateTime(2025, 3, 31),
                        TransactionStartTime = new DateTime(2025, 3, 1), TransactionEndTime = new DateTime(2025, 3, 31),
                        UseProcedureDate = true, IsByReferralPatientIncluded = true, IsByReferralPersonIncluded = true, IsByReferralNonPersonIncluded = true,
                        SortOrder = ReferralSort.Production, AreChartsIncluded = true, IsProductionAdjustmentIncluded = withAdjustments,
                    };
                    var report = new ReferralAnalysisReport(options, new INFOptionsProviderService(), new UnitOfWork(connection));

                    var data = (ReportData)report.Generate();

                    Assert.Equal(2, data.Referrals.Count);
                    var first = data.Referrals[0];
                    Assert.Equal(1, first.ReferralCount);
                    Assert.Equal(withAdjustments ? 325m : 300m, first.ReferralProductionValue);
                    Assert.Contains("Carter", first.DisplayName);
                    Assert.Equal("Jones, Tom", data.Referrals[1].DisplayName.Trim());
                    Assert.Equal(50m, data.Referrals[1].ReferralProductionValue);
                    Assert.Equal(2, data.Total.ReferralCount);
                    Assert.Equal(withAdjustments ? 375m : 350m, data.Total.ReferralProductionValue);
                    Assert.Equal(2, data.Charts.Count);

                    var html = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("<h3>Referral Analysis</h3>", html);
                    Assert.Contains(first.ReferralProductionDisplay, html);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
