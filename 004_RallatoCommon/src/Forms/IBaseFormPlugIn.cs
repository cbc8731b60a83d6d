/*
 * Common plugin contract: an icon image and the modules it belongs to.
 */
using Rallato.Common.PartnerComponents;
using System.Collections.Generic;
using System.Drawing;

namespace Rallato.Common.Forms
{
    public interface IBaseFormPlugIn : IBasicPartnerId
    {
        Image IconImage { get; }
        List<EPelneroModule> Modules { get; }
    }
}
