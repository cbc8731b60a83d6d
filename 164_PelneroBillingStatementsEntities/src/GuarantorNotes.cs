/*
 * Carries a guarantor's account note, a billing statement note and a statement-note until date
 * held as text.
 */
namespace Pelnero.BillingStatements.Entities
{
    public class GuarantorNotes
    {
        public string AccountNote { get; set; }

        public string BillingStatementNote { get; set; }

        public string BillingStatementUntilDate { get; set; }
    }
}
