/*
 * Holds default allocation and split settings; the manager variant adds Apply.
 */
using Rallato.Common.Finance;

namespace Rallato.AccountAPI.Payments
{
    public interface IDefaultPaymentOptions
    {
        EPaymentAllocationType AllocationType { get; set; }
        EPaymentSplitMethod PaymentSplitMethod { get; set; }
        /// <summary>
        /// Phrased as Disabled, the opposite of the Enabled flags on ISplitPaymentLogic and
        /// IAdjustmentManager.
        /// </summary>
        bool IsAutoAllocateToInactiveProviderDisabled { get; set; }
    }

    public interface IDefaultPaymentOptionsManager : IDefaultPaymentOptions
    {
        void Apply();
    }
}
