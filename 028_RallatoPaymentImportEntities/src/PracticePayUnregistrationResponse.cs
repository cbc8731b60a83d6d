/*
 * Reply to IDataServicesDao.Unregister that holds only a status code, as text.
 */
namespace Rallato.PaymentImport.Entities
{
    public class PracticePayUnregistrationResponse
    {
        public string statusCode { get; set; }
    }
}
