/*
 * Forwards a tab number unchanged to the injected payment settings controller's Execute and keeps
 * no state besides that dependency.
 */
using Rallato.PaymentSettings.Entities;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class LaunchPaymentSettingsController
    {
        private readonly IPaymentSettingsController paymentSettingsController;

        public LaunchPaymentSettingsController(IPaymentSettingsController paymentSettingsController)
        {
            this.paymentSettingsController = paymentSettingsController;
        }

        public static IFactory<LaunchPaymentSettingsController> Factory { get; set; }

        /// <summary>
        /// Any int is passed on as is, because no range check happens here.
        /// </summary>
        public void Execute(int tab)
        {
            paymentSettingsController.Execute(tab);
        }
    }
}
