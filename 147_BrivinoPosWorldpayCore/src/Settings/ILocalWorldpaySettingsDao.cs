/*
 * Declares loading local Worldpay settings by data id and saving them back without one.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public interface ILocalWorldpaySettingsDao
    {
        LocalWorldpaySettings Load(IDataId dataId);

        void Save(LocalWorldpaySettings settings);
    }
}
