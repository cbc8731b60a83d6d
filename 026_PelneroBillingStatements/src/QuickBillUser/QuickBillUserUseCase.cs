/*
 * Chooses the QuickBill account to work with. Select loads the saved QuickBill accounts and fails
 * with QuickBillSettingsNotValidException when there are none. It also checks whether etrans user
 * info exists. With exactly one account and etrans info present it returns that account id at
 * once; otherwise it opens the user selection dialog through QuickBillUsersPresenter and returns
 * that result, an empty string when the dialog is not confirmed with OK.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Settings;
using Rallato.Common;
using Rallato.Common.Mvvm;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using System.Collections.Generic;
using System.Linq;

namespace Pelnero.BillingStatements.QuickBillUser
{
    public class QuickBillUserUseCase 
    {
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IQuickBillUsersView quickBillUsersView;
        /// <summary>
        /// Not readonly because Select fills it with a CommandFactoryWpf when the constructor
        /// received null.
        /// </summary>
        private ICommandFactory commandFactory;
        private readonly IOptionsProviderService optionsProviderService;
        private readonly IUserInfoDao userInfoDao;

        public QuickBillUserUseCase(
            IQuickBillAccountSettingsDao quickBillAccountSettingsDao, 
            IQuickBillUsersView quickBillUsersView,
            ICommandFactory commandFactory,
            IOptionsProviderService optionsProviderService,
            IUserInfoDao userInfoDao)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.quickBillUsersView = quickBillUsersView;
            this.commandFactory = commandFactory;
            this.optionsProviderService = optionsProviderService;
            this.userInfoDao = userInfoDao;
        }

        public List<QuickBillAccount> GetQuickBillAccounts()
        {
            var settings = quickBillAccountSettingsDao.Load();
            var accounts = settings.QuickBillAccounts;
            if (accounts.Count == 0)
            {
                throw new QuickBillSettingsNotValidException("No users were found.");
            }

            return accounts;
        }

        public string Select()
        {
            if (commandFactory == null) {
                commandFactory = new CommandFactoryWpf();
            }
            var accounts = GetQuickBillAccounts();
            // Load(1) returning no records marks etrans as missing. With one account and no
            // records the dialog still opens, so the etrans warning can be shown.
            var missingEtransAccount = userInfoDao.Load(1).Count <= 0;
            if (accounts.Count == 1 && !missingEtransAccount)
            {
                return accounts[0].AccountId;
            }

            var presenter = new QuickBillUsersPresenter(quickBillUsersView, new QuickBillUserListPresenter(optionsProviderService), commandFactory);
            return presenter.Present(new QuickBillUserModel
            {
                QuickBillAccounts = accounts,
                IsMissingEtransAccount = missingEtransAccount
            });
        }
    }
}
