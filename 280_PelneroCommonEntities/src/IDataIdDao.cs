/*
 * Declares a lookup of the account name for a given data id.
 */
using Brivino.Core.Entities;

namespace Pelnero.Common.Entities
{
    public interface IDataIdDao
    {
        string GetAccountName(IDataId dataId);
    }
}
