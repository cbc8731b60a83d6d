/*
 * Data carrier for saving sent statements: the statements, the removed ones, the submission id,
 * the user and the statement type.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.Submission
{
    public class SaveStatementServicesRequest
    {
        public List<BillingStatement> BillingStatements { get; set; }

        public List<BillingStatement> RemovedStatements { get; set; }
        public int SubmissionId { get; set; }
        public string UserId { get; set; }
        public StatementType StatementType { get; set; }
    }
}
