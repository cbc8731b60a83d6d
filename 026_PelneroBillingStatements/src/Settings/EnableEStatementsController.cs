using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.Submission;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{

    /// <summary>
    /// This controller initializes the use case for enabling esstatements for an account and 
    /// determines whether or not the submitted account is enabled for esstatements.
    /// </summary>
    public class EnableEStatementsController
    {
        private readonly IQuickBillService quickBillService;
        public EnableEStatementsController(IQuickBillService quickBillService)
        {
            this.quickBillService = quickBillService;
        }
        public static IFactory<EnableEStatementsController> Factory { get; set; }

        /// <summary>
        /// Determines if the estatements for an account is already enabled and if there are any errors to word out to the user.
        /// </summary>
        /// <param name="accountId">The account id provided by the user to determine if estatements are enabled</param>
        /// <param name="password">The password associated with the accountId to see if the user is able to access the account</param>
        /// <returns>A response enum that determined whether the estatments are enabled and if something went wrong and what was wrong</returns>
        public EnableStatementsResult IsEstatementsAccountEnabled(string accountId, string password)
        {
            // A new use case is created per call; it holds no state besides the service.
            var enableEStatementsUseCase = new EnableStatementsUseCase(quickBillService);
            return enableEStatementsUseCase.IsEstatementsAccountEnabled(accountId, password);
        }

        /// <summary>
        /// Determines if the  mailed statements for an account is already enabled and if there are any errors to word out to the user.
        /// </summary>
        /// <param name="accountId">The account id provided by the user to determine if mailed statements are enabled</param>
        /// <param name="password">The password associated with the accountId to see if the user is able to access the account</param>
        /// <returns>A response enum that determines whether the mailed statements are enabled and if something went wrong and what was wrong</returns>
        public EnableStatementsResult IsMailedStatementsAccountEnabled(string accountId, string password)
        {
            var enableEStatementsUseCase = new EnableStatementsUseCase(quickBillService);
            return enableEStatementsUseCase.IsMailedStatementsAccountEnabled(accountId, password);
        }
    }
}
