/*
 * Billing type entry for selection lists: byte id, description and display text.
 */
namespace ProviderCreditBalancesManager.ViewModels
{
    public interface IBillingTypeViewModel
    {
        byte Id { get; set; }

        string Description { get; set; }

        string DisplayString { get; set; }
    }
}
