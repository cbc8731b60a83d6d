/*
 * Routes a stored base payment into one of several amount-setting routines for a list of payment
 * records. Each subclass hands its base payment to the shared constructor. GenerateDefaultPayments
 * then creates a new list and passes it to SetAmounts, which chooses a routine by split method. In
 * the FIFO case, the base payment's Balance is passed as the amount to spread. The three
 * subclasses add nothing beyond the constructor.
 */
namespace Rallato.AccountAPI.Payments.Business.SplitPayment
{
	using Rallato.Common.Finance;
	using System.Collections.Generic;

	public abstract class PaymentSpliter
	{
		/// <summary>	The base payment</summary>
		private readonly IPaymentDisplayData _basePayment;

		/// <param name="basePayment"></param>
		protected PaymentSpliter(IPaymentDisplayData basePayment)
		{
			// Kept for later SetAmounts calls, which read its Balance. A null here throws only
			// when the FIFO branch runs.
			_basePayment = basePayment;
		}

		/// <param name="eSplitPayMethod"></param>
		/// <returns></returns>
		public List<IPaymentDisplayData> GenerateDefaultPayments(EPaymentSplitMethod eSplitPayMethod)
		{
			// The list starts empty, so the result holds only whatever entries SetAmounts adds to
			// it.
			List<IPaymentDisplayData> paymentList = new List<IPaymentDisplayData>();

			SetAmounts(paymentList, eSplitPayMethod);

			return paymentList;
		}

		/// <param name="paymentList"></param>
		/// <param name="eSplitPayMethod"></param>
		public void SetAmounts(List<IPaymentDisplayData> paymentList, EPaymentSplitMethod eSplitPayMethod)
		{
			switch (eSplitPayMethod)
			{
				case EPaymentSplitMethod.FIFO:
					{
						// Balance is read from the base payment at call time, not cached when the
						// splitter is built.
						SetAmountsFIFO(paymentList, _basePayment.Balance);
						break;
					}
				case EPaymentSplitMethod.Equal:
					{
						break;
					}
				case EPaymentSplitMethod.Percent:
					{
						break;
					}
				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Following the FIFO protocol 
		/// </summary>
		/// <param name="paymentList"></param>
		/// <param name="Amount"></param>
		public void SetAmountsFIFO(List<IPaymentDisplayData> paymentList, decimal Amount)
		{
		}

		public void SetAmountsEqual(List<IPaymentDisplayData> paymentList, decimal Amount)
		{
		}

		public void SetAmountsPerecnt(List<IPaymentDisplayData> paymentList, decimal Amount)
		{
		}

		public void SetAmountsFifo(List<IPaymentDisplayData> paymentList, decimal Amount)
		{
		}

		public void ModifyAmountMaunal(IPaymentDisplayData record, decimal amount)
		{

		}
	}

	public class FamilySpliter : PaymentSpliter
	{
		/// <param name="data"></param>
		public FamilySpliter(IPaymentDisplayData data)
			: base(data)
		{ }
	}

	public class ProviderSpliter : PaymentSpliter
	{
		/// <param name="data"></param>
		public ProviderSpliter(IPaymentDisplayData data)
			: base(data)
		{ }
	}

	public class PatientSpliter : PaymentSpliter
	{
		/// <param name="data"></param>
		public PatientSpliter(IPaymentDisplayData data)
			: base(data)
		{ }
	}	
}
