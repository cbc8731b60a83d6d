/*
 * Opens the merchant site by passing SiteUrl from the given host settings to Process.Start; any
 * exception is logged as an error and swallowed, so callers never see a failure.
 */
using Brivino.Logging;
using Brivino.Pos.Core.MerchantSite;
using Brivino.Pos.Entities;
using System;
using System.Diagnostics;

namespace Brivino.Pos.Moneris.Presentation.MonerisSite
{
    public class LoadMonerisSitePresenter : ILoadMerchantSitePresenter
    {
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(LoadMonerisSitePresenter));

        public void Load(IMerchantHostSettings settings)
        {
            try
            {
                Process.Start(settings.SiteUrl);
            }
            catch (Exception e)
            {
                log.Error(string.Format("Unable to Load Moneris site, failed with exception: [{0}]", e));
            }
        }
    }
}
