/*
 * Saves a delivery method and consent flag through the same use case that launches the dialog. The
 * view model's OK handler reaches it through the static Factory, which must be assigned
 * beforehand.
 */
using Brivino.Core;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class SaveDeliveryMethodController
    {
        public static IFactory<SaveDeliveryMethodController> Factory { get; set; }

        private readonly LaunchDeliveryMethodDialogUseCase launchDeliveryMethodDialogUseCase;

        public SaveDeliveryMethodController(LaunchDeliveryMethodDialogUseCase launchDeliveryMethodDialogUseCase)
        {
            this.launchDeliveryMethodDialogUseCase = launchDeliveryMethodDialogUseCase;
        }

        public void Save(Rallato.Common.QuickBill.DeliveryMethod deliveryMethod, bool consent)
        {
           launchDeliveryMethodDialogUseCase.Save(deliveryMethod, consent);
        }
    }
}
