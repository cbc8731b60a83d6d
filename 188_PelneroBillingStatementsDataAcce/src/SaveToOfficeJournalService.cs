/*
 * Adds one office journal note for each sent billing statement, filed under that statement's
 * patient and provider, over one connection opened and closed in Execute. A failure is logged and
 * skipped, and the response is false, with a generic message, when any note failed. Removed
 * statements are not journaled.
 */
using System;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Submission;
using Rallato.Persist.Common;
using Brivino.Logging;

namespace Pelnero.BillingStatements.DataAccess
{
    public class SaveToOfficeJournalService : ISaveStatementService
    {
        private readonly IJournalDao journalDao;
        private readonly IConnectionDao connectionDao;
        private readonly ILog log = Logging.MakeLogger(typeof(SaveToOfficeJournalService));

        public SaveToOfficeJournalService(IJournalDao journalDao, IConnectionDao connectionDao)
        {
            this.journalDao = journalDao;
            this.connectionDao = connectionDao;
        }

        public string Name
        {
            get { return "Saving to Office Journal"; }
        }

        public SaveStatementServicesResponse Execute(SaveStatementServicesRequest request,
            ISenderService senderService, IMultiStatusPresenter multiStatusPresenter)
        {
            IConnection connection = connectionDao.Get();
            connection.Open();

            var index = multiStatusPresenter.Add(Name, request.BillingStatements.Count);

            var allOk = true;

            foreach (var billingStatement in request.BillingStatements)
            {
                multiStatusPresenter.Increment(index);
                var bill = billingStatement;
                if (!CreateJournalEntry(bill, connection))
                {
                    allOk = false;
                    log.Warn(string.Format("Create entry for office journal failed. Reference [{0}]", bill.ReferenceNumber));
                }
            }

            connection.Close();
            multiStatusPresenter.Close();

            var response = new SaveStatementServicesResponse { Result = allOk };

            response.Message = allOk ? null : new Brivino.Core.Entities.MessageDetails()
            {
                Message = "Error saving Office Journal entry for one or more guarantors."
            };

            return response;
        }

        /// <summary>
        /// Returns false instead of throwing, so one bad statement does not stop the loop in
        /// Execute.
        /// </summary>
        private bool CreateJournalEntry(BillingStatement billingStatement, IConnection connection)
        {
            try
            {
                // N2 gives two decimals with group separators and C formats as currency, both by
                // the current culture; under US English a Total of 1234.5 and a PaymentDueNow of
                // 50 give "Billed Balance: 1,234.50" and "Please Pay: $50.00" on two lines split
                // by CRLF.
                var journalEntryNote = string.Format("Billed Balance: {0:N2}\r\nPlease Pay: {1:C}",
                    billingStatement.Total, billingStatement.PaymentDueNow);

                journalDao.SaveBillingStatement(journalEntryNote, billingStatement.PatientId,
                    billingStatement.ProviderId, connection);

                return true;
            }
            catch (Exception e)
            {
                log.Error("Unable to save journal entry", e);
            }

            return false;
        }
    }
}
