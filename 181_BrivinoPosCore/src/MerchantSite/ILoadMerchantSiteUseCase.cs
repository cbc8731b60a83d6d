/*
 * Declares a parameterless void Load, so any result reaches callers only through side effects.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.MerchantSite
{
    public interface ILoadMerchantSiteUseCase
    {
        void Load();
    }
}
