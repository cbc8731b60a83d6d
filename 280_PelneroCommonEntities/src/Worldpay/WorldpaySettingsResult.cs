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
        Failure = Failed,
        Error,
        CredentialsException,
        InvalidBillingAccountNumberException,
        NotEnrolledBillingAccountException,
        NetworkError
    }
}
