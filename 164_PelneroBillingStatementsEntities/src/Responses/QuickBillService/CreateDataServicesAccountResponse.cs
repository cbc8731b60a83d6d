/*
 * Reply to a data services account creation: a status code, a data part holding a username and
 * password, and any service errors.
 */
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Entities.Responses.QuickBillService
{
    public class CreateDataServicesAccountResponse
    {
        public string statusCode { get; set; }

        public CreateDataServicesAccountData data { get; set; }

        public List<ServiceErrors> errors { get; set; }
    }

    public class CreateDataServicesAccountData
    {
        public string username { get; set; }

        public string password { get; set; }
    }
}
