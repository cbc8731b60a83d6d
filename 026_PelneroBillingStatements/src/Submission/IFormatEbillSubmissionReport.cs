/*
 * Builds an e-bill submission report piece by piece. A sender section starts with its statements,
 * submission id, sender and QuickBill user id. Statements are then added as sent, or as skipped
 * with a reason, before the section ends. GenerateReport returns the report text.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.Submission
{
    public interface IFormatEBillSubmissionReport
    {
        string GenerateReport();
        void StartSenderSection(List<BillingStatement> statements, int submissionId, Sender sender, string quickBillUserId);
        void EndSenderSection();
        void AddToStatementsSuccessfullySentSection(BillingStatement billingStatement);
        void AddToStatementsSkippedSection(BillingStatement billingStatement, string reason);
    }
}
