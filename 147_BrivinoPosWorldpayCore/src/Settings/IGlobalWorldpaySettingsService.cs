/*
 * Declares a service to get, save and remove the global Worldpay settings for a single data id.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public interface IGlobalWorldpaySettingsService
    {
        GlobalWorldpaySettings GetGlobalWorldpaySettings(IDataId dataId);

        void SaveGlobalWorldpaySettings(IDataId dataId, GlobalWorldpaySettings globalWorldpaySettings);

        void RemoveGlobalWorldpaySettings(IDataId dataId); 
    }
}
