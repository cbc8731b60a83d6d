/*
 * Referral direction as a byte: By is 0, To is 1 and Undefined is 0xFF.
 */
namespace Rallato.Common.Referral
{
    public enum EProviderReferralType : byte
    {
        Undefined = 0xFF,
        To = 0x1 
        , 
        By = 0x0
    }
}
