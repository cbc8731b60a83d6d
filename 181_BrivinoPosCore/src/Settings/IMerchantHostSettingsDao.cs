/*
 * Declares a parameterless load of IMerchantHostSettings, with no save member.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface IMerchantHostSettingsDao
    {
        IMerchantHostSettings Load();
    }
}
