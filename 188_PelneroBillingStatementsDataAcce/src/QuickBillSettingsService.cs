/*
 * Loads QuickBill account settings and, for each account with EnableEStatementsPayments set,
 * replaces its WorldpaySettings with the global settings looked up by that account's id. Other
 * accounts keep whatever the DAO returned. The object returned by the DAO is changed in place and
 * then returned.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.BillingStatements.DataAccess
{
    public class QuickBillSettingsService : IQuickBillSettingsService
    {
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;

        public QuickBillSettingsService(IQuickBillAccountSettingsDao quickBillAccountSettingsDao, 
            IGlobalWorldpaySettingsService globalWorldpaySettingsService)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
        }

        public QuickBillSettings Load()
        {
            var quickBillSettings = quickBillAccountSettingsDao.Load();
            foreach (var quickBillAccount in quickBillSettings.QuickBillAccounts)
            {
                if (quickBillAccount.EnableEStatementsPayments)
                {
                    // The lookup key is a QuickBillDataId built with false, with only AccountId
                    // set.
                    quickBillAccount.WorldpaySettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(new QuickBillDataId(false) { AccountId = quickBillAccount.AccountId });
                }
            }
            return quickBillSettings;
        }
    }
}
