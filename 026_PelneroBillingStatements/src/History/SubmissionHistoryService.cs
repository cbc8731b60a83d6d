/*
 * Gathers account submissions for the history screens by delegating to the submission history DAO.
 * It can load them for all guarantors, one guarantor, one month or one submission date, and lets
 * the user pick a guarantor through the guarantor-selection DAO. Every query method passes
 * hideNotSentStatements straight through, so the DAO decides what counts as not sent and how
 * results are ordered.
 */
using System;
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.History;
using Brivino.Core;

namespace Pelnero.BillingStatements.History
{
    public class SubmissionHistoryService
    {
        public static IFactory<SubmissionHistoryService> Factory { get; set; }

        private readonly ISubmissionHistoryDao submissionHistoryDao;
        private readonly ISelectGuarantorDao selectGuarantorDao;

        public SubmissionHistoryService(ISubmissionHistoryDao submissionHistoryDao, ISelectGuarantorDao selectGuarantorDao)
        {
            this.submissionHistoryDao = submissionHistoryDao;
            this.selectGuarantorDao = selectGuarantorDao;
        }

        public List<AccountSubmission> GetAllGuarantors(bool hideNotSentStatements)
        {
            return submissionHistoryDao.LoadSubmissionsForAllGuarantors(hideNotSentStatements);
        }

        /// <summary>
        /// Starts the guarantor pick from initialGuarId and returns the SimplePatient the DAO gives
        /// back.
        /// </summary>
        public SimplePatient SelectGuarantor(int initialGuarId)
        {
            return selectGuarantorDao.Execute(initialGuarId);
        }

        public List<AccountSubmission> GetSubmissionsByGuarantor(int guarId, bool hideNotSentStatements)
        {
            return submissionHistoryDao.LoadSubmissionsByGuarantor(guarId, hideNotSentStatements);
        }

        public List<AccountSubmission> GetSubmissionsByMonth(DateTime date, bool hideNotSentStatements)
        {
            return submissionHistoryDao.LoadSubmissionsByMonth(date, hideNotSentStatements);
        }

        public List<AccountSubmission> GetSubmissionsBySubmissionDate(DateTime date, bool hideNotSentStatements)
        {
            return submissionHistoryDao.LoadSubmissionsBySubmissionDate(date, hideNotSentStatements);
        }
    }
}
