/*
 * Removes one QuickBill account after the user confirms. It clears the account's Worldpay
 * settings, then its global Worldpay settings, then its QuickBill entry. If the removed account
 * was the default and others remain, the first remaining one becomes default. Write failures map
 * to Failed and other exceptions to Undefined; a declined prompt or a non-QuickBill id gives
 * Cancelled.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.WorldpaySettings;

using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Logging;
using Brivino.Pos.Worldpay.Core.Settings;

using System;

namespace Pelnero.BillingStatements.Settings
{
    public class RemoveQuickBillAccountUseCase
    {
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IMessagePresenter messagePresenter;
        private readonly RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase;
        private readonly IGlobalWorldpaySettingsDao globalWorldpaySettingsDao;

        private readonly ILog log = Logging.MakeLogger(typeof(RemoveQuickBillAccountUseCase));

        public RemoveQuickBillAccountUseCase(IQuickBillAccountSettingsDao quickBillAccountSettingsDao, 
            IMessagePresenter messagePresenter, 
            RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase, 
            IGlobalWorldpaySettingsDao globalWorldpaySettingsDao)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.messagePresenter = messagePresenter;
            this.removeWorldpaySettingsUseCase = removeWorldpaySettingsUseCase;
            this.globalWorldpaySettingsDao = globalWorldpaySettingsDao;
        }

        public RemoveQuickBillAccountResult Execute(IDataId dataId)
        {
            // The question is shown before the id type is checked, so the user is asked even when
            // the id is then rejected.
            var result = messagePresenter.WarnUserWithQuestion(BuildRemoveMessage());

            if (!(dataId is QuickBillDataId qbDataId) || result != BrivinoDialogResult.Yes)
            {
                return RemoveQuickBillAccountResult.Cancelled;
            }

            try
            {
                var accountSettings = quickBillAccountSettingsDao.Load();
                // If the id is not stored, account stays null and nothing is removed, yet the
                // method still returns Success.
                var account = accountSettings.QuickBillAccounts.Find(a => a.AccountId == qbDataId.AccountId);

                if (account != null)
                {
                    // All three removals get the same dataId. If one throws, the later ones do not
                    // run, and the catch blocks below choose the result.
                    removeWorldpaySettingsUseCase.Execute(dataId);
                    globalWorldpaySettingsDao.Remove(dataId);
                    quickBillAccountSettingsDao.Remove(dataId);

                    // This passes the settings loaded before the removals, whose list still
                    // includes the removed account.
                    UpdateDefaultQuickBillAccount(account, accountSettings);
                }
            }
            catch (WriteQuickBillSettingsException)
            {
                log.Error("Could not write quickBill settings to file.");
                return RemoveQuickBillAccountResult.Failed;
            }
            catch (Exception e)
            {
                log.Error("Unhandled error writing quickbill settings to file", e);
                return RemoveQuickBillAccountResult.Undefined;
            }
            return RemoveQuickBillAccountResult.Success;
        }

        private void UpdateDefaultQuickBillAccount(QuickBillAccount account, QuickBillSettings quickBillSettings)
        {
            // Because the count still includes the removed account, more than one means another
            // account remains. Settings are then reloaded and index 0 becomes default; for
            // example, if the reloaded list is [B, C], B becomes default.
            if (account.Default && quickBillSettings.QuickBillAccounts.Count > 1)
            {
                quickBillSettings = quickBillAccountSettingsDao.Load();
                quickBillSettings.QuickBillAccounts[0].Default = true;
                quickBillAccountSettingsDao.Save(quickBillSettings);
            }
        }

        private MessageDetails BuildRemoveMessage()
        {
            return new MessageDetails()
            {
                Message = "Are you sure you want to remove this account?",
                Title = "QuickBill"
            };
        }
    }
}
