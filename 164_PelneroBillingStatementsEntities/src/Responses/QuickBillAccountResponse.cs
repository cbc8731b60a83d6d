/*
 * Result of saving QuickBill settings: the outcome, an account error flag, a message, the
 * resulting accounts and the account ID that had an error.
 */
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Entities.Responses
{
    public class QuickBillAccountResponse
    {
        public SaveQuickBillSettingsResult Result { get; set; }
        public bool AccountError { get; set; }

        public string Message { get; set; }

        public List<QuickBillAccount> QuickBillAccounts { get; set; }

        public string AccountIdWithError { get; set; }
    }
}
