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
        Other
    }
}
