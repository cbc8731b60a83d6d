/*
 * QuickBill version of WorldpayMerchantCredentialsUseCase, keyed by a QuickBill account. Loading
 * the credentials list finds that account in the stored QuickBill settings, sets the register flag
 * from it, and removes the account's own entry from the list.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.WorldpaySettings;
using Pelnero.BillingStatements.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.Common.Security;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using System.Collections.Generic;

namespace Rallato.PaymentSettings.QuickBillSettings
{
    public class QuickBillWorldpayCredentials : WorldpayMerchantCredentialsUseCase
    {
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;

        public QuickBillWorldpayCredentials(IWorldpaySettingsUserControl worldpaySettingsView, IGlobalWorldpaySettingsService globalWorldpaySettingsService, ICredentialSourcesService credentialSourcesService, IPracticePaySettingsDao practicePaySettingsDao, SaveWorldpaySettingsUseCase saveWorldpaySettingsUseCase, RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase, ICommandFactory commandFactory, IQuickBillAccountSettingsDao quickBillAccountSettingsDao, IPermissionsUseCase permissionsUseCase) :
            base(worldpaySettingsView, globalWorldpaySettingsService, credentialSourcesService, practicePaySettingsDao, saveWorldpaySettingsUseCase, removeWorldpaySettingsUseCase, commandFactory, permissionsUseCase)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
        }

        public override void LoadCredentialsList(IDataId dataId, List<ImportCredentialsData> credentialsDataList)
        {
            // Any data id other than a QuickBillDataId throws InvalidCastException here.
            var quickbillDataId = (QuickBillDataId)dataId;

            var quickBillAccountSettings = quickBillAccountSettingsDao.Load();
            // List.Find returns null when no account has this id.
            var selectedQuickBillAccount = quickBillAccountSettings.QuickBillAccounts.Find(x => x.AccountId == quickbillDataId.AccountId);

            // The flag is false when no account matches the id or when that account's payments
            // flag is off.
            RegisterWorldpayCredentials = selectedQuickBillAccount?.EnableEStatementsPayments ?? false;
            // Entry names embed the account id; for example, AccountId 7 removes the entry
            // "QuickBill (7)".
            credentialsDataList?.RemoveAll(x => x.Name == $"QuickBill ({quickbillDataId.AccountId})");
        }
    }
}
