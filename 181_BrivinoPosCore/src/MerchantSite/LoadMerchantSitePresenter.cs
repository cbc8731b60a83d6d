/*
 * Opens the merchant host's SiteUrl by handing it to Process.Start. Any exception, including one
 * from null settings, is logged and swallowed, so callers never see a failure.
 */
using System;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.MerchantSite
{
    public class LoadMerchantSitePresenter : ILoadMerchantSitePresenter
    {
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(LoadMerchantSitePresenter));

        public void Load(IMerchantHostSettings settings)
        {
            try
            {
                // The URL is passed as the file name to start.
                System.Diagnostics.Process.Start(settings.SiteUrl);
            }
            catch (Exception e)
            {
                log.Error($@"Unable to Load Merchant site, failed with exception: [{e}]");
            }
        }
    }
}
