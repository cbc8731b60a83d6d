/*
 * Records a patient consent change in the office journal. AddedConsent and RemovedConsent each
 * look up the patient's primary provider through the patient record DAO and read the logged-in
 * user id. Each then calls the injected use case with a fixed "added" or "removed" marker.
 */
using Pelnero.Common.Entities;
using Pelnero.Common.Services;
using Rallato.Shared.Legacy;
using Brivino.Core;

namespace Pelnero.BillingStatements.Consent
{
    public class SaveConsentToOfficeJournalController
    {
        private readonly ISaveConsentToOfficeJournalUseCase saveConsentToOfficeJournalUseCase;
        private readonly IPatientRecordDao patientRecordDao;
        /// <summary>
        /// Static and settable, so one value is shared by every caller in the process.
        /// </summary>
        public static IFactory<SaveConsentToOfficeJournalController> Factory { get; set; }

        public SaveConsentToOfficeJournalController(ISaveConsentToOfficeJournalUseCase saveConsentToOfficeJournalUseCase, IPatientRecordDao patientRecordDao)
        {
            this.saveConsentToOfficeJournalUseCase = saveConsentToOfficeJournalUseCase;
            this.patientRecordDao = patientRecordDao;
        }

        public void AddedConsent(int patientId)
        {
            var providerId =  patientRecordDao.GetPatientPrimaryProvider(patientId);
            // This user id goes into the use case's resource parameter, not a separate user
            // argument.
            var loggedUserId = Password.GetLoggedUserId();
            const string addedOrRemoved = "added";
            saveConsentToOfficeJournalUseCase.Execute(patientId, providerId, addedOrRemoved, loggedUserId);
        }

        public void RemovedConsent(int patientId)
        {
            string providerId = patientRecordDao.GetPatientPrimaryProvider(patientId);
            var loggedUserId = Password.GetLoggedUserId();
            const string addedOrRemoved = "removed";
            saveConsentToOfficeJournalUseCase.Execute(patientId, providerId, addedOrRemoved, loggedUserId);
        }
    }
}
