/*
 * Byte-backed benefit scope: Patient is 0, Family 1, Lifetime 2.
 */
namespace Rallato.Common.Claims
{
    public enum EBenefitType:byte
    {
        Patient = 0,
        Family,
        Lifetime
    }
}
