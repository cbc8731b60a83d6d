using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.History;
using Pelnero.BillingStatements.History;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    /// <summary>
    /// The statuses that QuickBill reported for one statement of one submission (admin.accountsubmissionstatus,
    /// written by 207's status handler), of one kind (mail, e-mail, text, ...), oldest first.
    /// </summary>
    public class GetAccountSubmissionStatusHistoryDao : IGetAccountSubmissionStatusHistoryDao
    {
        public List<StatusRec> LoadStatuses(AccountSubmissionStatusType statusType, long referenceNumber, int submissionId, IConnection connection)
        {
            return connection.ExecuteSQLQuerySelect<StatusRec>(
                "SELECT statusdate, message, status FROM admin.accountsubmissionstatus " +
                "WHERE statustype = ? AND statementrefnum = ? AND submissionid = ? ORDER BY statusdate, id",
                new SPParamTuple("@statusType", (int)statusType), new SPParamTuple("@referenceNumber", referenceNumber),
                new SPParamTuple("@submissionId", submissionId));
        }
    }
}
