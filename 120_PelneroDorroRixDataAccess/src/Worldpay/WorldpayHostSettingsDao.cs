/*
 * Assembles host settings from three URLs, each looked up by key through IUrlService, plus a
 * button image from the assembly's resources. Load only adds error logging around LoadSettings and
 * rethrows, so callers still receive the original exception.
 */
using System.Drawing;
using Pelnero.Common.Services.Url;
using Pelnero.DorroRix.DataAccess.Properties;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.DorroRix.DataAccess.Worldpay
{
    public class WorldpayHostSettingsDao : IMerchantHostSettingsDao
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof(WorldpayHostSettingsDao));
        private readonly IUrlService urlService;
        /// <summary>
        /// Keys passed to IUrlService.Get, one for each URL.
        /// </summary>
        const string worldpay_host = "worldpay_host";
        const string worldpay_transaction = "worldpay_transaction";
        const string worldpay_site = "worldpay_site";

        public WorldpayHostSettingsDao(IUrlService urlService)
        {
            this.urlService = urlService;
        }

        public IMerchantHostSettings Load()
        {
            try
            {
                return LoadSettings();
            }
            catch
            {
                Log.Error($"WorldpayHostSettings failed to load. This may result in a major loss of functionality.");
                throw;
            }
        }

        private WorldpayHostSettings LoadSettings()
        {
            WorldpayHostSettings settings = new WorldpayHostSettings();
            settings.Host = urlService.Get(worldpay_host);
            settings.TransactionHost = urlService.Get(worldpay_transaction);
            settings.SiteUrl = urlService.Get(worldpay_site);
            // GetObject returns null for a missing resource, which leaves ButtonImage null; the
            // cast throws only when the resource exists but isn't an Image.
            settings.ButtonImage = (Image)Resources.ResourceManager.GetObject("Worldpay");

            Log.Info("WorldpayHostSettings loaded");
            return settings;
        }
    }
}
