/*
 * Wraps an XmlDao over the global merchant settings file named by the locator. The file is read as
 * a fallback source, and its account identifiers are blanked on request.
 */
using Pelnero.DataAccess.File;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.DorroRix.DataAccess.Worldpay
{
    public class GlobalWorldpaySettingsXmlDao
    {
        private static readonly ILog Log = Logging.MakeLogger(typeof(GlobalWorldpaySettingsXmlDao));
        private readonly XmlDao<GlobalWorldpaySettings> xmlDao;

        public GlobalWorldpaySettingsXmlDao(ISettingsLocator settings)
        {
            xmlDao = new XmlDao<GlobalWorldpaySettings>(settings.GetGlobalMerchantSettingsLocation());
        }

        public GlobalWorldpaySettings Load()
        {
            Log.Info($"Loading WorldPay global settings from [{xmlDao.FileLocation}]");

            // Any load error is logged and rethrown as a plain Exception with the same message;
            // the original exception is not attached.
            try
            {
                return xmlDao.Load();
            }
            catch
            {
                Log.Error("WorldPay global settings failed to load. This may result in a major loss of functionality.");
                throw new System.Exception("WorldPay global settings failed to load. This may result in a major loss of functionality.");
            }
        }

        public void RemoveSettingsFromFile()
        {
            // Only the four account identifiers are blanked, and every other field is loaded and
            // written back unchanged. Unlike Load, errors here are not wrapped.
            var settings = xmlDao.Load();
            settings.AcceptorId = string.Empty;
            settings.AccountId = string.Empty;
            settings.AccountToken = string.Empty;
            settings.TerminalId = string.Empty;
            xmlDao.Save(settings);
        }
    }
}
