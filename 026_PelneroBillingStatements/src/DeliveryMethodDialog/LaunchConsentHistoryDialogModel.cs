/*
 * Carries the consent history text, already joined into one string, from the use case to the
 * presenter.
 */
namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchConsentHistoryDialogModel
    {
        public string ConsentHistoryText { get; set; } 
    }
}
