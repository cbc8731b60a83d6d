/*
 * Loads Moneris host settings from XML under the settings location, passing "MonerisSettings" to
 * the XML reader, and sets an embedded image resource as the button image before returning them.
 */
using Pelnero.DataAccess.File;
using Pelnero.DorroRix.DataAccess.Properties;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Moneris.Core.Settings;

namespace Pelnero.DorroRix.DataAccess.Moneris
{
    public class MonerisMerchantHostSettingsDao : IMerchantHostSettingsDao
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof (MonerisMerchantHostSettingsDao));
        private readonly XmlDao<MonerisHostSettings> xmlDao;

        public MonerisMerchantHostSettingsDao(ISettingsLocator settingsLocator)
        {
            xmlDao = new XmlDao<MonerisHostSettings>(settingsLocator.GetSettingsLocation(), "MonerisSettings");
        }

        public Brivino.Pos.Entities.IMerchantHostSettings Load()
        {
            Log.Info("Loading settings from [" + xmlDao.FileLocation + "]");

            try
            {
                return LoadSettings();
            }
            catch
            {
                // The failure is logged as an error and rethrown, so callers still receive the
                // original exception.
                Log.Error("MonerisSettings failed to load. This may result in a major loss of functionality.");
                throw;
            }
        }

        private MonerisHostSettings LoadSettings()
        {
            var settings = xmlDao.Load();
            Log.Info("MonerisSettings loaded");

            // This assignment runs after every load, so any button image read from the file is
            // replaced by the resource.
            settings.ButtonImage = Resources.moneris;
            return settings;
        }
    }
}
