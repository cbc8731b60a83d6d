using Rallato.PaymentSettings.Entities;
using Brivino.Core;

namespace Rallato.PaymentSettings
{
	public class PaymentSettingsController : IPaymentSettingsController
	{
		private readonly PaymentSettingsUseCase paymentSettingsUseCase;

		public PaymentSettingsController(PaymentSettingsUseCase paymentSettingsUseCase)
		{
			this.paymentSettingsUseCase = paymentSettingsUseCase;
		}

		public static IFactory<PaymentSettingsController> Factory { get; set; }

		public void Execute()
		{
            // The parameterless entry opens on tab 2, which GetTabName maps to "QuickBill".
            paymentSettingsUseCase.ShowSettingsTab(2);
		}

        /// <summary>
        /// Tab numbers follow GetTabName: 2 QuickBill, 3 Practice Pay, 4 Request to Pay, 5 Import
        /// Settings; any other value selects "Pelnero Pay".
        /// </summary>
        public void Execute(int tab)
        {
            paymentSettingsUseCase.ShowSettingsTab(tab);
        }
    }
}
