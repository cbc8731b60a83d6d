/*
 * Holds the QuickBill server connection values, statement option flags and the list of configured
 * accounts. The account list starts empty rather than null, so callers can add to it or enumerate
 * it at once.
 */
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Entities
{
    public class QuickBillSettings
    {
        public string Server { get; set; }
        public string Protocol { get; set; }
        public bool SendToDocumentCenter { get; set; }
        public bool IsVerifyStatementsSelected { get; set; }
        public bool InsuranceFlag { get; set; }
        public bool AdaInProcCodeDescription { get; set; }
        public bool ProviderIdInProcCodeDescription { get; set; }
        public string DefaultServer { get; set; }
        public string DefaultPort { get; set; }
        public List<QuickBillAccount> QuickBillAccounts { get; set; } = new List<QuickBillAccount>();
    }
}
