/*
 * Shows the pending online payment notification by running the injected
 * PendingImportPaymentsUseCase; callers fill the static Factory slot.
 */
using Brivino.Core;
namespace Rallato.PaymentImport.Notification
{
	public class PendingImportPaymentsController
	{
		private readonly PendingImportPaymentsUseCase useCase;
		public static IFactory<PendingImportPaymentsController> Factory { get; set; }

		public PendingImportPaymentsController(PendingImportPaymentsUseCase useCase)
		{
			this.useCase = useCase;
		}

		public void ShowNotification()
		{
			useCase.Execute();
		}
	}
}
