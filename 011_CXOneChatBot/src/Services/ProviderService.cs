/*
 * Builds each provider record by passing the user name to the record's constructor.
 */
using Rallato.PORep.Practice;
using CXOneChatBot.Interfaces;

namespace CXOneChatBot.Services
{
    public class ProviderService : IProviderService
    {
        public ProviderRecord GetProvider(string provider)
        {
            return new ProviderRecord(provider);
        }

        public Rallato.PORep.ERXProvInfoRecord GetProviderInfo(string provider)
        {
            return new Rallato.PORep.ERXProvInfoRecord(provider);
        }
    }
}
