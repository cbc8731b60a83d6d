/*
 * Wraps a caller's account id in a QuickBillDataId and passes it to the remove use case, returning
 * that use case's result unchanged.
 */
using Pelnero.BillingStatements.Entities;
using Brivino.Core;
using Brivino.Core.Entities;

namespace Pelnero.BillingStatements.Settings
{
    public class RemoveQuickBillAccountController
    {
        private readonly RemoveQuickBillAccountUseCase removeQuickBillAccountUseCase;

        public RemoveQuickBillAccountController(RemoveQuickBillAccountUseCase removeQuickBillAccountUseCase)
        {
            this.removeQuickBillAccountUseCase = removeQuickBillAccountUseCase;
        }

        public static IFactory<RemoveQuickBillAccountController> Factory { get; set; }

        public RemoveQuickBillAccountResult Execute(string accountId)
        {
            // The use case only acts on QuickBillDataId values, so this wrapping is what lets
            // removal proceed.
            return removeQuickBillAccountUseCase.Execute(new QuickBillDataId { AccountId = accountId });
        }
    }
}
