/*
 * Loads the merchant host settings and passes them straight to the presenter that opens the site.
 * The settings are read again on each Load call, and nothing checks them between the two steps.
 */
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.MerchantSite
{
    public class LoadMerchantSiteUseCase : ILoadMerchantSiteUseCase
    {
        private readonly ILoadMerchantSitePresenter loadMerchanteSitePresenter;
        private readonly IMerchantHostSettingsDao merchantHostSettingsDao;

        public LoadMerchantSiteUseCase(ILoadMerchantSitePresenter loadMerchanteSitePresenter, IMerchantHostSettingsDao merchantHostSettingsDao)
        {
            this.loadMerchanteSitePresenter = loadMerchanteSitePresenter;
            this.merchantHostSettingsDao = merchantHostSettingsDao;
        }

        public void Load()
        {
            var merchantSettings = merchantHostSettingsDao.Load();

            loadMerchanteSitePresenter.Load(merchantSettings);
        }
    }
}
