/*
 * Validates and persists one QuickBill account. New accounts are checked for a duplicate id and
 * verified remotely before anything is written; existing accounts skip both steps and have their
 * stored fields overwritten. The write loads settings, adds or updates the account, creates an
 * eTrans account for new ones, applies the default flag and saves. Each returned outcome also sets
 * the caller's ISettingsStatus to QbError or QbVerified.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Responses;

using Brivino.Logging;

using System;
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Settings
{
    public class SaveQuickBillAccountSettingsUseCase
    {
        private readonly RegisterQuickBillAccountService registerQuickBillAccountService;
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IRegisterETransAccountService eTransAccountService;

        private readonly ILog log = Logging.MakeLogger(typeof(SaveQuickBillAccountSettingsUseCase));

        public SaveQuickBillAccountSettingsUseCase(RegisterQuickBillAccountService registerQuickBillAccountService, 
            IQuickBillAccountSettingsDao quickBillAccountSettingsDao,
            IRegisterETransAccountService eTransAccountService)
        {
            this.registerQuickBillAccountService = registerQuickBillAccountService;
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.eTransAccountService = eTransAccountService;
        }

        public QuickBillAccountResponse Execute(QuickBillAccount account, bool isNewAccount, ISettingsStatus settingsStatus)
        {
            // A null account throws before the status is touched, whereas blank details below
            // return a Failed response.
            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            // A null, empty or whitespace-only id or password is rejected without loading settings
            // or calling the remote service.
            if (string.IsNullOrWhiteSpace(account.Password) || string.IsNullOrWhiteSpace(account.AccountId))
            {
                settingsStatus.SetStatus(SaveSettingsStatus.QbError);
                log.Error("Invalid QuickBill account information");
                return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.Failed, Message = "Invalid account information", AccountError = true };
            }

            // Only new accounts reach the duplicate check and the remote verification; an update
            // writes straight away with the credentials supplied.
            if (isNewAccount)
            {
                if (IsDuplicateAccount(account))
                {
                    return ReturnDuplicateAccountResponse(settingsStatus);
                }

                // Any result other than Success, including NotEnabled, stops the save and becomes
                // an error response.
                var response = registerQuickBillAccountService.Execute(account.AccountId, account.Password);

                if (response.Result != SaveQuickBillSettingsResult.Success)                
                {
                    settingsStatus.SetStatus(SaveSettingsStatus.QbError);
                    return BuildErrorMessage(response);
                }
            }
                    
            // New and existing accounts both finish here once validation and any remote check have
            // passed.
            return WriteSettings(account, isNewAccount, settingsStatus);
        }

        private QuickBillAccountResponse ReturnDuplicateAccountResponse(ISettingsStatus settingsStatus)
        {
            settingsStatus.SetStatus(SaveSettingsStatus.QbError);
            log.Error("Unable to save account. Account Id already exists.");
            return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.DuplicateAccountError, Message = "Unable to save account. Account Id already exists.", AccountError = true };
        }

        /// <summary>
        /// This loads settings separately from the later write and matches ids with case-sensitive
        /// string equality, so "ab" and "AB" count as different accounts.
        /// </summary>
        private bool IsDuplicateAccount(QuickBillAccount account)
        {
            QuickBillSettings settings = quickBillAccountSettingsDao.Load();
            QuickBillAccount optionsQuickBillAccount = settings.QuickBillAccounts.Find(a => a.AccountId == account.AccountId);
            return optionsQuickBillAccount != null;
        }

        /// <summary>
        /// Changes the register service's response in place and returns it, adding AccountError and
        /// a user-facing Message chosen by its Result. Any result not listed gets the generic text.
        /// </summary>
        private QuickBillAccountResponse BuildErrorMessage(QuickBillAccountResponse result)
        {
            result.AccountError = true;

            switch (result.Result)
            {
                case SaveQuickBillSettingsResult.ConnectionError:
                    result.Message = "Unable to connect to server, wait a few minutes and try again.";
                    break;
                case SaveQuickBillSettingsResult.AuthenticationError:
                    result.Message = "Account authentication failed.";
                    break;
                case SaveQuickBillSettingsResult.NotEnabled:
                    result.Message = "Account is not enabled";
                    break;
                default:
                    result.Message = "Error encountered, try again.";
                    break;                
            }
            
            log.Error(result.Message);
            return result;
        }

        /// <summary>
        /// Any exception from loading, updating, the eTrans call or saving becomes a WriteError
        /// response here, so Execute does not throw for write problems.
        /// </summary>
        private QuickBillAccountResponse WriteSettings(QuickBillAccount account, bool isNewAccount, ISettingsStatus settingsStatus)
        {
            QuickBillSettings quickBillSettings;

            try
            {
                quickBillSettings = SaveAccountSettings(account, isNewAccount);
            }
            catch (Exception ex)
            {
                return ReturnWriteErrorResponse(settingsStatus, ex);
            }
                        
            return ReturnSavedAccountSuccessResponse(settingsStatus, quickBillSettings);
        }

        /// <summary>
        /// Load, add or update, and eTrans creation share one try; a failure there is logged
        /// and rethrown, so the settings are not saved below.
        /// </summary>
        private QuickBillSettings SaveAccountSettings(QuickBillAccount account, bool isNewAccount)
        {
            // Keeps a non-null object if Load throws; the failure is rethrown, so no save runs on
            // an empty settings object.
            var quickBillSettings = new QuickBillSettings();
            try
            {
                quickBillSettings = quickBillAccountSettingsDao.Load();

                if (isNewAccount)
                {
                    
                    // The count is logged before the add, so it is the number of accounts already
                    // stored.
                    log.Info($"Saving new QuickBill accounts. [Count: {quickBillSettings.QuickBillAccounts.Count}]");
                    // The caller's own object is added, so SetDefault below works on the same
                    // instance that gets saved.
                    quickBillSettings.QuickBillAccounts.Add(account);
                    eTransAccountService.CreateAccount(account);
                }
                else
                {
                    // If the id is not in the stored list, UpdateAccount throws
                    // NullReferenceException. The catch logs and rethrows it, and it ends as a
                    // WriteError response.
                    UpdateAccount(quickBillSettings.QuickBillAccounts, account);
                }
            }
            catch (Exception ex)
            {
                log.Error("Could not save QuickBill account or create eTrans account.", ex);
                throw;
            }

            // SetDefault runs for both new and updated accounts, once the list holds the account.
            SetDefault(quickBillSettings.QuickBillAccounts, account);
            quickBillAccountSettingsDao.Save(quickBillSettings);
            return quickBillSettings;
        }


        /// <summary>
        /// The returned QuickBillAccounts is the list just saved, including the added or updated
        /// account.
        /// </summary>
        private QuickBillAccountResponse ReturnSavedAccountSuccessResponse(ISettingsStatus settingsStatus, QuickBillSettings quickBillSettings)
        {
            settingsStatus.SetStatus(SaveSettingsStatus.QbVerified);
            log.Info("Saved QuickBill account successfully.");
            return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.Success, QuickBillAccounts = quickBillSettings.QuickBillAccounts };            
        }

        private QuickBillAccountResponse ReturnWriteErrorResponse(ISettingsStatus settingsStatus, Exception ex)
        {
            settingsStatus.SetStatus(SaveSettingsStatus.QbError);
            log.Error("Write Error", ex);
            return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.WriteError, Message = "WriteError", AccountError = true };
        }

        /// <summary>
        /// Copies every editable field onto the stored entry in place. AccountId is the match key
        /// and is not copied.
        /// </summary>
        private void UpdateAccount(List<QuickBillAccount> optionsQuickBillAccounts, QuickBillAccount account)
        {
            QuickBillAccount optionsQuickBillAccount = optionsQuickBillAccounts.Find(a => a.AccountId == account.AccountId);
            optionsQuickBillAccount.Default = account.Default;
            optionsQuickBillAccount.Name = account.Name;
            optionsQuickBillAccount.Password = account.Password;
            optionsQuickBillAccount.Color = account.Color;
            optionsQuickBillAccount.Mastercard = account.Mastercard;
            optionsQuickBillAccount.Visa = account.Visa;
            optionsQuickBillAccount.Discover = account.Discover;
            optionsQuickBillAccount.Amex = account.Amex;
            optionsQuickBillAccount.EnableEStatementsPayments = account.EnableEStatementsPayments;
            optionsQuickBillAccount.EstatementsEnabled = account.EstatementsEnabled;
            optionsQuickBillAccount.MailedStatementsEnabled = account.MailedStatementsEnabled;
            optionsQuickBillAccount.TextStatementsEnabled = account.TextStatementsEnabled;
            optionsQuickBillAccount.TextConsentGiven = account.TextConsentGiven;
            optionsQuickBillAccount.WorldpaySettings = account.WorldpaySettings;
            optionsQuickBillAccount.RegistrationCode = account.RegistrationCode;
        }
        
        /// <summary>
        /// Only a true Default changes other entries, with each flag set by id match. For example,
        /// saving B as default over [A default, B, C] leaves only B true. A false Default leaves
        /// the other entries untouched.
        /// </summary>
        private static void SetDefault(List<QuickBillAccount> optionsQuickBillAccounts, QuickBillAccount account)
        {
            if (account.Default)
            {
                foreach (var optionsQuickBillAccount in optionsQuickBillAccounts)
                {
                    optionsQuickBillAccount.Default = optionsQuickBillAccount.AccountId == account.AccountId;
                }
            }
        }

    }
}
