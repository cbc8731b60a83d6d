/*
 * Filter dialog contract. Its properties edit guarantor and billing type ranges, the charge,
 * credit and zero balance toggles, archived inclusion, provider selection and the family-account
 * calculation mode. Settings exposes the filter as an IProviderCreditBalancesSettings. The view
 * reports the dialog outcome through OnInteractionFinished, and IsSaveAsDefault marks the filter
 * to be kept as the default. SelectGuarantorCommand supports filling the guarantor range.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ProviderCreditBalancesManager.Business;
using ProviderCreditBalancesManager.Models;

namespace ProviderCreditBalancesManager.ViewModels
{
    public interface IProviderCreditbalancesSettingsViewModel
    {
        ICommand ApplyFilterCommand { get; }

        IProviderCreditBalancesSettings Settings { get; }

        string GuarantorFrom { get; set; }

        string GuarantorTo { get; set; }

        IBillingTypeViewModel BillingTypeFrom { get; set; }

        IBillingTypeViewModel BillingTypeTo { get; set; }

        bool IncludeAll { get; set; }

        bool IncludeChargeBalance { get; set; }

        bool IncludeCreditBalance { get; set; }

        bool IncludeArchivedPatients { get; set; }

        bool IncludeZeroBalance { get; set; }

        bool IsAllSelected { get; }

        bool IsSaveAsDefault { get; set; }

        bool CalculateByFamilyAccount { get; set; }

        string AccountCalculationOptionDescription { get; }

        ObservableCollection<IProviderViewModel> Providers { get; }

        IEnumerable<IProviderViewModel> SelectedProviders { get; }

        ICommand SelectGuarantorCommand { get; }

        void Initialize();

        void OnInteractionFinished(bool? dialogResult);
    }
}
