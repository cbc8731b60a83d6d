/*
 * Settable holder for one provider row's id, name, title, status, inactive flag and selection
 * state, filled with samples by the settings design-time data.
 */
namespace ProviderCreditBalancesManager.DesignTimeData {
    using ProviderCreditBalancesManager.ViewModels;

    public class ProviderViewModelDesignTimeData : IProviderViewModel {
        public string Id { get; set ; }

        public bool IsInactive { get; set ; }

        public bool IsSelected { get; set ; }

        public string Name { get; set ; }

        public string Status { get; set ; }

        public string Title { get; set ; }
    }
}
