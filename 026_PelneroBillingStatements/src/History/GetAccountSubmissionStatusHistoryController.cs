/*
 * Entry point for loading the status history of one account submission. Execute passes the status
 * type, reference number, submission id and connection unchanged to the injected use case and
 * returns its StatusRec list as is.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.History;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;
using Brivino.Core;

namespace Pelnero.BillingStatements.History
{
    public class GetAccountSubmissionStatusHistoryController
    {
        /// <summary>
        /// Static slot from which callers get instances. Nothing in this class assigns it, so it
        /// stays null until set from outside.
        /// </summary>
        public static IFactory<GetAccountSubmissionStatusHistoryController> Factory { get; set; }
        private readonly IGetAccountSubmissionStatusHistoryUseCase getAccountSubmissionStatusHistoryUseCase;

        public GetAccountSubmissionStatusHistoryController(IGetAccountSubmissionStatusHistoryUseCase getAccountSubmissionStatusHistoryUseCase)
        {
            this.getAccountSubmissionStatusHistoryUseCase = getAccountSubmissionStatusHistoryUseCase;
        }

        public List<StatusRec> Execute(AccountSubmissionStatusType statusType, 
                                       long referenceNumber, 
                                       int submissionId, 
                                       IConnection connection)
        {
            return getAccountSubmissionStatusHistoryUseCase.Execute(statusType, referenceNumber, submissionId, connection);
        }
    }
}
