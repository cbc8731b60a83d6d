using System.Collections.Generic;
using Rallato.Common.Progress;

namespace Rallato.Common.Controls.Core
{
    /// <summary>
    /// UserFilter tells which users GetData returns, so other plug-ins can share the same provider
    /// list.
    /// </summary>
    public interface IProviderDataProvider
    {
        EUserFilter UserFilter { get; }//added for ProviderDataServicesHolder - necessary to provide a provider list for other plugins
        List<IProviderControlData> GetData();
    }
    
}
