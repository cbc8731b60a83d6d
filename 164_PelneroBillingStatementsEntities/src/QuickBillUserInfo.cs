/*
 * Describes one QuickBill user: ID and name, which statement channels are enabled, the practice's
 * delivery method and whether text consent was given.
 */
using Rallato.Common.QuickBill;

namespace Pelnero.BillingStatements.Entities
{
    public class QuickBillUserInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool EStatementsEnabled { get; set; }

        public bool MailedStatementsEnabled { get; set; }

        public bool TextStatementsEnabled { get; set; }

        public DeliveryMethod PracticeDeliveryMethod { get; set; }

        public bool TextConsentGiven { get; set; }

}
}
