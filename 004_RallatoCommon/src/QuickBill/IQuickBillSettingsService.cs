/*
 * Read-write QuickBill settings: allocation offsetting and prepayment switches, default adjustment
 * type ids, and the default delivery method.
 */
namespace Rallato.Common.QuickBill
{
    public interface IQuickBillSettingsService
    {
        bool IsItemizeAllocationOffsettingEnabled { get; set; }
        int DefaultAllocationCreditAdjustmentTypeId { get; set; }
        int DefaultAllocationChargeAdjustmentTypeId { get; set; }
        bool IsPrePaymentAllocationEnabled { get; set; }
        DeliveryMethod DefaultDeliveryMethod { get; set; }
    }
}
