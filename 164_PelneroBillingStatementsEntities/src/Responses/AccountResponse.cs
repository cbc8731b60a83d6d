/*
 * Shape of a QuickBill service reply that carries account data alongside a status code, an error
 * list and correlation metadata.
 */
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Entities.Responses
{
    public class AccountResponse
    {
        public string statusCode { get; set; }
        public List<QuickBillService.ServiceErrors> errors { get; set; }
        public QuickBillService.Meta meta { get; set; }
        public QuickBillService.ServiceResponseData.AccountData data { get; set; }
    }
}
