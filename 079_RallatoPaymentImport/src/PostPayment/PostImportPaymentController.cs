/*
 * Exposes payment posting behind the pending-payments controller interface. Each OnlinePayment
 * goes to the injected posting use case and its result is returned unchanged; callers set the
 * static Factory slot.
 */
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Notification;
using Brivino.Core;
namespace Rallato.PaymentImport.PostPayment
{
	public class PostImportPaymentController : IPendingImportPaymentsController
	{
		private readonly IPostImportedPaymentsUseCase postImportedPaymentsUseCase;

		public PostImportPaymentController(IPostImportedPaymentsUseCase postImportedPaymentsUseCase)
		{
			this.postImportedPaymentsUseCase = postImportedPaymentsUseCase;
		}

		public static IFactory<PostImportPaymentController> Factory { get; set; }

		public PostOnlinePaymentResult Execute(OnlinePayment payment)
		{
			return postImportedPaymentsUseCase.Execute(payment);
		}
	}
}
