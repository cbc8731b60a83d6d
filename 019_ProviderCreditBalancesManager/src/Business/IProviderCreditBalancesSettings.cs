/*
 * Filter criteria for the balance list: guarantor and billing type ranges, chosen provider ids or
 * all providers, archived exclusion, which balance kinds to include, and the calculation mode.
 */
using System.Collections.Generic;
using ProviderCreditBalancesManager.Models;

namespace ProviderCreditBalancesManager.Business
{
    public interface IProviderCreditBalancesSettings
    {
        string GuarantorFrom { get; }

        string GuarantorTo { get; }

        byte BillingTypeFrom { get; }

        byte BillingTypeTo { get; }

        List<string> Providers { get; }

        bool IsAllProvidersSelected { get; }

        bool ExcludeArchived { get; }

        bool FamiliesWithCreditBalance { get; }

        bool FamiliesWithChargeBalance { get; }

        bool FamiliesWithZeroBalance { get; }

        bool ShowInactive { get; set; }

        bool CalculateByFamilyAccount { get; set; }
    }
}
