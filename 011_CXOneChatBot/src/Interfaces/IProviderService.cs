/*
 * Looks up a provider record and a provider info record by user name.
 */
using Rallato.PORep.Practice;

namespace CXOneChatBot.Interfaces
{
    public interface IProviderService
    {
        ProviderRecord GetProvider(string provider);

        Rallato.PORep.ERXProvInfoRecord GetProviderInfo(string provider);
    }
}
