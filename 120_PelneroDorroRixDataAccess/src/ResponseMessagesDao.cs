/*
 * Loads response messages from an XML file located through the settings locator and wraps them in
 * ResponseMessages. The file is read again on every Load call. Any load failure is logged as a
 * warning and replaced by an empty list, so callers get an empty message set rather than an
 * exception.
 */
using System.Collections.Generic;
using Pelnero.DataAccess.File;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Moneris.Core.ResponseMessages;

namespace Pelnero.DorroRix.DataAccess
{
    public class ResponseMessagesDao : IResponseMessagesDao
    {
        private readonly XmlDao<List<ResponseMessage>> _xmlDao;

        private static readonly ILog Log = Logging.MakeLogger(typeof(ResponseMessagesDao));

        public ResponseMessagesDao(ISettingsLocator settingsLocator)
        {
            _xmlDao = new XmlDao<List<ResponseMessage>>(settingsLocator.GetResponseMessagesLocation());
        }

        public ResponseMessages Load()
        {
            // An empty list still produces a ResponseMessages object, never null.
            return new ResponseMessages(LoadResponseMessages());
        }

        private List<ResponseMessage> LoadResponseMessages()
        {
            Log.Info($"Loading response messages from [{_xmlDao.FileLocation}]");

            List<ResponseMessage> responseMessages = LoadResponseMessagesFromFile();

            Log.Info("Loading response messages completed");
            return responseMessages;
        }

        private List<ResponseMessage> LoadResponseMessagesFromFile()
        {
            try
            {
                // Any exception from the load lands in the catch below.
                return _xmlDao.Load();
            }
            catch
            {
                Log.Warn("Response messages failed to load. This is non critical and will not affect processing transactions.");
                return new List<ResponseMessage>();
            }
        }
    }
}
