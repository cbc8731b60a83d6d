/*
 * Contracts for reading status history records of one account submission, selected by status type,
 * reference number and submission id. The DAO and the use case have the same signature, and both
 * take their connection from the caller.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.History;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.History
{
    public interface IGetAccountSubmissionStatusHistoryDao
    {
        List<StatusRec> LoadStatuses(AccountSubmissionStatusType statusType, long referenceNumber, int submissionId, IConnection connection);
    }

    public interface IGetAccountSubmissionStatusHistoryUseCase
    {
        List<StatusRec> Execute(AccountSubmissionStatusType statusType, long referenceNumber, int submissionId, IConnection connection);
    }
}
