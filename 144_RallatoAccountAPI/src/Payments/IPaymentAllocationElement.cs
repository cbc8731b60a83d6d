/*
 * Where an allocation goes: a settable provider id, a target patient id, and the allocation and
 * split mode.
 */
using Rallato.Common.Finance;

namespace Rallato.AccountAPI.Payments
{
	public interface IPaymentAllocationElement
	{
		string ProviderId { get; set; }
		int ApplyToSpecificPatient { get; }
		EPaymentAllocationType PaymentAllocationType { get; }
		EPaymentSplitMethod PaymentSplitMethod { get; }
	}
}
