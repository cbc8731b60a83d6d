/*
 * Checks QuickBill credentials against the remote service and maps the reply's status code to a
 * save result. A 200 succeeds only if at least one statement channel is enabled, and 401, 403 and
 * 404 become AuthenticationError. Any other code or any exception ends as ConnectionError. Nothing
 * is stored here, and SaveQuickBillAccountSettingsUseCase calls this only for new accounts.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.Submission;

using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Pelnero.BillingStatements.Settings
{
    public class RegisterQuickBillAccountService
    {
        private readonly IQuickBillService quickBillService;
        private readonly ILog log = Logging.MakeLogger(typeof(RegisterQuickBillAccountService));

        public RegisterQuickBillAccountService(IQuickBillService quickBillService)
        {
            this.quickBillService = quickBillService;
        }

        public QuickBillAccountResponse Execute(string accountId, string accountPassword)
        {
            try
            {
                var result = quickBillService.GetAccountSettings(accountId, accountPassword);

                // Status codes are matched as exact strings, so a null or padded code such as "
                // 200" falls to the default branch.
                switch (result.statusCode)
                {
                    case "200":
                        // A 200 reply with electronic and mail off but text on still returns
                        // Success; with all three off it returns NotEnabled.
                        if (result.data.ElectronicStatementsEnabled || result.data.MailStatementsEnabled || result.data.TextStatementsEnabled)
                        {
                            return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.Success };
                        }

                        log.Error("Electronic Statements are not enabled for this account.");
                        return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.NotEnabled };
                    case "401":
                        log.Error("Account credentials are incorrect: " + result.statusCode);
                        return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.AuthenticationError };
                    case "403":
                        log.Error("Access to the requested account is forbidden: " + result.statusCode);
                        return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.AuthenticationError };
                    case "404":
                        log.Error("Requested account does not exist: " + result.statusCode);
                        return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.AuthenticationError };
                    // This breaks instead of returning, so unrecognised codes share the
                    // ConnectionError result at the end with thrown exceptions.
                    default:
                        log.Error("An internal server error occurred, please try again later.: " + result.statusCode);
                        break;
                }
            }
            catch
            {
                // The bare catch covers any exception from the call or from reading its reply, and
                // the exception itself is not logged.
                log.Error("Connection Error");
            }
            return new QuickBillAccountResponse { Result = SaveQuickBillSettingsResult.ConnectionError };
        }
    }

    class QuickBillServiceResponse
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }
}
