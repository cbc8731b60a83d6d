/*
 * Settable holder for a billing type's id, description and display text, used as sample data.
 */
namespace ProviderCreditBalancesManager.DesignTimeData {
    using ProviderCreditBalancesManager.ViewModels;
    public class BillingTypeViewModelDesignTimeData : IBillingTypeViewModel {
        public byte Id { get; set; }

        public string Description { get; set; }

        public string DisplayString { get; set; }
    }
}
