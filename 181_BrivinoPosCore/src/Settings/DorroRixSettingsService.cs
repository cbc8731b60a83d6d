/*
 * Gathers one DorroRixSettings from three sources: global settings for the given data ID, the
 * local settings from ILocalDorroRixSettingsService, and the merchant host settings loaded from
 * their DAO. Each call queries all three again with nothing cached, and this method catches
 * nothing, so any exception a source throws reaches the caller. The global settings service is
 * also exposed as a read-only property.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class DorroRixSettingsService
    {
        private readonly ILocalDorroRixSettingsService localDorroRixSettingsService;
        private readonly IMerchantHostSettingsDao merchantHostSettingsDao;

        public DorroRixSettingsService(IGlobalSettingsService globalSettingsService, ILocalDorroRixSettingsService localDorroRixSettingsService, IMerchantHostSettingsDao merchantHostSettingsDao)
        {
            GlobalSettingsService = globalSettingsService;
            this.localDorroRixSettingsService = localDorroRixSettingsService;
            this.merchantHostSettingsDao = merchantHostSettingsDao;
        }

        public IGlobalSettingsService GlobalSettingsService { get; }

        public DorroRixSettings GetDorroRixSettings(IDataId dataId)
        {
            return new DorroRixSettings
            {
                GlobalSettings = GlobalSettingsService.GetGlobalSettings(dataId),
                TerminalSettings = localDorroRixSettingsService.GetLocalDorroRixSettings(),
                MerchantHostSettings = merchantHostSettingsDao.Load()
            };
        }
    }
}
