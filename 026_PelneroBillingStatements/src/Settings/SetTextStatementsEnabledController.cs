/*
 * Handles text statement requests through the same account settings lookup as the other enable
 * checks; DisableTextStatements returns Success without calling the service.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Submission;
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class SetTextStatementsEnabledController
    {
        private readonly IQuickBillService quickBillService;

        public SetTextStatementsEnabledController(IQuickBillService quickBillService)
        {
            this.quickBillService = quickBillService;
        }

        public static IFactory<SetTextStatementsEnabledController> Factory { get; set; }

        public EnableStatementsResult EnableTextStatements(string accountId, string password)
        {
            // A fresh use case is built per call; it returns Success only on a 200 response with
            // TextStatementsEnabled true, and maps other codes to credential, forbidden,
            // missing-account or server-error results.
            var enableEStatementsUseCase = new EnableStatementsUseCase(quickBillService);
            return enableEStatementsUseCase.IsTextStatementsAccountEnabled(accountId, password);
        }

        public EnableStatementsResult DisableTextStatements(string accountId, string password)
        {
            return EnableStatementsResult.Success;
        }

    }
}
