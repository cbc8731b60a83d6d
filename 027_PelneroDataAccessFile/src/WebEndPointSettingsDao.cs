/*
 * Loads and saves WebEndPointSettings as an XML file by handing the work to a generic XmlDao,
 * logging before and after each step. The file path comes from the settings locator once, at
 * construction. Load logs and rethrows any failure, while a failed write is caught and logged
 * inside XmlDao.Save.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;

namespace Pelnero.DataAccess.File
{
	public class WebEndPointSettingsDao : IWebEndPointSettingsDao
	{
		private readonly XmlDao<WebEndPointSettings> xmlDao;
		
		private readonly ILog log = Logging.MakeLogger(typeof(WebEndPointSettingsDao));
		
		public WebEndPointSettingsDao(ISettingsLocator settings){
			// The location is read only here, so every later Load and Save uses this same path.
			xmlDao = new XmlDao<WebEndPointSettings>(settings.GetWebEndPointSettingsLocation());
		}

		public WebEndPointSettings Load()
		{
			log.Info("Loading WebEndPoint settings from [" + xmlDao.FileLocation +"]");
			
			try
			{
				WebEndPointSettings settings = xmlDao.Load();
				log.Info("WebEndPoints settings loaded");
				return settings;
			}
			catch (System.Exception e)
			{
				log.Error("WebEndPoint settings failed to load with exception", e);
				// A bare throw keeps the original stack trace, so callers still see the failure
				// after it is logged.
				throw;
			}
		}
		
		public void Save(WebEndPointSettings settings)
		{
			log.Info("Saving WebEndPoint settings to [" + xmlDao.FileLocation +"]");
			xmlDao.Save(settings);
			log.Info("WebEndPoint settings saved");
		}
	}
}
