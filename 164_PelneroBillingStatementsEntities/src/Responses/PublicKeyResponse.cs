/*
 * Service reply that carries a public key in data, plus the status code, error list and
 * correlation metadata shared with other replies.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Responses.QuickBillService;

namespace Pelnero.BillingStatements.Entities.Responses
{
    public class PublicKeyResponse
    {
        public string statusCode { get; set; }
        public List<ServiceErrors> errors { get; set; }
        public Meta meta { get; set; }
        public QuickBillService.PublicKeyResponseData.Data data { get; set; }
    }
}
