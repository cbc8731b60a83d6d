/*
 * Up to four dunning message lines, sent as a statement's dunningMessage member.
 */
namespace Pelnero.BillingStatements.Entities.Submission
{
    public class DunningMessages
    {
        public string line1 { get; set; }

        public string line2 { get; set; }

        public string line3 { get; set; }

        public string line4 { get; set; }
    }
}
