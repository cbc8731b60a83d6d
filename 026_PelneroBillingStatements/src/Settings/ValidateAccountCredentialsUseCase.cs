/*
 * Checks whether a stored QuickBill account is ready for statement payments and reports an
 * AccountCredentialsState. The checks run in order: no stored accounts or no match for the id
 * gives NoQuickBillUsers, and payments switched off gives PaymentsNotEnabled. A stored
 * registration code that differs from one rebuilt from the global Worldpay settings gives
 * Modified; otherwise the result is Valid.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;

using Rallato.WorldpaySettings;

using Brivino.Logging;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.BillingStatements.Settings
{
    public class ValidateAccountCredentialsUseCase : IValidateAccountCredentialsUseCase
    {
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly WorldpayRegistrationCodeUseCase quickBillAccountRegistrationCodeUseCase;

        private readonly ILog log = Logging.MakeLogger(typeof(ValidateAccountCredentialsUseCase));

        public ValidateAccountCredentialsUseCase(
            IQuickBillAccountSettingsDao quickBillAccountSettingsDao, 
            IGlobalWorldpaySettingsService globalWorldpaySettingsService,
            WorldpayRegistrationCodeUseCase quickBillAccountRegistrationCodeUseCase)
        {
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;            
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
            this.quickBillAccountRegistrationCodeUseCase = quickBillAccountRegistrationCodeUseCase;
        }

        public AccountCredentialsState Execute(string accountId)
        {            
            var settings = quickBillAccountSettingsDao.Load();

            // An empty list returns before any lookup or Worldpay call.
            if(settings.QuickBillAccounts.Count == 0)
            {
                log.Info("No QuickBill Users");
                return AccountCredentialsState.NoQuickBillUsers;
            }

            // If the id is not among stored accounts, account is null and it is reported as
            // having no QuickBill user.
            var account = settings.QuickBillAccounts.Find(a => a.AccountId == accountId);
            if (account == null)
            {
                log.Info("No QuickBill User for account");
                return AccountCredentialsState.NoQuickBillUsers;
            }
            // Global Worldpay settings are fetched before the payments check, so this call runs
            // even when the result will be PaymentsNotEnabled.
            var worldpaySettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(new QuickBillDataId { AccountId = accountId });

            // Because this check comes first, an account with payments off reports
            // PaymentsNotEnabled even if its registration code also differs.
            if (IsPaymentsDisabled(account))
            {
                log.Info("QuickBill Email payments not enabled");
                return AccountCredentialsState.PaymentsNotEnabled;
            }

            if (IsRegistrationCodeModified(account, worldpaySettings))
            {
                log.Info("Credentials have been modified");
                return AccountCredentialsState.Modified;
            }

            return AccountCredentialsState.Valid;
        }

        /// <summary>
        /// Rebuilds the code from the global Worldpay account id, token and acceptor id and
        /// compares it with the code stored on the account. Any difference counts as Modified.
        /// </summary>
        private bool IsRegistrationCodeModified(QuickBillAccount account, Brivino.Pos.Worldpay.Core.Settings.GlobalWorldpaySettings worldpaySettings)
        {
            var registrationCode = quickBillAccountRegistrationCodeUseCase.GetRegistrationCode(
                worldpaySettings.AccountId, 
                worldpaySettings.AccountToken, 
                worldpaySettings.AcceptorId);

            return registrationCode != account.RegistrationCode;

        }

        private static bool IsPaymentsDisabled(QuickBillAccount account)
        {
            return !account.EnableEStatementsPayments;
        }

    }
}
