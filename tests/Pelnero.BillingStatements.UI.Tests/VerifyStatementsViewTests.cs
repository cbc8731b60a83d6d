using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivino.Core;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.FormatStatement;
using Pelnero.BillingStatements.QuickBillUser;
using Pelnero.BillingStatements.Settings;
using Pelnero.BillingStatements.UI;
using Pelnero.BillingStatements.VerifyStatements;
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using Rallato.Controls.Welvavel;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Common;
using Xunit;

namespace Pelnero.BillingStatements.UI.Tests
{
    /// <summary>
    /// The verify statements window as 026's presenter shows it (Xvfb). The statement preview, the
    /// notes and the account colour come from 188's template and DAOs, which 077 joins; here they are
    /// the test's (a plain page naming the guarantor, no notes).
    /// </summary>
    public class VerifyStatementsViewTests : IFormatStatementUseCase, IAccountNoteDao, IGuarantorNoteDao, IQuickBillAccountSettingsDao
    {
        public string Execute(BillingStatement billingStatement, string providerId, StatementType statementType, string statementColor, bool showGuarantorNotes)
            => "<html><body>" + billingStatement.LastName + "</body></html>";
        public string LoadAccountNote(int patientId) => "";
        public string LoadAccountNote(int patientId, IConnection connection) => "";
        public string LoadGuarantorNote(int patientId) => "";
        public string LoadGuarantorNote(int patientId, IConnection connection) => "";
        public string LoadGuarantorNoteDate(int patientId) => "";
        public string LoadGuarantorNoteDate(int patientId, IConnection connection) => "";
        public QuickBillSettings Load() => new QuickBillSettings { QuickBillAccounts = new List<QuickBillAccount> { Account } };
        public void Save(QuickBillSettings quickBillSettings) { }
        public void Remove(Brivino.Core.Entities.IDataId dataId) { }

        private static readonly QuickBillAccount Account = new QuickBillAccount { AccountId = "1001", Name = "Main", EstatementsEnabled = true, MailedStatementsEnabled = true };

        private class Make<T> : IFactory<T>
        {
            private readonly Func<T> make;
            public Make(Func<T> make) { this.make = make; }
            T IFactory<T>.Make() => make();
        }

        private static BillingStatement Statement(int id, string last, string first) => new BillingStatement
        {
            PatientId = id, LastName = last, FirstName = first, MI = "", ChartNumber = "C" + id, ProviderId = "DDS1",
            Email = first.ToLower() + "@example.com", DateOfBirth = new DateTime(1980, 1, 2), ReportDate = new DateTime(2026, 12, 1),
            Address = new Address { Line1 = "1 Main St", City = "Boise", State = "ID", Zip = "83702" }, TotalPatientAmount = 120m,
            GuarantorBillingPreference = Rallato.Common.QuickBill.DeliveryMethod.Email,
        };

        [Fact]
        public void AHeaderClickAfterASearchChangesOnlyTheRowsFound()
        {
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Rallato.Common.Mvvm.CommandFactory();
            FormatStatementController.Factory = new Make<FormatStatementController>(() => new FormatStatementController(this));
            GuarantorNoteService.Factory = new Make<GuarantorNoteService>(() => new GuarantorNoteService(this, this));
            GetStatementColorController.Factory = new Make<GetStatementColorController>(() => new GetStatementColorController(this));
            // No eTrans account: the QuickBill registration check (Worldpay) is not reached.
            ValidateRegistrationCodeController.Factory = new Make<ValidateRegistrationCodeController>(() => new ValidateRegistrationCodeController(new ValidateAccountCredentialsUseCase(this, null, null)));
            var view = new VerifyStatementsView();
            var list = (WelvavelControl)view.Controls.Find("welvavelControlStatements", true).Single();
            var rows = new List<string>();
            view.Shown += (s, e) =>
            {
                Application.RaiseIdle(EventArgs.Empty);
                rows.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "|" + i.SubItems[2].Text));
                ((SearchBar)view.Controls.Find("searchBar", true).Single()).Text = "Roe";
                var email = list.Columns.Cast<ColumnHeader>().Single(c => c.Text == "Email");
                typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new ColumnClickEventArgs(email.Index) });
                ((Button)view.Controls.Find("buttonCancel", true).Single()).PerformClick();
            };
            var model = new VerifyStatementsModel
            {
                QuickBillUsers = new List<QuickBillAccount> { Account }, SelectedQuickBillUserId = "1001", IsMissingEtransAccount = true,
                BillingStatements = new List<BillingStatement> { Statement(11, "Roe", "Bo"), Statement(12, "Lee", "Ann") },
            };

            var response = new VerifyStatementsPresenter(view, new QuickBillUserListPresenter(new DBOptionsProviderService()), null).Present(model, new TextConsentViewModel());

            Assert.Equal(new[] { "Lee, Ann |\u2611", "Roe, Bo |\u2611" }, rows);
            // Only Roe was found: the header click cleared Roe's e-mail and left Lee's.
            Assert.Equal(new[] { false, true }, model.BillingStatements.Select(b => b.SendElectronically));
            Assert.Equal(Brivino.Core.UI.BrivinoDialogResult.Cancel, response.Result);
        }
    }
}
