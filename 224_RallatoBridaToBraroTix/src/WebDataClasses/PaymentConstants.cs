namespace Rallato.BridaTo.BraroTix.WebDataClasses
{
	/// <summary>An online payment's type as webpayment stores it (0 EFT, 1 credit card).</summary>
	public enum PaymentTypeConstants : byte
	{
		ACH = 0,
		CreditCard = 1
	}

	/// <summary>An online payment's status as webpayment stores it (0 pending, 1 done, 2 failed).</summary>
	public enum PaymentStatusConstants : byte
	{
		Pending = 0,
		Done = 1,
		Failed = 2
	}
}
