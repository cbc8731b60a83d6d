/*
 * Looks up the display color saved for one QuickBill account in the stored account settings, and
 * falls back to "White" when no account with that id exists.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class GetStatementColorController
    {
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;

        public static IFactory<GetStatementColorController> Factory { get; set; }

        public GetStatementColorController(IQuickBillAccountSettingsDao quickBillAccountSettingsDao)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
        }

        public string Execute(string accountId)
        {
            // Settings are loaded again on every call; Find returns the first account whose
            // AccountId matches exactly, or null if none does.
            QuickBillAccount quickBillAccount = quickBillAccountSettingsDao.Load().QuickBillAccounts.Find(a => a.AccountId == accountId);

            return quickBillAccount != null ? quickBillAccount.Color : "White"; 
        }
    }
}
