/*
 * Identifiers that tie a submitted statement to its account, customer, software group, submission
 * and recipient, with the statement and reference IDs held as long.
 */
namespace Pelnero.BillingStatements.Entities
{
    public class QuickBillStatuses
    {
        public int AccountId { get; set; }

        public string CustomerNumber { get; set; }

        public string SoftwareGroup { get; set; }

        public int SubmissionId { get; set; }

        public long StatementId { get; set; }

        public long StatementReferenceId { get; set; }

        public string RecipientId { get; set; }
    }
}
