/*
 * Kind of referral id number as a byte; the kinds are single bits from 0x01 to 0x20, and 0x00 and
 * 0xFF are the invalid markers.
 */
namespace Rallato.Common.Referral
{
    public enum EReferralIdNumberType : byte
    {
        Invalid = 0x00
        , 
        None = 0x01
        , 
        License = 0x02
        , 
        Upin = 0x04
        , 
        FedTaxId = 0x08
        , 
        NPI = 0x10
        , 
        SSN = 0x20
        ,           
        Invalid2 = 0xFF,
    }
}
