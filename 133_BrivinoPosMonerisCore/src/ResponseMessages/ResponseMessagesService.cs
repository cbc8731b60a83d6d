/*
 * Loads the response message table from its data access object on the first request and returns
 * that same instance on later calls.
 */
namespace Brivino.Pos.Moneris.Core.ResponseMessages
{
    public class ResponseMessagesService
    {
        private readonly IResponseMessagesDao responseMessagesDao;
        private ResponseMessages responseMessages;

        public ResponseMessagesService(IResponseMessagesDao responseMessagesDao)
        {
            this.responseMessagesDao = responseMessagesDao;
        }

        public ResponseMessages GetResponseMessages()
        {
            // If Load returns null, the field stays null and the next call loads again.
            return responseMessages ?? (responseMessages = responseMessagesDao.Load());
        }
    }
}
