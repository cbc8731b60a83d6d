/*
 * Names three batch payment kinds with fixed integer values 0, 1 and 2.
 */
namespace Rallato.AccountAPI.Payments.Batch
{
	public enum BatchPaymentEnums
	{
		CheckPayment = 0,
		ElectronicPayment = 1,
		CreditCardPayment = 2
	}
}
