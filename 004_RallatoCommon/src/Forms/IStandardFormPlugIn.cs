/*
 * Plugin contract whose host hands it an IStandardBroker through a write-only property.
 */
using Rallato.Common.Broker;
using Rallato.Common.PartnerComponents;

namespace Rallato.Common.Forms
{
    public interface IStandardFormPlugIn : IBaseFormPlugIn, IBasicPartnerId
    {
        IStandardBroker Broker { set; }
    }
}
