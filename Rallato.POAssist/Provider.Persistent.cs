using Rallato.POAssist.Repository;
using Rallato.PORep.Practice;

namespace Rallato.POAssist
{
    /// <summary>
    /// The user's provider record, and the id as the lists show it, with an asterisk marking an inactive provider.
    /// </summary>
    public partial class Provider : IPersistentWrapper<ProviderRecord>
    {
        public ProviderRecord GetPersistent()
        {
            return new ProviderRecord(ProviderId);
        }

        public string ProviderIdWithInactiveFlagged => Inactive ? "*" + ProviderId : ProviderId;

        public string ProviderIdWithInactiveFlaggedAfter => Inactive ? ProviderId + "*" : ProviderId;
    }
}
