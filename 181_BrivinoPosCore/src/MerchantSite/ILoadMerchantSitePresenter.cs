/*
 * Declares one void Load that receives the IMerchantHostSettings to present and returns nothing.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.MerchantSite
{
    public interface ILoadMerchantSitePresenter
    {
        void Load(IMerchantHostSettings settings);
    }
}
