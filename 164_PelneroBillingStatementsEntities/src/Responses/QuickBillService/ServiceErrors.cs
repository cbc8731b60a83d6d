/*
 * One error entry from a QuickBill service reply: code, title, description and source.
 */
namespace Pelnero.BillingStatements.Entities.Responses.QuickBillService
{
    public class ServiceErrors
    {
        public string code { get; set; }

        public string title { get; set; }

        public string description { get; set; }

        public string source { get; set; }
    }
}
