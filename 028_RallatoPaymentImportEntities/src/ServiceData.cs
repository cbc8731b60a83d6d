/*
 * Envelope for one OnlinePayment with its type name, version and acknowledgement URLs. It is
 * passed to IDataServicesDao.SendAcknowledgement.
 */
using System.Collections.Generic;

namespace Rallato.PaymentImport.Entities
{
    public class ServiceData
    {
        public OnlinePayment Data { get; set; }
        public string ServiceDataType { get; set; }
        public string Version { get; set; }
        public List<string> AcknowledgeUrls { get; set; }
    }
}
