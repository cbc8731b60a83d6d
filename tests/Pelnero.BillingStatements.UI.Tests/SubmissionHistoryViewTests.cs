using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.History;
using Pelnero.BillingStatements.History;
using Pelnero.Common.Entities;
using Rallato.Controls.Welvavel;
using Xunit;

namespace Pelnero.BillingStatements.UI.Tests
{
    /// <summary>
    /// The submission history window as 026's presenter shows it (Xvfb), with the suite's rights
    /// check (245) and the practice database stand-in (the months and days to filter by); the
    /// statement store of the preview is 188's, here the test's (no statement).
    /// </summary>
    public class SubmissionHistoryViewTests : ISerializeStatementDao, Brivino.Core.IFactory<GetSubmissionsByDateController>
    {
        public GetSubmissionsByDateController Make() => new GetSubmissionsByDateController();

        public BillingStatement DeserializeStatement(string data) => null;
        public string SerializeStatement(BillingStatement billingStatement) => "";

        private static StatementStatus Status(AccountSubmissionStatusType type, AccountSubmissionStatusCode code) =>
            new StatementStatus { StatusType = type, StatusCode = code, StatusDate = DateTime.Today };

        [Fact]
        public void TheListShowsEachSubmissionWithItsNewerStatusesInGreen()
        {
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Rallato.Common.Mvvm.CommandFactory();
            GetSubmissionsByDateController.Factory = this;
            var view = new SubmissionHistoryView();
            var list = (WelvavelControl)view.Controls.Find("welvavelControlSubmissionHistory", true).Single();
            var rows = new List<string>();
            string noteText = null;
            view.Shown += (s, e) =>
            {
                rows.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "|" + i.SubItems[2].Text + "|" + i.SubItems[3].Text + "|" + (i.SubItems[3].ForeColor == System.Drawing.Color.Green)));
                // A click on the Notes cell of a submission with no note yet opens an empty editor.
                var note = (OLVColumn)typeof(SubmissionHistoryView).GetField("columnNote", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                try { list.EditSubItem(list.Items[0], note.Index); noteText = list.Controls.OfType<TextBox>().Single().Text; } catch (NullReferenceException) { }
                view.Close();
            };
            var submissions = new List<AccountSubmission>
            {
                new AccountSubmission { SubmissionId = 1, SubmissionDate = DateTime.Today, GuarantorName = "Lee, Ann", Billed = 120m,
                    MostRecentMailStatus = Status(AccountSubmissionStatusType.Mailed, AccountSubmissionStatusCode.Delivered),
                    MostRecentEmailStatus = Status(AccountSubmissionStatusType.Emailed, AccountSubmissionStatusCode.Undefined),
                    MostRecentTextStatus = Status(AccountSubmissionStatusType.Texted, AccountSubmissionStatusCode.Undefined) },
                new AccountSubmission { SubmissionId = 2, SubmissionDate = DateTime.Today, GuarantorName = "Roe, Bo", Billed = 30m,
                    MostRecentMailStatus = Status(AccountSubmissionStatusType.Mailed, AccountSubmissionStatusCode.Unknown),
                    MostRecentEmailStatus = Status(AccountSubmissionStatusType.Emailed, AccountSubmissionStatusCode.Undefined),
                    MostRecentTextStatus = Status(AccountSubmissionStatusType.Texted, AccountSubmissionStatusCode.Undefined) },
            };

            using (var connection = Rallato.Persist.Core.Manager.GetNewConnection())
                new SubmissionHistoryPresenter(view, new Rallato.Shared.Legacy.PermissionsUseCase(), connection, this).Present(submissions, SubmissionHistoryFilterType.MostRecentForEachGuarantor);

            // Only a status ranking above Unknown is highlighted.
            Assert.Contains(rows, r => r.StartsWith("Lee, Ann|120.00|") && r.EndsWith("|True"));
            Assert.Contains(rows, r => r.StartsWith("Roe, Bo|30.00|") && r.EndsWith("|False"));
            Assert.Equal("", noteText);
        }
    }
}
