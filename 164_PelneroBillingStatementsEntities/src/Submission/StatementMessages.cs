/*
 * Up to five statement message lines, sent as a statement's statementMessage member.
 */
namespace Pelnero.BillingStatements.Entities.Submission
{
    public class StatementMessages
    {
        public string line1 { get; set; }

        public string line2 { get; set; }

        public string line3 { get; set; }

        public string line4 { get; set; }

        public string line5 { get; set; }
    }
}
