/*
 * Declares calls that choose between billing, rendering and pay-to provider ids for the billing
 * and address provider. It also has an admin contact lookup, a non-provider setting and a practice
 * record reset.
 */
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IOverrideBillingProviderDao
    {
        string GetUseNonProvider();
        string GetBillingProvider(string billingProvider, string renderingProvider, string payToProvider);
        string GetAddressProvider(string billingProvider, string renderingProvider, string payToProvider);
        string GetAdminContact(string provider, IConnection connection);
        void ClearPracticeRecord();
    }
}
