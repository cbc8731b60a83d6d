/*
 * Byte adjustment classes fixed at 2 and 7; there is no zero member.
 */
namespace Rallato.Common.Finance
{
    public enum EAdjustmentClass : byte
    {
        StandardAdj = 2,
        SpecialAdj = 7,
    }
}
