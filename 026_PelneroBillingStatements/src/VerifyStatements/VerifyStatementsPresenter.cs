/*
 * Builds the verify screen's view model from a VerifyStatementsModel, shows it through the view,
 * and returns the chosen QuickBill user id and dialog result. The account matching the model's
 * selected user id decides which delivery channels (email, mail, text) are offered, both on every
 * statement row and as screen-wide availability flags. The response is built after View returns,
 * so it carries whatever selection and result the view model holds at that point.
 */
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.QuickBillUser;
using Pelnero.BillingStatements.VerifyStatements.ViewModels;
using Rallato.Persist.Common;
using System.Collections.Generic;
using System.Linq;

namespace Pelnero.BillingStatements.VerifyStatements
{
    public class VerifyStatementsPresenter
    {
        private readonly IVerifyStatementsView verifyStatementsView;
        private readonly IQuickBillUserListPresenter quickBillUserListPresenter;
        private readonly IConnection connection;

        public VerifyStatementsPresenter(IVerifyStatementsView verifyStatementsView, IQuickBillUserListPresenter quickBillUserListPresenter, IConnection connection)
        {
            this.verifyStatementsView = verifyStatementsView;
            this.quickBillUserListPresenter = quickBillUserListPresenter;
            this.connection = connection;
        }

        /// <summary>
        /// The view model must be fully built before View is called; the response then reads
        /// SelectedQuickBillUserId and Result back from that same instance.
        /// </summary>
        public VerifyStatementsResponse Present(VerifyStatementsModel verifyStatementsModel, ITextConsentViewModel textConsentViewModel)
        {
            VerifyStatementsViewModel verifyStatementsViewModel = BuildViewModel(verifyStatementsModel, textConsentViewModel);
            verifyStatementsView.View(verifyStatementsViewModel);

            return new VerifyStatementsResponse
            {
                QuickBillUserId = verifyStatementsViewModel.SelectedQuickBillUserId,
                Result = verifyStatementsViewModel.Result
            };
        }

        private VerifyStatementsViewModel BuildViewModel(VerifyStatementsModel verifyStatementsModel, ITextConsentViewModel textConsentViewModel)
        {
            // FirstOrDefault yields null when no account matches the selected id, and the
            // null-conditional reads then fall back to false, so every channel is switched off
            // rather than throwing.
            QuickBillAccount currentQuickbillAccount = verifyStatementsModel.QuickBillUsers.FirstOrDefault(u => u.AccountId == verifyStatementsModel.SelectedQuickBillUserId);
            bool enableEstatements = currentQuickbillAccount?.EstatementsEnabled ?? false;
            bool enableMailedStatements = currentQuickbillAccount?.MailedStatementsEnabled ?? false;
            bool enableTextStatements = currentQuickbillAccount?.TextStatementsEnabled ?? false;
            // The same three channel flags and office acknowledgement are passed to every
            // statement, so all rows share one account's capabilities.
            List<VerifyBillingStatement> verifyBillingStatements = ConvertToVerifyBillingStatement(verifyStatementsModel.BillingStatements, enableEstatements, enableMailedStatements, enableTextStatements, verifyStatementsModel.OfficeAcknowledgement);

            var verifyStatementsViewModel = new VerifyStatementsViewModel(verifyStatementsView,textConsentViewModel)
            {
                AccountState = verifyStatementsModel.IsMissingEtransAccount ? Pelnero.BillingStatements.Settings.AccountCredentialsState.MissingEtransAccount : Pelnero.BillingStatements.Settings.AccountCredentialsState.Valid,
                BillingStatements = verifyBillingStatements,
                SelectedQuickBillUserId = verifyStatementsModel.SelectedQuickBillUserId
            };

            // For example, a first statement dated on the 5th of March gives a title ending in
            // that date's short form, whose layout follows the current culture.
            verifyStatementsViewModel.Title = "Verify Statements to Send - " + GetReportDate(verifyStatementsModel).ToShortDateString();
            verifyStatementsViewModel.Connection = connection;
            verifyStatementsViewModel.StatementType = verifyStatementsModel.StatementType;
            verifyStatementsViewModel.ShowGuarantorNotes = verifyStatementsModel.ShowGuarantorNotes;
            verifyStatementsViewModel.DorroRixCredentialsAvailable = verifyStatementsModel.IsDorroRixCredentialsAvailable;
            verifyStatementsViewModel.EmailIsAvailable = enableEstatements;
            verifyStatementsViewModel.MailIsAvailable = enableMailedStatements;
            verifyStatementsViewModel.TextIsAvailable = enableTextStatements;
            // The user list is built from every QuickBill account in the model, not only the
            // selected one.
            verifyStatementsViewModel.SetQuickBillUserList(BuildQuickBillUsers(verifyStatementsModel.QuickBillUsers));

            return verifyStatementsViewModel;
        }

        private List<QuickBillUserInfo> BuildQuickBillUsers(List<QuickBillAccount> quickBillAccounts)
        {
            return quickBillUserListPresenter.Present(quickBillAccounts);
        }

        private static System.DateTime GetReportDate(VerifyStatementsModel verifyStatementsModel)
        {
            // Assumes at least one statement; the title date is taken from the first entry only,
            // so later statements' dates are ignored.
            return verifyStatementsModel.BillingStatements[0].ReportDate;
        }

        private List<VerifyBillingStatement> ConvertToVerifyBillingStatement(List<BillingStatement> billingStatements, bool enableEstatements, bool enableMailedStatements,bool enableTextStatements, bool officeAcknowledgement)
        {
            // ConvertAll keeps the input order and count, giving one row per statement.
            return billingStatements.ConvertAll(s => new VerifyBillingStatement(s, enableEstatements, enableMailedStatements, enableTextStatements, officeAcknowledgement));
        }
    }
}
