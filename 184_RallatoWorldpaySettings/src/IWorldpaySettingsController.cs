/*
 * Declares a controller that loads Worldpay settings for the record identified by an IDataId.
 */
using Brivino.Core.Entities;

namespace Rallato.WorldpaySettings
{
    public interface IWorldpaySettingsController
    {
        void LoadSettings(IDataId dataId);
    }
}
