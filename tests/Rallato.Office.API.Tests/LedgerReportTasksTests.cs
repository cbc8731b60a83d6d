using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallato.Controls.Office.Forms;
using Rallato.Office.API.Forms;
using Rallato.Office.API.Managers;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.Shared.Nondb;
using Xunit;
using static Rallato.Office.API.Tests.OfficeReportsTests;

namespace Rallato.Office.API.Tests
{
    // The Office module's charge, billing statement and insurance aging tasks and the claim attachment
    // purge (262) as the recurring task engine runs them: the settings dialog answers
    // GetRunSettingsString, ProcessTask queues the requests in the report batch (admin.reports) or purges.
    public class LedgerReportTasksTests
    {
        private static int Today => RALLATODateConverter.ToRallatoDate(Connection.GetTheServerTime().Date);

        [Fact]
        public void ChargeReportTasksQueueTheirReports()
        {
            var finance = new FinanceChargeReportManager();
            PressWhenShown<ChargeReportForm>("btnOK", f => Field<CheckBox>(f, "_checkBoxSortByPatient").Checked = true);
            Assert.True(finance.GetRunSettingsString(null, out byte[] financeSettings, out string line));
            Assert.Equal("Prov:All, BT:All, Today, Sort by Guar", line);

            var late = new LateChargeReportManager();
            PressWhenShown<ChargeReportForm>("btnOK");
            Assert.True(late.GetRunSettingsString(null, out byte[] lateSettings, out line));

            using (var con = Manager.GetNewConnection())
            {
                int last = LastReportId(con);
                try
                {
                    var log = new List<string>();
                    Assert.True(finance.ProcessTask(financeSettings, (level, text) => log.Add(text), () => { }), string.Join("\n", log));
                    Assert.True(late.ProcessTask(lateSettings, (level, text) => log.Add(text), () => { }), string.Join("\n", log));
                    var queued = ReportsSince(con, last);

                    // Sorted by patient name picks the "2" report; the statement range is today.
                    var financeReport = queued.Single(r => r.Rptname == "DAYFC2.rtc");
                    Assert.Equal("Finance Charge Report", financeReport.Descript);
                    var doda = financeReport.GetCopyOfDodaRec();
                    Assert.Equal(1, doda.Path[12]);
                    Assert.Equal(Today, doda.Date_End);
                    Assert.Equal(1, doda.Bill_Code_Start);
                    Assert.Equal(99, doda.Bill_Code_End);
                    Assert.Equal("Late Charge Report", queued.Single(r => r.Rptname == "DAYLC.rtc").Descript);

                    Assert.False(late.ProcessTask(null, (level, text) => log.Add(text), () => { }));
                    Assert.Contains("No settings data was passed into the ChargeReportManager.", log);
                }
                finally
                {
                    RemoveReportsSince(con, last);
                }
            }
        }

        [Fact]
        public void BillingStatementTaskQueuesStatementsAndLabels()
        {
            var manager = new BillingStatementManager();
            PressWhenShown<BillingStatements>("btnOK", f =>
            {
                Field<TextBox>(f, "_textBoxMinBal").Text = "25.50";
                Field<CheckBox>(f, "_checkBoxLabels").Checked = true;
            });
            Assert.True(manager.GetRunSettingsString(null, out byte[] settings, out string line));
            Assert.StartsWith("Guar:All, Prov:All, BT:All, Min Bal:25.50, Date:Today", line);
            Assert.EndsWith("Labels", line);

            using (var con = Manager.GetNewConnection())
            {
                int last = LastReportId(con);
                try
                {
                    var log = new List<string>();
                    Assert.True(manager.ProcessTask(settings, (level, text) => log.Add(text), () => { }), string.Join("\n", log));
                    var queued = ReportsSince(con, last);
                    var statements = queued.Single(r => r.Rptname == BillingStatements.DefaultStatementReport).GetCopyOfDodaRec();
                    Assert.Equal(2550, statements.Balance_Due_Start);
                    Assert.Equal(Today, statements.Report_Date);
                    // The balance forward (one month by default) starts before the statement date.
                    Assert.True(statements.Date_Start < statements.Date_End);
                    Assert.Equal(3, queued.Single(r => r.Rptname == BillingStatements.MailingLabelsReport).GetCopyOfDodaRec().CovTabStart);

                    Assert.False(manager.ProcessTask(new byte[] { 1, 2, 3 }, (level, text) => log.Add(text), () => { }));
                    Assert.Contains(log, t => t.Contains("Unable to unpack billing statement settings"));
                }
                finally
                {
                    RemoveReportsSince(con, last);
                }
            }
        }

