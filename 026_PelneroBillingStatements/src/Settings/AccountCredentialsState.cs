/*
 * Validating an account id's credentials yields one of five AccountCredentialsState values. Valid
 * is the first member, so it is also the enum's default zero value.
 */
using Pelnero.BillingStatements.Entities;
using Rallato.WorldpaySettings;

namespace Pelnero.BillingStatements.Settings
{
    public interface IValidateAccountCredentialsUseCase
    {
        AccountCredentialsState Execute(string accountId);
    }

    public enum AccountCredentialsState
    {
        Valid,
        PaymentsNotEnabled,
        Modified,
        NoQuickBillUsers,
        MissingEtransAccount
    }
}
