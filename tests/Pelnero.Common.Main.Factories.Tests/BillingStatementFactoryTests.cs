using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelnero.BillingStatements;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Generate;
using Pelnero.BillingStatements.History;
using Pelnero.BillingStatements.Status;
using Pelnero.Common.Entities;
using Pelnero.Common.Main;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Pelnero.Common.Main.Factories.Tests
{
    /// <summary>
    /// The billing statement jobs as 278's entrances start them: the QuickBill container, then the factory it
    /// set. Rows of guarantors 922501-922599 in the practice database stand-in (db/setup.sh). Windows: Xvfb.
    /// </summary>
    public class BillingStatementFactoryTests
    {
        const int Guar = 922501;

        static Connection Con() => Manager.GetNewConnection();

        static void Sql(string sql, params object[] values)
        {
            using (var con = Con())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        /// <summary>The statement requests queued for the test's guarantors: guarantor and stored output option.</summary>
        static List<string> Queued()
        {
            using (var con = Con())
                return new BillingStatementsRequestDao().Load().Where(q => q.StartGuarantorId > 922500 && q.StartGuarantorId < 922600)
                    .Select(q => q.StartGuarantorId + "/" + con.ExecuteSQLScalarQuery("SELECT get_byte(rptdata, 4) FROM admin.reports WHERE rptid = ?", new SPParamTuple("@p", q.ReportId))).ToList();
        }

        static void CleanQueue()
        {
            foreach (var request in new BillingStatementsRequestDao().Load().Where(q => q.StartGuarantorId > 922500 && q.StartGuarantorId < 922600))
                Sql("DELETE FROM admin.reports WHERE rptid = ?", request.ReportId);
        }

        [Fact]
        public void GuarantorNotesComeFromTheAccountAndStatementNotes()
        {
            Sql("DELETE FROM admin.fullnotes WHERE notetype IN (16, 17, 18) AND noteid = ?", Guar);
            Sql("INSERT INTO admin.fullnotes (notetype, noteid, notetext) VALUES (16, ?, 'Account'), (17, ?, 'Call us'), (18, ?, '12/31/2026')", Guar, Guar, Guar);
            try
            {
                IocContainerQuickBill.Initialize();
                using (var con = Con())
                {
                    var notes = GuarantorNoteService.Factory.Make().Execute(Guar, con);
                    Assert.Equal(new[] { "Account", "Call us", "12/31/2026" }, new[] { notes.AccountNote, notes.BillingStatementNote, notes.BillingStatementUntilDate });
                    Assert.Null(GuarantorNoteService.Factory.Make().Execute(Guar + 1, con).BillingStatementNote);
                }
            }
            finally
            {
                Sql("DELETE FROM admin.fullnotes WHERE notetype IN (16, 17, 18) AND noteid = ?", Guar);
            }
        }

        [Fact]
        public void SubmissionHistoryListsTheGuarantorsSubmissionAndItsStatuses()
        {
            Sql("DELETE FROM admin.accountsubmissions WHERE guarid = 922502; DELETE FROM admin.accountsubmissionstatus WHERE submissionid = 922550");
            Sql("INSERT INTO admin.accountsubmissions (submissionid, guarid, statementrefnum, submissiondate, billed, note, qbaccountid, senderid, formatid, data) VALUES (922550, 922502, 92255001, CURRENT_DATE, 75.5, '', 1, 'S1', 0, '')");
            Sql("INSERT INTO admin.accountsubmissionstatus (submissionid, statementrefnum, statustype, status, statusdate, message) VALUES " +
                "(922550, 92255001, 1, 7, CURRENT_TIMESTAMP, 'Mailed'), (922550, 92255001, 1, 3, CURRENT_TIMESTAMP - interval '1 hour', 'Received'), (922550, 92255001, 2, 5, CURRENT_TIMESTAMP, 'Opened')");
            try
            {
                IocContainerQuickBill.Initialize();
                Assert.Equal(75.5m, SubmissionHistoryService.Factory.Make().GetSubmissionsByGuarantor(922502, false).Single().Billed);
                using (var con = Con())
                {
                    var mailed = GetAccountSubmissionStatusHistoryController.Factory.Make().Execute(AccountSubmissionStatusType.Mailed, 92255001, 922550, con);
                    Assert.Equal(new[] { "Received", "Mailed" }, mailed.Select(s => s.Message));
                    Assert.Empty(GetAccountSubmissionStatusHistoryController.Factory.Make().Execute(AccountSubmissionStatusType.Mailed, 1, 922550, con));
                }
            }
            finally
            {
                Sql("DELETE FROM admin.accountsubmissions WHERE guarid = 922502; DELETE FROM admin.accountsubmissionstatus WHERE submissionid = 922550");
            }
        }

        [Fact]
        public void GenerateSendsTheChosenGuarantorsToTheBatchThatTheElectronicRunReads()
        {
            CleanQueue();
            try
            {
                IocContainerQuickBill.Initialize();
                var window = new Thread(() => GenerateBillingStatementController.Factory.Make().Execute(new GenerateBillingStatementsGuarantorListRequest(new List<int> { 922503, 922504 })));
                window.SetApartmentState(ApartmentState.STA);
                window.Start();
                Form form = null;
                for (int i = 0; i < 100 && form == null; i++, Thread.Sleep(100))
                    form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Generate Billing Statements" && f.Visible);
                form.Invoke(new Action(() => form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().Single(b => b.Text == "Send to Batch").PerformClick()));
                Assert.True(window.Join(10000));

                Assert.Equal(new[] { "922503/2", "922504/2" }, Queued());
            }
            finally
            {
                CleanQueue();
            }
        }

        [Fact]
        public void PrintQueuesForThePrinterAndAnEmptyChoiceQueuesNothing()
        {
            CleanQueue();
            try
            {
                IocContainerQuickBill.Initialize();
                SendToPrintController.Factory.Make().SendToPrint(new GenerateBillingStatementsGuarantorListRequest(new List<int> { 922505 }));
                SendToBatchController.Factory.Make().SendToBatch(new GenerateBillingStatementsGuarantorListRequest(new List<int>()));
                Assert.Equal(new[] { "922505/4" }, Queued());
            }
            finally
            {
                CleanQueue();
            }
        }

        [Fact]
        public void TheProgressWindowClosesOnlyWhenEveryStatusLineAskedTo()
        {
            IocContainerQuickBill.Initialize();
            var status = new StatusPresenter();
            status.Initialize();
            var statusWindow = new Thread(status.Show);
            statusWindow.Start();
            status.Update("Loading statements");
            status.Close();
            Assert.True(statusWindow.Join(5000));

            var progress = new MultiStatusPresenter();
            progress.Initialize();
            var window = new Thread(progress.Show);
            window.Start();
            Thread.Sleep(500);
            Assert.Equal(new[] { 0, 1 }, new[] { progress.Add("Account 12", 2), progress.Add("Account 13", 1) });
            progress.Increment(0);
            progress.Close();
            Assert.False(window.Join(1000));
            progress.Close();
            Assert.True(window.Join(5000));
        }

        [Fact]
        public void PaymentSettingsTabsAndTextRequestsResolveThroughTheContainer()
        {
            IocContainerQuickBill.Initialize();
            Assert.NotNull(Pelnero.DorroRix.DataAccess.PermissionsService.Factory.Make());
            Assert.NotNull(Pelnero.BillingStatements.Settings.QuickBillSettingsController.Factory.Make(null, null));
            Assert.NotNull(Rallato.RequestToPay.DataAccess.SendPaymentRequestService.Factory.Make());
        }
    }
}
