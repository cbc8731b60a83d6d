/*
 * Writes one consent journal entry per call. Each Execute gets a connection from the connection
 * DAO, opens it, and passes it to the journal DAO's save. The using block disposes the connection
 * whether the save returns or throws.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Consent
{
    public interface ISaveConsentToOfficeJournalUseCase
    {
        /// <summary>
        /// The controller passes the logged-in user id as resource.
        /// </summary>
        void Execute(int patientId, string providerId, string addedOrRemoved, string resource);
    }

    public class SaveConsentToOfficeJournalUseCase : ISaveConsentToOfficeJournalUseCase
    {
        private readonly IJournalDao journalDao;
        private readonly IConnectionDao connectionDao;

        public SaveConsentToOfficeJournalUseCase(IJournalDao journalDao, IConnectionDao connectionDao)
        {
            this.journalDao = journalDao;
            this.connectionDao = connectionDao;
        }

        public void Execute(int patientId, string providerId, string addedOrRemoved, string resource)
        {
            using (var connection = connectionDao.Get())
            {
                // The journal DAO receives the connection already opened.
                connection.Open();
                journalDao.SavePhoneTextConsent(patientId, providerId, addedOrRemoved, resource, connection);
            }
        }
    }
}
