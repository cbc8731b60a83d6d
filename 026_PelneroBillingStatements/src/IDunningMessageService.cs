/*
 * Contract that produces dunning message text for a billing statement on the caller's connection;
 * one overload also takes a payment agreement.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements
{
    public interface IDunningMessageService
    {
        string GetDunningMessage(BillingStatement billingStatement, IConnection connection);
        string GetDunningMessage(BillingStatement billingStatement, IPaymentAgreementWithData paymentAgreement, IConnection connection);
    }
}
