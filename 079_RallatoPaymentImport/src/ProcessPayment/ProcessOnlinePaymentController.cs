/*
 * Entry point for an incoming payment from data services. It hands the ServiceData to
 * ProcessOnlinePaymentUseCase, which posts or queues it and sends an acknowledgement; callers set
 * the static Factory slot.
 */
using Rallato.PaymentImport.Entities;
using Brivino.Core;
namespace Rallato.PaymentImport.ProcessPayment
{
	public class ProcessOnlinePaymentController
	{
		private readonly ProcessOnlinePaymentUseCase savePaymentToQueueUseCase;

		public ProcessOnlinePaymentController(ProcessOnlinePaymentUseCase savePaymentToQueueUseCase)
		{
			this.savePaymentToQueueUseCase = savePaymentToQueueUseCase;
		}

		public static IFactory<ProcessOnlinePaymentController> Factory { get; set; }

		public void Execute(ServiceData paymentData)
		{
			savePaymentToQueueUseCase.Execute(paymentData);
		}
	}
}
