/*
 * Loads a ProviderInfo by its string provider identifier.
 */
using Brivino.Core.Entities;

namespace Brivino.Core
{
    public interface IProviderInfoDao
    {
        ProviderInfo Load(string providerId);
    }
}
