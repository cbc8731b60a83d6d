/*
 * Byte EOB payment method codes numbered 0 to 5 in declared order, ACH first and CREDIT last.
 */
namespace Rallato.Common.Claims
{
    public enum EEOBPaymentMethodType:byte
    {
        EOBPaymentMethodTypeACH=0,
        EOBPaymentMethodTypeBOP,
        EOBPaymentMethodTypeCHK,
        EOBPaymentMethodTypeFWT,
        EOBPaymentMethodTypeNON,
        EOBPaymentMethodTypeCREDIT
    }
}
