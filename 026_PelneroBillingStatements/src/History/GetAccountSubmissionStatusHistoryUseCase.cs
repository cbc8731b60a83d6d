/*
 * Middle layer of the status-history lookup. Execute passes its arguments unchanged to the DAO's
 * LoadStatuses and returns that list without filtering or sorting, so ordering and empty results
 * come from the DAO.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.History;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.History
{
    public class GetAccountSubmissionStatusHistoryUseCase : IGetAccountSubmissionStatusHistoryUseCase
    {
        /// <summary>
        /// Supplied by the constructor; Execute uses it with no null check.
        /// </summary>
        private readonly IGetAccountSubmissionStatusHistoryDao getAccountSubmissionStatusHistoryDao;

        public GetAccountSubmissionStatusHistoryUseCase(IGetAccountSubmissionStatusHistoryDao getAccountSubmissionStatusHistoryDao)
        {
            this.getAccountSubmissionStatusHistoryDao = getAccountSubmissionStatusHistoryDao;
        }

        public List<StatusRec> Execute(AccountSubmissionStatusType statusType, 
                                       long referenceNumber, 
                                       int submissionId, 
                                       IConnection connection)
        {
            return getAccountSubmissionStatusHistoryDao.LoadStatuses(statusType, referenceNumber, submissionId, connection);
        }
    }
}
