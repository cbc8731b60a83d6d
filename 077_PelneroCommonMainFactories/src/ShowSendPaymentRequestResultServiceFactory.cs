using Rallato.RequestToPay.DataAccess;
using Rallato.RequestToPay.Entities;
using Rallato.RequestToPay.UI;
using Brivino.Core;
using Brivino.Core.Ui.Wpf;

namespace Pelnero.Common.Main.Factories
{
	/// <summary>
	/// Creation factory for ShowSendPaymentRequestResultService: the sent confirmation (055's WPF window) or
	/// the error message, after a payment request by text (231's SendPaymentRequestByTextViewModel).
	/// </summary>
	public class ShowSendPaymentRequestResultServiceFactory : NinjectFactory<ShowSendPaymentRequestResultService>, IFactory<ShowSendPaymentRequestResultService>
	{
		protected override void Configure()
		{
			Kernel.Bind<IPaymentRequestSentConfirmationWindow>().To<PaymentRequestSentConfirmationWindow>();
			Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
		}
	}
}
