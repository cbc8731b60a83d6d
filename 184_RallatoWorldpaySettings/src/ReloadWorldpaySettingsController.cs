/*
 * Thin controller that re-reads the global Worldpay settings for a data id through the settings
 * service, with no checks or caching of its own.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Rallato.WorldpaySettings
{
    public class ReloadWorldpaySettingsController
    {
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;

        /// <summary>
        /// Static factory slot that this class never assigns; outside code sets it.
        /// </summary>
        public static IFactory<ReloadWorldpaySettingsController> Factory { get; set; }

        public ReloadWorldpaySettingsController(IGlobalWorldpaySettingsService globalWorldpaySettingsService)
        {
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
        }

        public GlobalWorldpaySettings Reload(IDataId dataId)
        {
            return globalWorldpaySettingsService.GetGlobalWorldpaySettings(dataId);
        }
    }
}
