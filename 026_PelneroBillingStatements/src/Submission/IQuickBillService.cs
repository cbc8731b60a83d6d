/*
 * Contract for the QuickBill service: submitting billing statements, reading account settings by
 * account id and password, creating a data services account with customer number and state code,
 * and linking an account to an eTrans user name. Each call returns its own response type.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.BillingStatements.Entities.Responses.QuickBillService;

namespace Pelnero.BillingStatements.Submission
{
    public interface IQuickBillService
    {
        ServiceResponse SubmitBillingStatements(SubmitBillingStatementsRequest submitBillingStatementsRequest);
        AccountResponse GetAccountSettings(string accountId, string password);
        CreateDataServicesAccountResponse CreateDataServicesAccount(QuickBillAccount quickBillAccount,
            string customerNumber, string stateCode);

        LinkResponse LinkDataServicesAccount(QuickBillAccount account, string eTransUserName);
    }
}
