/*
 * Builds and shows the consent history dialog for one guarantor. It opens a connection, reads the
 * phone text consent entries from the journal, and joins them into one text. That model goes to a
 * presenter, created anew on each call from the view and command factory this use case holds,
 * which displays it.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchConsentHistoryDialogUseCase
    {
        private readonly IConsentHistoryView consentHistoryView;
        private readonly ICommandFactory commandFactory;
        private readonly IJournalDao journalDao;
        private readonly IConnectionDao connectionDao;

        public LaunchConsentHistoryDialogUseCase(IConsentHistoryView consentHistoryView, ICommandFactory commandFactory, IJournalDao journalDao, IConnectionDao connectionDao)
        {
            this.consentHistoryView = consentHistoryView;
            this.commandFactory = commandFactory;
            this.journalDao = journalDao;
            this.connectionDao = connectionDao;
        }

        public void Execute(int guarantorId)
        {
            var model = BuildModel(guarantorId);
            var presenter = new LaunchConsentHistoryDialogPresenter(consentHistoryView, commandFactory);
            presenter.Present(model);
        }

        private LaunchConsentHistoryDialogModel BuildModel(int guarantorId)
        {
            var model = new LaunchConsentHistoryDialogModel()
            {
                ConsentHistoryText = GetConsentHistoryText(guarantorId)
            };
            return model;
        }

        /// <summary>
        /// Entries are joined with CRLF, so entries "a", "b", "c" give "a\r\nb\r\nc" and an empty
        /// result gives an empty string.
        /// </summary>
        private string GetConsentHistoryText(int guarantorId)
        {
            var connection = connectionDao.Get();
            // This connection is opened here and closed once the entries are read.
            connection.Open();
            try
            {
                var consentHistoryLines = journalDao.LoadPhoneTextConsent(guarantorId, connection);

                return string.Join("\r\n", consentHistoryLines);
            }
            finally
            {
                // Runs even when the load or the join throws, so the connection is closed first.
                // Nothing is caught here, so such a failure reaches the caller of Execute and no
                // dialog is shown.
                connection.Close();
            }
        }
    }
}