        [Fact]
        public void InsuranceAgingTaskQueuesTheClaimAgingReport()
        {
            var manager = new InsuranceAgingManager();
            PressWhenShown<InsuranceAgingReport>("btnOk", f =>
            {
                Field<RadioButton>(f, "_radioMedical").Checked = true;
                Field<ComboBox>(f, "_comboMinDaysPastDue").SelectedIndex = (int)EDaysPastDue.Over60;
            });
            Assert.True(manager.GetRunSettingsString(null, out byte[] settings, out string line));
            Assert.Equal("Medical, Prov:All, Pat:All, Ins:All, Overdue:60 days", line);

            using (var con = Manager.GetNewConnection())
            {
                int last = LastReportId(con);
                try
                {
                    var log = new List<string>();
                    Assert.True(manager.ProcessTask(settings, (level, text) => log.Add(text), () => { }), string.Join("\n", log));
                    var report = ReportsSince(con, last).Single(r => r.Rptname == "INSAGE.rtc");
                    Assert.Equal("Medical Insurance Claim Aging Report", report.Descript);
                    var doda = report.GetCopyOfDodaRec();
                    Assert.Equal(3, doda.Fin_Charge_Percent);
                    Assert.Equal(1, doda.AttachRpt);

                    Assert.False(manager.ProcessTask(new byte[] { 1, 2, 3 }, (level, text) => log.Add(text), () => { }));
                    Assert.Contains(log, t => t.Contains("Unable to unpack insurance aging report settings"));
                }
                finally
                {
                    RemoveReportsSince(con, last);
                }
            }
        }

        [Fact]
        public void ClaimAttachmentPurgeDeletesOnlyOldReceivedClaimsAttachments()
        {
            string folder = Path.Combine(RegFuncs.GetDocPath(), "Attachments", "Claim");
            Directory.CreateDirectory(folder);
            using (var con = Manager.GetNewConnection())
            {
                int oldClaim = Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT COALESCE(MAX(claimid), 100000) + 1 FROM admin.claim"));
                int newClaim = oldClaim + 1;
                string oldFile = Path.Combine(folder, oldClaim + ".zeni"), newFile = Path.Combine(folder, newClaim + ".zeni");
                try
                {
                    con.ExecuteSQLNonQuery("INSERT INTO admin.claim (claimid, datereceived, history) VALUES (?, ?, 1), (?, ?, 1)",
                        new SPParamTuple("@p0", oldClaim), new SPParamTuple("@p1", DateTime.Today.AddYears(-8)),
                        new SPParamTuple("@p2", newClaim), new SPParamTuple("@p3", DateTime.Today.AddMonths(-1)));
                    File.WriteAllText(oldFile, "zip");
                    File.WriteAllText(newFile, "zip");

                    // The dialog's defaults: received more than seven years ago.
                    var manager = new PurgeClaimAttachmentManager();
                    PressWhenShown<PurgeInsuranceClaimAttachmentsForm>("_okBtn");
                    Assert.True(manager.GetRunSettingsString(null, out byte[] settings, out string line));
                    Assert.Equal("Purge claim attachments with a date older than 7 year(s) ago", line);

                    var log = new List<string>();
                    Assert.True(manager.ProcessTask(settings, (level, text) => log.Add(text), () => { }), string.Join("\n", log));
                    Assert.False(File.Exists(oldFile));
                    Assert.True(File.Exists(newFile));
                }
                finally
                {
                    con.ExecuteSQLNonQuery("DELETE FROM admin.claim WHERE claimid IN (?, ?)", new SPParamTuple("@p0", oldClaim), new SPParamTuple("@p1", newClaim));
                    File.Delete(oldFile);
                    File.Delete(newFile);
                }
            }
        }
    }
}
