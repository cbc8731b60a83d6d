using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.Submission;
using Brivino.Logging;
using System;

namespace Pelnero.BillingStatements.Settings
{
    /// <summary>
    /// Asks the online billing service for an account's settings and maps the reply to an
    /// EnableStatementsResult for one statement type.
    /// </summary>
    public class EnableStatementsUseCase
    {
        private readonly IQuickBillService quickBillService;
        private readonly ILog log = Logging.MakeLogger(typeof(EnableStatementsUseCase));
        public EnableStatementsUseCase(IQuickBillService quickBillService)
        {
            this.quickBillService = quickBillService;
        }

        /// <summary>
        /// Determines if the estatements for an account is already enabled and if there are any errors to word out to the user.
        /// </summary>
        /// <param name="accountId">The account id provided by the user to determine if estatements are enabled</param>
        /// <param name="password">The password associated with the accountId to see if the user is able to access the account</param>
        /// <returns>A response enum that determined whether the estatments are enabled and if something went wrong and what was wrong</returns>
        public EnableStatementsResult IsEstatementsAccountEnabled(string accountId, string password)
        {
            try
            {
                var accountResponse = quickBillService.GetAccountSettings(accountId, password);

                // Status codes are compared as strings, so only the exact text "200" counts as
                // success.
                if (accountResponse.statusCode == "200")
                {
                    return BuildResponse(accountResponse.data.ElectronicStatementsEnabled, "Electronic");
                }

                return BuildError(accountResponse.statusCode);
            }
            catch (Exception e)
            {
                log.Error("An internal server error occurred, please try again later.", e);
            }
            return EnableStatementsResult.InternalServerError;
        }

        /// <summary>
        /// Determines if the  mailed statements for an account is already enabled and if there are any errors to word out to the user.
        /// </summary>
        /// <param name="accountId">The account id provided by the user to determine if mailed statements are enabled</param>
        /// <param name="password">The password associated with the accountId to see if the user is able to access the account</param>
        /// <returns>A response enum that determines whether the mailed statements are enabled and if something went wrong and what was wrong</returns>
        public EnableStatementsResult IsMailedStatementsAccountEnabled(string accountId, string password)
        {
            try
            {
                var accountResponse = quickBillService.GetAccountSettings(accountId, password);

                if (accountResponse.statusCode == "200")
                {
                    return BuildResponse(accountResponse.data.MailStatementsEnabled, "Mailed");
                }

                return BuildError(accountResponse.statusCode);
            }
            catch (Exception e)
            {
                log.Error("An internal server error occurred, please try again later.", e);
            }
            return EnableStatementsResult.InternalServerError;
        }

        public EnableStatementsResult IsTextStatementsAccountEnabled(string accountId, string password)
        {
            try
            {
                var accountResponse = quickBillService.GetAccountSettings(accountId, password);

                if (accountResponse.statusCode == "200")
                {
                    return BuildResponse(accountResponse.data.TextStatementsEnabled, "Phone Text");
                }

                return BuildError(accountResponse.statusCode);
            }
            catch (Exception e)
            {
                log.Error("An internal server error occurred, please try again later.", e);
            }
            return EnableStatementsResult.InternalServerError;
        }

       

        /// <summary>
        /// The messageType text only appears in the warning logged when the type is disabled.
        /// </summary>
        private EnableStatementsResult BuildResponse(bool enabled, string messageType)
        {
            if (enabled)
            {
                return EnableStatementsResult.Success;
            }
            log.Warn($"{messageType} Statements are not enabled for this account.");
            return EnableStatementsResult.NotEnabled;
        }

        /// <summary>
        /// 401, 403 and 404 have their own results; every other code, including other 2xx codes,
        /// maps to ServerError.
        /// </summary>
        private EnableStatementsResult BuildError(string statusCode)
        {
            switch (statusCode)
            {
                case "401":
                    log.Error($"Account credentials are incorrect: {statusCode}");
                    return EnableStatementsResult.InvalidCredentials;
                case "403":
                    log.Error($"Access to the requested account is forbidden: {statusCode}");
                    return EnableStatementsResult.AccountIsForbidden;
                case "404":
                    log.Error($"Requested account does not exist: {statusCode}");
                    return EnableStatementsResult.AccountDoesNotExist;
                default:
                    log.Error($"An internal server error occurred, please try again later.: {statusCode}");
                    return EnableStatementsResult.InternalServerError;
            }
        }
    }
}
