/*
 * Byte deductible kind numbered from zero, with None placed at 255, the byte maximum.
 */
namespace Rallato.Common.Claims
{
    public enum EDeductibleType:byte
    {
        Standard=0,
        Preventive,
        Other,
        None = 255
    }
}
