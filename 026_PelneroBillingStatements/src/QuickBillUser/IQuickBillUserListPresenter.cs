/*
 * Turns a list of QuickBill accounts into a list of QuickBill user info entries.
 */
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.QuickBillUser
{
    public interface IQuickBillUserListPresenter
    {
        List<QuickBillUserInfo> Present(List<QuickBillAccount> quickBillAccounts);
    }
}
