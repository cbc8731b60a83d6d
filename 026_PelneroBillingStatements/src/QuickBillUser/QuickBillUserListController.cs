/*
 * Exposes the QuickBill user list by forwarding to the list use case it is built with. The static
 * Factory property holds whatever factory the host assigns for creating instances.
 */
using System.Collections.Generic;

using Pelnero.BillingStatements.Entities;

using Brivino.Core;

namespace Pelnero.BillingStatements.QuickBillUser
{
    public class QuickBillUserListController
    {
        private readonly QuickBillUserListUseCase quickBillUserListUseCase;

        public static IFactory<QuickBillUserListController> Factory { get; set; }

        public QuickBillUserListController(QuickBillUserListUseCase quickBillUserListUseCase)
        {
            this.quickBillUserListUseCase = quickBillUserListUseCase;
        }

        public List<QuickBillUserInfo> Execute()
        {
            return this.quickBillUserListUseCase.Execute();
        }
    }
}
