/*
 * Enumerates credential registration outcomes; the first seven members take implicit values 0
 * through 6, so Other is 6 and Error at 7 continues the sequence without a gap.
 */
namespace Pelnero.Common.Entities.Worldpay
{
    public enum WorldpaySettingsResult
    {
        Undefined,
        Success,        
        Failed,
        InvalidData,
        InvalidAccount,
        AccountNotEnrolledOrEnabled,
        Other,

        // The results the Worldpay settings (184) report and show.
        Error = 7,
        CredentialsException = 8,
        InvalidBillingAccountNumberException = 9,
        NotEnrolledBillingAccountException = 10,
        NetworkError = 11
    }
}
