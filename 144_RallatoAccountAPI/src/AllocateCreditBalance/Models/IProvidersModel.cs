/*
 * Defines the provider model contract: the practice's provider records with display strings, plus
 * lookups by id for inactive status and display text.
 */
using Rallato.Persist;
using Rallato.PORep.Practice;

namespace Rallato.AccountAPI.AllocateCreditBalance.Models
{
    public interface IProvidersModel
    {
        EntityCollection<ProviderRecord> PracticeProviders { get; set; }
        string[] ProviderDisplayStrings { get; set; }

        bool IsProviderInActive(string provid);
        string GetProviderDisplayByProviderId(string providerid);
    }
}
