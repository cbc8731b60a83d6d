/*
 * View fields for the default split method, the allocation type and the inactive-provider
 * auto-apply switch.
 */
using Rallato.Common.Finance;
using Rallato.Common.MVPCore;

namespace Rallato.AccountAPI.Payments.Views
{
	public interface IDefaultPaymentOptionsView : IView
	{
		EPaymentSplitMethod PaymentSplitMethod { get; set; }
		EPaymentAllocationType AllocationType { get; set; }
		bool IsAutoApplyToInactiveProviderDisabled { get; set; }
	}
}
