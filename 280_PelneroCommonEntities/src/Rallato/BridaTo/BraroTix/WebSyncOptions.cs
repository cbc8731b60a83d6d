/*
 * Holds credit card and adjustment payment type codes and a flag for applying payments to payment
 * agreements.
 */
namespace Rallato.BridaTo.BraroTix
{
    public class WebSyncOptions
    {
        public short CreditCardPaymentType { get; set; }
        public bool ApplyToPaymentAgreement { get; set; }
        public short AdjustmentPaymentType { get; set; }

    }
}
