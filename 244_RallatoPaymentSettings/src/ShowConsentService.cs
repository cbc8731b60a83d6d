/*
 * Opens the text message consent window through its View method, passing no view model.
 */
using Rallato.PaymentSettings.Entities;

namespace Rallato.PaymentSettings
{
	public class ShowConsentService : IShowConsentService
    {
		private readonly IElectronicStatementTextMessageConsentWindow view;

		public ShowConsentService(IElectronicStatementTextMessageConsentWindow view)
		{
			this.view = view;
		}

		public void Execute()
		{
			view.View(null);
        }
    }
}
