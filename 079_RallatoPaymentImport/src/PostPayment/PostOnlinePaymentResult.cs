/*
 * Outcome of posting one payment: a success flag plus optional message details.
 */
using Brivino.Core.Entities;

namespace Rallato.PaymentImport.PostPayment
{
	public class PostOnlinePaymentResult
	{
		public bool Result { get; set; }
		public MessageDetails MessageDetails { get; set; }
	}
}
