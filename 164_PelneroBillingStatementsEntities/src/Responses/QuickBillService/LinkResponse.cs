/*
 * Reply made up of a status code, errors and Meta only. Meta is reused by other replies here and
 * holds a correlation ID.
 */
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Entities.Responses.QuickBillService
{
    public class LinkResponse
    {
        public string statusCode { get; set; }

        public List<ServiceErrors> errors { get; set; }

        public Meta meta { get; set; }
    }

    public class Meta
    {
        public string correlationId { get; set; }
    }
}
