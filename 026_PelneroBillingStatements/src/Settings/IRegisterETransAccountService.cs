/*
 * Creates an eTrans account for the given QuickBill account.
 */
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.Settings
{
    public interface IRegisterETransAccountService {
        void CreateAccount(QuickBillAccount quickBillAccount);
    }
}
