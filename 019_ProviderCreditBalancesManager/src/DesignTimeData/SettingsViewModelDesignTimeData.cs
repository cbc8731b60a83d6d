/*
 * Stands in for the settings view model, with three sample providers and three sample billing
 * types built in the constructor. Every other member is a plain property left at its default
 * except IncludeAll, which starts true. The commands, Settings, SelectedProviders and both billing
 * type bounds stay null, and AccountCalculationOptionDescription has no setter, so it is always
 * null. Initialize and OnInteractionFinished throw NotImplementedException.
 */
namespace ProviderCreditBalancesManager.DesignTimeData {
    using ProviderCreditBalancesManager.Business;
    using ProviderCreditBalancesManager.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Input;

    public class SettingsViewModelDesignTimeData : IProviderCreditbalancesSettingsViewModel {
        public ICommand ApplyFilterCommand { get; set; }

        public IProviderCreditBalancesSettings Settings { get; set; }

        public string GuarantorFrom { get; set; }

        public string GuarantorTo { get; set; }

        /// <summary>
        /// The only flag with a non-default starting value, so the include-all option shows as
        /// checked.
        /// </summary>
        public bool IncludeAll { get; set; } = true;

        public bool IncludeChargeBalance { get; set; }

        public bool IncludeCreditBalance { get; set; }


        public bool IncludeArchivedPatients { get; set; }

        public bool IncludeZeroBalance { get; set; }

        public bool IsAllSelected { get; set; }

        public bool IsInactiveProvidersVisible { get; set; }

        public bool IsSaveAsDefault { get; set; }

        public ObservableCollection<IProviderViewModel> Providers { get; set; }

        public ObservableCollection<IBillingTypeViewModel> BillingTypes { get; set; }

        public ICommand SelectAllCommand { get; set; }

        /// <summary>
        /// Not computed from the providers' IsSelected flags; it stays null unless assigned.
        /// </summary>
        public IEnumerable<IProviderViewModel> SelectedProviders { get; set; }

        public ICommand SelectGuarantorCommand { get; set; }

        public ICommand ShowInactiveProvidersCommand { get; set; }

        public IBillingTypeViewModel BillingTypeFrom { get; set; }

        public IBillingTypeViewModel BillingTypeTo { get; set; }

        /// <summary>
        /// Left false, so the family-account calculation option shows as off.
        /// </summary>
        public bool CalculateByFamilyAccount { get; set; }

        public SettingsViewModelDesignTimeData() {

            Providers = new ObservableCollection<IProviderViewModel>();

            // Two of the providers have status Provider and one has Inactive, and only DDS3 starts
            // selected, so both selected and unselected rows appear.
            Providers.Add(new ProviderViewModelDesignTimeData() { 
                Id = "DDS1",
                Name = "Provider, Name",
                Title = "D.D.S.1",
                Status = "Provider",
                IsSelected = false,
            });

            Providers.Add(new ProviderViewModelDesignTimeData() { 
                Id = "DDS2",
                Name = "Provider2, Name",
                Title = "D.D.S.2",
                Status = "Inactive",
                IsSelected = false,
            });

            Providers.Add(new ProviderViewModelDesignTimeData() {
                Id = "DDS3",
                Name = "Provider3, Name",
                Title = "D.D.S.3",
                Status = "Provider",
                IsSelected = true,
            });

            // Ids 5, 7 and 13 match none of the billing type bounds, which are never set and stay
            // null.
            BillingTypes = new ObservableCollection<IBillingTypeViewModel>();

            // DisplayString is typed out by hand in the "Id: Description" form; nothing here
            // derives it from Id and Description.
            BillingTypes.Add(new BillingTypeViewModelDesignTimeData() {
                Id = 5,
                Description = "Billing Type One",
                DisplayString = "5: Billing Type One"
            });

            BillingTypes.Add(new BillingTypeViewModelDesignTimeData() {
                Id = 7,
                Description = "Billing Type Two",
                DisplayString = "7: Billing Type Two"
            });

            BillingTypes.Add(new BillingTypeViewModelDesignTimeData() {
                Id = 13,
                Description = "Billing Type Three",
                DisplayString = "13: Billing Type Three"
            });
        }

        public void Initialize() {
            throw new NotImplementedException();
        }

        public void OnInteractionFinished(bool? dialogResult) {
            throw new NotImplementedException();
        }

        public string AccountCalculationOptionDescription { get; }
    }
}
