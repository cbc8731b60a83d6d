namespace Rallato.PaymentImport.Entities
{
    /// <summary>
    /// Options applied when a payment is posted. PaymentType and AdjustmentPaymentType are short
    /// type ids.
    /// </summary>
    public class OnlinePaymentOptions
    {
        public string DefaultNote { get; set; }
        public short PaymentType { get; set; }
        public bool ApplyToPaymentAgreement { get; set; }
        public short AdjustmentPaymentType { get; set; }
    }
}
