/*
 * General service reply. Its data member is the ServiceResponseData Data type, imported by the
 * using above, not the PublicKeyResponseData type.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Responses.QuickBillService.ServiceResponseData;

namespace Pelnero.BillingStatements.Entities.Responses.QuickBillService
{
    public class ServiceResponse
    {
        public string statusCode { get; set; }

        public List<ServiceErrors> errors { get; set; }

        public Meta meta { get; set; }

        public Data data { get; set; }
    }
}
