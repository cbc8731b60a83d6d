/*
 * Carries the dialog inputs from the use case to the presenter: the guarantor's current method and
 * consent, the practice default, and which statement channels at least one account enables.
 */
using Rallato.Common.QuickBill;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchDeliveryMethodDialogModel
    {
        public DeliveryMethod DeliveryMethod { get; set; }
        public bool HasGuarantorConsent { get; set; }
        public int GuarantorId { get; set; }
        public DeliveryMethod DefaultDeliveryMethod { get; set; }
        public bool MailStatementsEnabled { get; set; }
        public bool EmailStatementsEnabled { get; set; }
        public bool TextStatementsEnabled { get; set; }
    }
}
