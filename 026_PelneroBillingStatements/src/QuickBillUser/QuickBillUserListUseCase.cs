/*
 * Builds the QuickBill user list. It loads the stored account settings through the DAO and hands
 * their account list to the presenter, which shapes and orders the rows the controller returns.
 */
using System.Collections.Generic;

using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;

namespace Pelnero.BillingStatements.QuickBillUser
{
    public class QuickBillUserListUseCase
    {
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IQuickBillUserListPresenter quickBillUserListPresenter;

        public QuickBillUserListUseCase(IQuickBillAccountSettingsDao quickBillAccountSettingsDao, IQuickBillUserListPresenter quickBillUserListPresenter)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.quickBillUserListPresenter = quickBillUserListPresenter;
        }

        public List<QuickBillUserInfo> Execute()
        {
            // Load runs on every call, and nothing is kept between calls here.
            List<QuickBillAccount> quickBillAccounts = quickBillAccountSettingsDao.Load().QuickBillAccounts;
            return quickBillUserListPresenter.Present(quickBillAccounts);
        }
    }
}
