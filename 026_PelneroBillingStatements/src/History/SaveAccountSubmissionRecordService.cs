/*
 * Writes an account submission's note to its row in admin.accountsubmissions, matched by
 * submission id and statement reference number.
 */
using Pelnero.BillingStatements.Entities.History;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.History
{
    public class SaveAccountSubmissionRecordService
    {
        public void Execute(AccountSubmission accountSubmission, IConnection connection)
        {
            // A null connection makes it open a new one through Manager.
            var cn = connection ?? new Manager().CreateConnection();

            // Doubling single quotes lets a note containing an apostrophe sit inside the quoted
            // SQL literal. A null note stays null and is written as an empty literal.
            var note = accountSubmission.Note?.Replace("'", "''");

            var query = $"UPDATE admin.accountsubmissions SET " +
                        $"note = '{note}' " +
                        $"WHERE submissionid = {accountSubmission.SubmissionId} " +
                        $"  AND statementrefnum = {accountSubmission.StatementRefNum}";

            cn.ExecuteSQLScalarQuery(query);
        }
    }
}
