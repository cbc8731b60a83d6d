/*
 * Declares removing the stored merchant credentials record for a given data id.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.Common.Entities.Worldpay
{
    public interface IWorldpayOptionsDao
    {
        void RemoveMerchantCredentialsRecord(IDataId dataId);
    }
}
