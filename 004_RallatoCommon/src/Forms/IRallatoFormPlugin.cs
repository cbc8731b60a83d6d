using Rallato.Common.Broker;
using Rallato.Common.PartnerComponents;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Common.Forms
{
    /// <summary>
    /// Older plug-in contract that takes IRallatoIntegrationBroker and supplies its own menu items.
    /// </summary>
    public interface IRallatoFormPlugin : IBaseFormPlugIn, IBasicPartnerId
    {
        List<ToolStripItem> Menu { get; }
        IRallatoIntegrationBroker Broker { get; set; }
    }
}
