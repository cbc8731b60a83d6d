/*
 * Entry point that passes the billing preference, guarantor id and consent flag to the delivery
 * method use case and returns its integer result unchanged. Instances come from the static
 * Factory, which must be assigned before use.
 */
using Brivino.Core;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchDeliveryMethodDialogController
    {
        public static IFactory<LaunchDeliveryMethodDialogController> Factory { get; set; }

        private readonly LaunchDeliveryMethodDialogUseCase launchDeliveryMethodDialogUseCase;

        public LaunchDeliveryMethodDialogController(LaunchDeliveryMethodDialogUseCase launchDeliveryMethodDialogUseCase)
        {
            this.launchDeliveryMethodDialogUseCase = launchDeliveryMethodDialogUseCase;
        }

        public int Execute(int billingPref, int guarId, bool consent)
        {
           return launchDeliveryMethodDialogUseCase.Execute(billingPref, guarId, consent);
        }
    }
}
