/*
 * Holds general import options: how payments are applied and dated, whether notifications show on
 * this machine, and auto-posting.
 */
namespace Rallato.PaymentImport.Entities
{
    public class GeneralSettings
    {
        public bool ApplyToPaymentAgreement { get; set; }
        public byte SelectedPaymentDefinitionTypeId { get; set; }
        public short AdjustmentPaymentType { get; set; }
        public bool ApplyAsPostedDate { get; set; }
        public bool DisplayOnlinePaymentsNotificationOnThisMachine { get; set; }
        /// <summary>
        /// AutoPost starts true on a new instance, while the other flags start false.
        /// </summary>
        public bool AutoPost { get; set; } = true;
    }
}
